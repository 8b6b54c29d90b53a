using UnityEngine;

/// <summary>
/// Creates one empty GameObject on the frame after creat becomes true.
/// </summary>
public class GoCreat : MonoBehaviour
{

    bool creat;

    // Update is called once per frame
    void Update()
    {
        if (creat)
        {
            // Cleared first so only one object is made per set.
            creat = false;

            new GameObject();
        }
    }
}
