/*
 * Environment object that sinks as it loses HP and spawns pickups as hits add up. Damage of a
 * mismatched type is cut to a third, and each hit after the running total passes dropPeriod spawns
 * one pickup. Destroy removes the GameObject entirely instead of pooling it. Ticking updatepos
 * applies the sink position once, and because of ExecuteInEditMode this also works in the editor.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Rock : EnviromentObject 
{
    public GameObject[] periodTrefabs;
    public int dropPeriod;
    public int summaryDMG;
    public Vector3 rootDelta;
    public float highDelta;
    public float maxHigh;
    Vector3 startPosition;
    public float cycleDelta;
    [SerializeField]
    bool updatepos;

    void SetHighDelta()
    {
        // The start position is captured on the first call. Vector3.zero counts as unset, so a
        // rock placed exactly at the origin captures it again each time.
        if (startPosition == Vector3.zero)
        {
            startPosition = transform.position;
        }
        // With maxHigh 2, HP 25 and maxHp 50, highDelta is 1 and the rock sits 1 unit below its
        // start along its own up axis. Negative HP pushes it further down.
        highDelta = maxHigh * HP / maxHp;
        transform.position = startPosition - transform.up * (maxHigh - highDelta);
    }

    public override void Update()
    {
        base.Update();
        if (updatepos)
        {
            updatepos = false;
            SetHighDelta();
        }
    }

    public override float GetDamage(int damage, GameItems.DamageType damageType, RaycastHit hit, Transform transf)
    {
        if (damageType != objectType)
        {
            // This is integer division, so 10 becomes 3.
            damage /= 3;
        }
        // At most one drop per hit, checked before the hit is added to the total. With
        // dropPeriod 10, hits of 6 and 6 reach 12; the third hit drops and leaves 8.
        if (summaryDMG > dropPeriod)
        {
            PeriodDrop(hit);
            summaryDMG -= dropPeriod;
        }
        summaryDMG += damage;

        // Damage counts toward summaryDMG, and can trigger drops, even when the rock is no longer
        // hittable.
        if (isHitAble)
        {
            HP -= damage;
            if (HP <= 0)
            {
                Destroy();
            }
        }
        SetHighDelta();
        return (float)HP / maxHp;
    }

    public void PeriodDrop(RaycastHit hit)
    {
        if (periodTrefabs == null || periodTrefabs.Length == 0)
        {
            Debug.LogError("dropPrefabs == null");
            return;
        }

        // The spawn point is pulled 0.2 units back along the main camera's view, from the hit
        // point toward the viewer.
        InteractionController.instance.SpawnPickupable(periodTrefabs[Random.Range(0, periodTrefabs.Length)], hit.point - Camera.main.transform.forward * 0.2f, Quaternion.identity);
    }

    public void PeriodDrop(Vector3 position, float randomSphereMultiplyer)
    {
        // This overload scatters the pickup inside a sphere of the given radius and does nothing
        // when the array is empty.
        if (periodTrefabs.Length > 0)
        {
            InteractionController.instance.SpawnPickupable(periodTrefabs[Random.Range(0, periodTrefabs.Length)], position + Random.insideUnitSphere * randomSphereMultiplyer, Quaternion.identity);
        }
    }

    public override bool Destroy()
    {
        // This calls Object.Destroy on the GameObject, not this override, because the argument
        // differs.
        Destroy(gameObject);
        return true;
    }
}
