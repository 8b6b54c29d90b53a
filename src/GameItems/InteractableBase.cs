/*
 * Base behaviour for interactable objects. By default nothing can be interacted with and there is
 * no icon path. SpawnIcon places a pooled copy of the prefab loaded from path on the object and
 * parents it to the object, and DespawnIcon returns that copy to the pool.
 */
using UnityEngine;
namespace GameItems
{
    public class InteractableBase : MonoBehaviour, Interactable
    {
        public virtual bool canInteract { get { return false; } }

        public virtual GameObject icon { get { return null; }
            set { }
        }

        public virtual string path { get { return null; } }

        public virtual float interactTime { get { return 0f; } }
        
        public virtual void SpawnIcon()
        {
            if (path == null || icon != null) return;

            // Only the y of the collider center is used, so an x or z offset of the center doesn't
            // move the icon. Without a BoxCollider the icon sits at the object's pivot.
            icon = SmartPool.Instance.Spawn(Resources.Load(path) as GameObject, transform.position + (GetComponent<BoxCollider>() == null ? Vector3.zero : GetComponent<BoxCollider>().center.y* Vector3.up ), Quaternion.identity);
           
			icon.transform.SetParent( transform );
        }

        public virtual void DespawnIcon()
        {
            if (icon == null) return;

            SmartPool.Instance.Despawn(icon);
            icon = null;
        }

        public virtual void Use()
        {
        }
    }
}
