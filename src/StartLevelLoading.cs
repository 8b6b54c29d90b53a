using System.Collections;
using UnityEngine;

/// <summary>
/// Script of loadingScene: loads the level that LevelLoader put in MySingleton.levelToload.
/// </summary>
public class StartLevelLoading : MonoBehaviour
{
    IEnumerator Start()
    {
        // One frame lets the loading screen show before the level replaces it.
        yield return null;
        Application.LoadLevel(MySingleton.levelToload);
    }
}
