/*
 * Tree version of Rock. Drops appear near the top of the child CapsuleCollider, and the tree does
 * not sink. On death it spawns a pooled copy of the prefab whose name matches its own, minus
 * anything from the first "(", and turns that copy into a falling rigidbody. When the copy's
 * trigger sphere touches a Terrain-tagged collider, it despawns and lays dropPrefab pickups along
 * its height.
 */
using System.Linq;
using RootMotion;
using UnityEngine;

[ExecuteInEditMode]
public class Tree : Rock
{
    CapsuleCollider _capsuleCollider;
    Rigidbody _rb;
    SphereCollider _sp;
    public GameObject dropPrefab;
    private int spawnHight;
    public float dropPrefabHight = 2.2f;

    private CapsuleCollider capsuleCollider
    {
        get
        {
            if (_capsuleCollider != null)
                return _capsuleCollider;
            
            // The collider is found once. Reading capsuleCollider.height below goes through this
            // getter again, but the cached field now returns at once.
            _capsuleCollider = GetComponentInChildren<CapsuleCollider>();
            spawnHight = (int) capsuleCollider.height;
            
            return _capsuleCollider;
        }
        set { _capsuleCollider = value; }
    }

    

    Rigidbody rb
    {
        get { return _rb ?? (_rb = gameObject.GetComponent<Rigidbody>()); }
    }

    SphereCollider sp
    {
        // The first access adds a new SphereCollider to this object and caches it.
        get { return _sp ?? (_sp = gameObject.AddComponent<SphereCollider>()); }
    }

    public void SyncHeight()
    {
        if (_capsuleCollider == null)
        {
            _capsuleCollider = GetComponentInChildren<CapsuleCollider>();
        }
        spawnHight = (int)capsuleCollider.height;
    }

    public override float GetDamage(int damage, GameItems.DamageType damageType, RaycastHit hit, Transform sender)
    {
        if (damageType != objectType)
        {
            damage /= 3;
        }
        if (summaryDMG > dropPeriod)
        {
            // Pickups scatter within a radius of 1 around the top of the capsule. SetHighDelta is
            // not called, so the tree keeps its position.
            PeriodDrop(transform.position + transform.up * capsuleCollider.height, 1f);
            summaryDMG -= dropPeriod;
        }
        summaryDMG += damage;

        if (isHitAble)
        {
            HP -= damage;
            if (HP <= 0)
            {
                Destroy();
            }
        }
        return (float)HP / maxHp;
        
    }

    void Start()
    {
        SyncHeight();
    }

    public override bool Destroy()
    {
        // A name like "Oak(Clone)" becomes "Oak" before the TreeManager prefab lookup.
        string splitedName = gameObject.name.Split('(')[0];
        GameObject prefabTree = RootMotion.Singleton<TreeManager>.instance.trees.FirstOrDefault(x => x.name == splitedName);
        if (prefabTree == null)
        {
            Debug.LogError("Tree not found: " + splitedName);
            return true;
        }
        
        // The spawned copy must carry a Tree component. Fall turns it into the falling body while
        // this instance is removed.
        SmartPool.Instance.Spawn(prefabTree, transform.position, transform.rotation).GetComponent<Tree>().Fall();
        
        Destroy(gameObject);
        return true;
    }

    public void Fall()
    {
        Debug.LogWarning(gameObject.isStatic);
        isHitAble = false;
        rb.useGravity = true;
        rb.isKinematic = false;
        rb.angularDrag = 10f;
        rb.mass = 20f;
        // The trigger sits at the capsule's top with radius 2, so the ground is detected when the
        // crown nears it.
        sp.center = capsuleCollider.height * Vector3.up;
        sp.radius = 2f;
        sp.isTrigger = true;
    }


    void OnTriggerEnter(Collider collider)
    {
        if (!collider.CompareTag("Terrain")) return;
        SmartPool.Instance.Despawn(gameObject);
        Drop();
    }

    void Drop()
    {
        // Unlike Destroy, this lookup matches the full object name. On a miss it logs and spawns
        // no pickups.
        GameObject prefabTree = RootMotion.Singleton<TreeManager>.instance.trees.FirstOrDefault(x => x.name == gameObject.name);
        if (prefabTree == null)
        {
            Debug.LogError("Trr not found: " + gameObject.name);
            return;
        }

        float curPos = 0;
        // With a capsule height of 5 and dropPrefabHight 2.2, curPos takes the values 0, 2.2 and
        // 4.4. That gives three pickups, at 0.5, 2.7 and 4.9 along the tree's up axis.
        while (curPos < capsuleCollider.height)
        {
            InteractionController.instance.SpawnPickupable(dropPrefab, transform.position + transform.up * curPos + transform.up * .5f, transform.rotation);
            curPos += dropPrefabHight;
        }
    }
}
