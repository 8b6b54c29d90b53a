/*
 * On Start, loads either LowLocation, after lowering the graphics settings, or HighLocation
 * additively, then raises LocationLoaded for a new game. Unity does not serialize static fields,
 * so forceLow and newGame come from code, not the Inspector.
 */
using UnityEngine;

public class LocationLoader : MonoBehaviour
{
    [SerializeField] public static bool forceLow;
    [SerializeField] public static bool newGame;

    void Start()
    {
        if (forceLow)
        {
            SetSettingsLow();
            LoadScene("LowLocation"); 
        }
        else
        {
            LoadScene("HighLocation");
        }
        if (MySingleton.isNewGame)
        {
            GameEvents.EventManager.Instance.LocationLoaded();
        }
    }

    public void LoadScene(string sceneName)
    {
        Application.LoadLevelAdditive(sceneName);
    }
    
    private void SetSettingsLow()
    {
        // The settings level, the first water material and a far clip of 100 are applied before
        // the low scene starts loading.
        SettingsController.Instance.SetSettings(4);
        GameEvents.EventManager.Instance.SetWaterMaterial(SettingsController.Instance.waterMaterials[0]);
        SettingsController.Instance.SetCameraFar(100f);
    }
}
