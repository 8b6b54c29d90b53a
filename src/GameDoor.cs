/*
 * Toggles a door when the player interacts and plays a random clip from closeOpenClips. The
 * collider's trigger flag and the animator's isOpen bool are both set to the inverse of the new
 * isOpen value.
 */
using GameItems;
using UnityEngine;
    public class GameDoor : InteractableBase
    {
        [SerializeField] private AudioClip[] closeOpenClips;
        [SerializeField] private AudioSource source;

        private bool isOpen = false;
        public override GameObject icon { get; set; }
        [SerializeField] private Animator _anim;

        public override string path => IconPath.PickUpIcon.ToString();
        public override bool canInteract => true;
        public override float interactTime => 0.1f;

        public override void Use()
        {
            SwapOpen();
        }

        private void SwapOpen()
        {
            isOpen = !isOpen;

            source.PlayOneShot(closeOpenClips[Random.Range(0, closeOpenClips.Length)]);
            GetComponent<BoxCollider>().isTrigger = !isOpen;
            _anim.SetBool("isOpen", !isOpen);
        }
    }
