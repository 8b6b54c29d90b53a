/*
 * Base component for damageable scene objects. It tracks HP against maxHp and scales incoming hits
 * by whether their DamageType matches objectType. When HP drops to zero or below, the object
 * returns itself to SmartPool. OnEnable restores it when it is reused. The GetDamage overloads all
 * return the remaining HP fraction, and they share one rule: once isHitAble is false, further hits
 * leave HP alone. Rock and Tree override both GetDamage and Destroy.
 */
using System;
using UnityEngine;
using GameItems;

[ExecuteInEditMode]
public class EnviromentObject : MonoBehaviour, IEnviromentObject
{
    public DamageType objectType;
    public int HP = 50;
    public int maxHp = 50;
    public bool isHitAble = true;
    [SerializeField]
    private bool setParent = true;

	public virtual void Update () 
    {
	    
	}

    void SetParent()
    {
        RaycastHit[] hits = Physics.RaycastAll(transform.position + Vector3.up * 100, Vector3.down);
        foreach (var hit in hits)
        {
            if (hit.transform.GetComponent<MeshCollider>())
            {
                transform.SetParent(hit.transform);
            }
        }
    }

    /// <summary>
    /// Pooled objects are re-enabled on reuse, so HP and hittability must be restored here.
    /// </summary>
    public virtual void OnEnable()
    {
        HP = maxHp;
        isHitAble = true;
    }

    public virtual float GetDamage(int damage, DamageType damageType, RaycastHit hit, Transform sender)
    {
        // Damage is halved unless the type is All or matches objectType. This is integer division,
        // so 7 becomes 3 and 1 becomes 0.
        if (damageType != DamageType.All && damageType != objectType)
        {
            damage /= 2;
        }
        
        Debug.Log(objectType.ToString() + " got " + damage.ToString() + " dmg    ");
        
        // An object that is no longer hittable reports its current fraction and takes no damage,
        // even though the hit was already scaled and logged.
        if (!isHitAble)
            return (float)HP/maxHp;
        HP -= damage;
        if (HP > 0)
            return (float)HP / maxHp;
        
        // This is cleared before Destroy, so a later hit returns early and cannot despawn the
        // object a second time.
        isHitAble = false;
        Destroy();
        // HP is cast to float before dividing, so the ratio is not truncated. The result can be
        // negative: HP 10 hit for 25 gives -15/50 = -0.3.
        return (float)HP / maxHp;
    }
    
    public virtual float GetDamage(int damage, DamageType damageType, Transform sender)
    {
        Debug.Log(objectType.ToString() + " got " + damage.ToString() + " dmg    ");
        
        // This overload halves damage for any type other than objectType, and that includes
        // DamageType.All.
        if (damageType != objectType)
        {
            damage /= 2;
        }
        if (!isHitAble)
            return (float)HP / maxHp;
        HP -= damage;
        if (HP > 0)
            return (float)HP / maxHp;
        
        isHitAble = false;
        Destroy();
        return (float)HP / maxHp;
    }

    /// <summary>
    /// The raw damage is applied as given, with no type scaling.
    /// </summary>
    public virtual float GetDamage(int damage)
    {
        if (!isHitAble)
            return (float)HP / maxHp;
        HP -= damage;
        if (HP > 0)
            return (float)HP / maxHp;

        isHitAble = false;
        Destroy();
        return (float)HP / maxHp;
    }

    public virtual void AddSpeed(float speed)
    {
        throw new Exception("SetAdditiveSpeed");
    }

    public virtual void AddSpeed(float speed, float restTime)
    {
        throw new Exception("SetAdditiveSpeed");
    }


    /// <summary>
    /// Here the object goes back to the pool and the method returns false. The Rock and Tree
    /// overrides destroy the GameObject and return true.
    /// </summary>
    public virtual bool Destroy()
    {
        SmartPool.Instance.Despawn(gameObject);
        return false;
    }
}
