/*
 * A placeable fire that burns down while lit, shows its remaining life through a material cutoff,
 * and tells the IWarmable objects inside its trigger whether they are warmed. Place turns on the
 * trigger, lights the fire and refills its life, and Use toggles it on or off. Trigger enter and
 * exit keep the warmableObjects list up to date, and each change calls SetFire again so every
 * listed warmable gets the current state. When life runs out, the Start coroutine puts the fire
 * out and hands the object back to the pool.
 */
using GameItems;
using GameEvents;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameFire : InteractableBase, PlaceAble
{
    [SerializeField]
    float lifePoints;
    [SerializeField]
    bool fire;

    [SerializeField]
    Renderer lifeMaterail;
    [SerializeField]
    GameObject lifeIndicator;
    [SerializeField]
    GameObject fireObject;
    [SerializeField]
    Light light;
    [SerializeField]
    AudioSource audio;
    [SerializeField]
    Collider trigger;


    [SerializeField]
    float maxPoints = 600;
    public List<GameObject> warmableObjects = new List<GameObject>();

    public override float interactTime
    {
        get
        {
            return 1f;
        }
    }

    public override bool canInteract
    {
        get
        {
            // Interaction follows the trigger, which Place turns on.
            return trigger.enabled;
        }
    }

    public override GameObject icon { get; set; }

    public override string path
    {
        get { return IconPath.FireIcon.ToString(); }
    }

    IEnumerator Start()
    {
        Debug.LogWarning("Start ENUMER");
        while (true)
        {
            if (fire)
            {
                // While lit, life drops one point per second of waiting, so a fresh fire of 600
                // points lasts roughly ten minutes.
                yield return new WaitForSeconds(1f);
                lifePoints -= 1;

                // A fire that burns out goes out before it is despawned, so the warmables in its
                // trigger are told.
                if (lifePoints <= 0)
                {
                    SetFire(false);
                    SmartPool.Instance.Despawn(gameObject);
                }


                if (lifeIndicator.activeSelf)
                {
                    // The cutoff rises as life drains: at 150 of 600 points it is 1 - 0.25 = 0.75.
                    lifeMaterail.material.SetFloat("_Cutoff", 1 - (lifePoints / maxPoints));
                }
            }

            yield return null;
        }
    }

    public void Place()
    {
        trigger.enabled = true;
        SetFire(true);
        lifePoints = maxPoints;
    }

    public void SetFire(bool state)
    {
        // Below this height the call changes nothing, so the flag, light, effects and warmables
        // all keep their earlier state.
        if (transform.position.y < -0.1f)
        {
            return;
        }

        fire = state;
        light.enabled = state;
        fireObject.SetActive(state);
        audio.enabled = state;

        for (int i = 0; i < warmableObjects.Count; i++)
        {
            warmableObjects[i].GetComponent<IWarmable>().Warm(state);
        }
    }

    public override void Use()
    {
        SetFire(!fire);
    }

    public bool IsFire()
    {
        return fire;
    }

    public void SetIndicatorActive(bool state)
    {
        lifeIndicator.SetActive(state);
    }

    void OnTriggerEnter(Collider collider)
    {
        IWarmable warmableObject = collider.GetComponent<IWarmable>();

        if (warmableObject != null)
        {
            // Removing before adding keeps one entry per object, even if it enters twice.
            warmableObjects.Remove(collider.gameObject);
            warmableObjects.Add(collider.gameObject);
            SetFire(fire);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        IWarmable warmableObject = collider.GetComponent<IWarmable>();

        if (warmableObject != null)
        {
            warmableObjects.Remove(collider.gameObject);
            // The one leaving is told it is no longer warmed; the rest learn the current state.
            warmableObject.Warm(false);
            SetFire(fire);
        }
    }
}
