using UnityEngine;

/// <summary>
/// The tutorial's finish line: raises tutorialEnd when the player enters the trigger.
/// </summary>
public class TutorialTrigger : MonoBehaviour
{
    public static event System.Action tutorialEnd;

    void OnTriggerEnter(Collider _collider)
    {
        if (_collider.GetComponent<PlayerStats>() && tutorialEnd != null)
            tutorialEnd();
    }
}
