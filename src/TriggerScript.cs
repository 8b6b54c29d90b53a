/*
 * Raises one of five static events when an object with PlayerStats enters this trigger, chosen by
 * the inspector-set type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
public class TriggerScript : MonoBehaviour
{
    public enum TriggerType
    {
        TutorialCrouch,
        TutorialBucket,
        TutorialRockFall,
        CubeEnter,
        LionAgression
    }
    public TriggerType type;
    public static event System.Action crouch;
    public static event System.Action bucket;
    public static event System.Action rockFall;
    public static event System.Action cubeEnter;
    public static event System.Action lionAgression;

    public Dictionary<TriggerType, System.Action> actions;
    void OnTriggerEnter(Collider _collider)
    {
        // Rebuilt on every entry because each value is the event's delegate at that moment, so
        // subscriptions made since the last entry are included; an event with no subscribers is
        // null and is skipped.
        actions = new Dictionary<TriggerType, System.Action>()
        {
            { TriggerType.TutorialCrouch, crouch },
            { TriggerType.TutorialBucket, bucket },
            { TriggerType.TutorialRockFall, rockFall },
            { TriggerType.CubeEnter, cubeEnter },
            { TriggerType.LionAgression, lionAgression }
        };
        if (_collider.GetComponent<PlayerStats>())
        {
            System.Action action = null;
            if (actions.TryGetValue(type, out action) && action != null)
                action();
        }
            
    }
}
