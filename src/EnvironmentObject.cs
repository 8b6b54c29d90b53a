using UnityEngine;
using GameItems;

/// <summary>
/// Something in the world with health that can be hit: resources, creatures, the player. When health
/// reaches 0, Destroy is called once and later hits are ignored.
/// </summary>
public class EnvironmentObject : MonoBehaviour
{
    public DamageType objectType;
    public int health = 50;
    public int maxHealth = 50;
    public bool isHitAble = true;

    /// <summary>
    /// Pooled objects are re-enabled on reuse, so health and hittability are restored here; an object
    /// with maxHealth 0 stays unhittable.
    /// </summary>
    public virtual void OnEnable()
    {
        health = maxHealth;
        isHitAble = health != 0;
    }

    /// <summary>
    /// Health as a share of maxHealth; an object with maxHealth 0 cannot be broken and stays at 1.
    /// </summary>
    public float GetHpPersents()
    {
        return maxHealth == 0 ? 1f : (float)health / maxHealth;
    }

    public virtual void GetDamage(int damage, DamageType damageType, Transform sender, Vector3 hitPoint)
    {
        // A mismatched type halves damage with integer division (7 becomes 3); DamageType.All always
        // deals full damage.
        if (damageType != DamageType.All && damageType != objectType)
        {
            damage /= 2;
        }
        GetDamage(damage);
    }

    public virtual void GetDamage(int damage, DamageType damageType, Transform sender)
    {
        GetDamage(damage, damageType, sender, transform.position);
    }

    public virtual void GetDamage(int damage)
    {
        if (!isHitAble)
            return;
        health -= damage;
        if (health > 0)
            return;

        // Cleared before Destroy so no further hit can call it again.
        isHitAble = false;
        Destroy();
    }

    /// <summary>
    /// The base version returns the object to the pool and returns false; subclasses that keep the
    /// object (a creature's body) return true.
    /// </summary>
    public virtual bool Destroy()
    {
        SmartPool.Instance.Despawn(gameObject);
        return false;
    }
}
