using UnityEngine;
namespace GameItems
{
    /// <summary>
    /// Something the player can use by tapping it or standing near it; its icon shows while it is in reach.
    /// </summary>
    public interface Interactable
    {
        bool canInteract { get; }
        GameObject icon { get; set; }
        /// <summary>Resources path of the icon prefab.</summary>
        string path { get; }
        /// <summary>Seconds the use takes.</summary>
        float interactTime { get; }
        void SpawnIcon();
        void DespawnIcon();
        void Use();
    }

    /// <summary>
    /// A component told when the item it sits on is placed in the world.
    /// </summary>
    public interface PlaceAble
    {
        void Place();
    }
}
