    /*
     * Lets the player toggle sitting in a boat through the interactable base, and drives the
     * boat's rigidbody from movement input. Seat flips the state, raises OnBoatSeat, parents the
     * player to seatPosition and freezes the player's physics and animation. RigidbodyMove then
     * steers and pushes the boat with a translation that is refreshed at most once every freq
     * seconds and decays on every call.
     */
    using PG;
    using GALMEZA.Patterns;
    using UnityEngine;
    using Control;
    using GameItems;

    /// <summary>
    /// Симулятор лодки
    /// </summary>
    public class GameBoat : InteractableBase
    {
        public static event BoolHandler OnBoatSeat;

        public override float interactTime { get { return 1f; }}

        public override bool canInteract { get { return true; }}
        public override GameObject icon { get; set; }

        public override string path { get { return IconPath.BoatIcon.ToString(); }}
        public override void Use()
        {
            Seat();
        }

        /// <summary>
        /// Через 1.02ф исчезает толчок
        /// </summary>
        [SerializeField] private float drag = 1.02f;
        [SerializeField] private float dragAnegular = 1.015f;
        [SerializeField] private float multiply = 10;
        [SerializeField]  private readonly float freq  = 2f;
        [SerializeField] private Transform seatPosition;
        [SerializeField] private Rigidbody _rb;
        
        private bool state;
        private float time;
        public float devider = 100;
        public float multiBoat;
        private Vector3 translation;

        private void Seat()
        {
            state = !state;

            OnBoatSeat?.Invoke(state);

            if (!state)
            {
                // When leaving, the player is placed 1 unit above the seat before being
                // unparented.
                ThirdPersonUserControl.instance.transform.position = seatPosition.position + Vector3.up * 1f;
            }
            else ThirdPersonUserControl.instance.transform.position = seatPosition.position;

            ThirdPersonUserControl.instance.transform.SetParent(!state ? null : seatPosition);   
                
            if (state)
            {
                // Multiplying by the quaternion (0,1,0,0), a half-turn about Y, points the camera
                // rig opposite the boat's forward.
                SettingsController.Instance.FPCamera.transform.parent.rotation =
                transform.rotation * new Quaternion(0f, 1f, 0f, 0f);
            }
              
            
            ThirdPersonUserControl.instance.m_Boat = !state ? null : this;

            // A kinematic, trigger-only player rides along with the boat without colliding with
            // it.
            ThirdPersonUserControl.instance.GetComponent<Rigidbody>().isKinematic = state;
            ThirdPersonUserControl.instance.GetComponent<Collider>().isTrigger = state;
            

            ThirdPersonUserControl.instance.m_Character.m_Animator.speed = state ? 0f : 1f;

        }

        public void RigidbodyMove(Vector3 translate)
        {
            // Inputs shorter than 0.5 (square magnitude below 0.25) are ignored.
            if (translate.sqrMagnitude < (Vector3.forward / 2f).sqrMagnitude)
            {
                return;
            }
            // New input replaces translation only once per freq seconds (2 by default), scaled by
            // multiply; for example, input (0,0,1) gives a z of 10.
            if (time + freq < Time.timeSinceLevelLoad)
            {                                       
                Debug.Log("Set Translation");
                time = Time.timeSinceLevelLoad;
                translation = translate * multiply;
            }
            // Removes the boat's velocity along its local forward axis, so the force below sets
            // that speed afresh on each call.
            Vector3 vel = _rb.velocity;
            vel = transform.InverseTransformDirection(vel);
            vel.z = 0;
            _rb.velocity = transform.TransformDirection(vel);

            // Turns by translation.x / (3 * multiply) degrees per call, so an x of 10 turns about
            // 0.33 degrees.
            transform.Rotate(0, translation.x / (3f * multiply), 0);
            
            _rb.AddForce(-translation.z * transform.forward, ForceMode.VelocityChange);

            // Each call divides x by 1.015 and z by 1.02, so a z of 10 becomes about 9.8 and keeps
            // fading until the next refresh.
            if (translation != Vector3.zero) translation.x /= dragAnegular;
            if (translation != Vector3.zero) translation.z /= drag;
       
        }
    }
