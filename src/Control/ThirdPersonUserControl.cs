/*
 * Turns player input into camera orbit, body facing and movement on each physics step, then passes
 * the move to a boat or to the ThirdPersonCharacter on the same object. FixedUpdate reads the
 * CnControls axes and updates the camera axis pitch and yaw. It turns the body to the camera's yaw
 * and builds a move vector from the body's axes. Swim, run, crouch, sensitivity and aim changes
 * arrive through static UserControl events, which are subscribed only while the component is
 * enabled. In aim mode a sphere cast gathers living SmartAI targets, and the camera axis eases
 * toward the selected one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.Linq;
using CnControls;

namespace Control
{
    [RequireComponent(typeof(ThirdPersonCharacter))]
    public class ThirdPersonUserControl : MonoBehaviour
    {

        [Header("Move Axis")]
        [SerializeField]
        public string horizontalAxisMove = "Horizontal";
        [SerializeField]
        public string verticalAxisMove = "Vertical";

        [Header("Rotate Axis")]
        [SerializeField]
        public string horizontalAxisCamera = "MouseTouchX";
        [SerializeField]
        public string verticalAxisCamera = "MouseTouchY";
        [SerializeField]
        private Transform m_CameraAxis;
        [SerializeField]
        private Transform FPCamera;
        /// <summary>
        /// Pitch limits in degrees for _camV: x is the lowest and y the highest value the
        /// accumulated pitch may take.
        /// </summary>
        [Tooltip("Camera Angles")]
        [SerializeField]
        private Vector2 cameraMinMaxAngle = new Vector2(-45f, 60f);
        [SerializeField]
        public float Sensetivity = 1f;
        /// <summary>
        /// Multiplied by Time.fixedDeltaTime to give the per-step lerp fraction toward an aim
        /// target; with a 0.02 s step the camera covers 0.2 of the remaining rotation each step.
        /// </summary>
        const int aimSpeed = 10;

        private Vector3 m_CamForward;
        private Vector3 m_Move;
        /// <summary>
        /// Latched jump request, set by input or the Jump setter and cleared at the end of each
        /// FixedUpdate that runs through.
        /// </summary>
        private bool m_Jump;
        [SerializeField]
        private bool run = true;
        [SerializeField]
        private bool crouching = false;

        [SerializeField]
        private bool swim = false;
        public static ThirdPersonUserControl _instance;
        /// <summary>
        /// Returns the instance assigned in Awake, or searches the scene when that is unset or
        /// destroyed, because Unity's bool test treats destroyed objects as false.
        /// </summary>
        public static ThirdPersonUserControl instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<ThirdPersonUserControl>();
                }
                return _instance;
            }
        }

        private float _moveV = 0;
        private float _moveH = 0;
        private float _camH = 0;
        /// <summary>
        /// Accumulated camera pitch in degrees; unlike the other three input fields it is adjusted
        /// rather than overwritten each step, so a value set through SetControll stays the starting
        /// point for later input.
        /// </summary>
        public float _camV = 0;
        [SerializeField]
        private bool isDebug = false;
        private bool isAim = false;
        private string targetsList;
        /// <summary>
        /// When false, the next FixedUpdate only resets it to true and returns, skipping input,
        /// camera and movement for that step.
        /// </summary>
        private bool canControl = true;
        private int targetIndex;
        /// <summary>
        /// Time.time of the last target switch, used to allow at most one switch per second.
        /// </summary>
        private float changeTime;
        /// <summary>
        /// When assigned, movement goes to the boat and is built from world axes instead of the
        /// body's own.
        /// </summary>
        public GameBoat m_Boat;

        /// <summary>
        /// Aim candidates gathered across steps; entries are added by the sphere cast and dropped
        /// by the filters, and the list is not cleared when aim ends.
        /// </summary>
        private List<Transform> targets = new List<Transform>();
        public float aimNear = 1f;

        public ThirdPersonCharacter m_Character { get; private set; }
        public bool Jump
        {
            set { m_Jump = value; }
        }

        private void Awake()
        {
            _instance = this;
        }

        private void Start()
        {
            // get the third person character ( this should never be null due to require component )
            if (!m_Character)
                m_Character = GetComponent<ThirdPersonCharacter>();
            // Enables physics simulation on the body, so gravity and the forces applied by
            // ThirdPersonCharacter take effect.
            GetComponent<Rigidbody>().isKinematic = false;
        }
        private void OnEnable()
        {
            // Subscriptions are mirrored in OnDisable so a disabled controller stops receiving the
            // static UserControl events.
            UserControl.onSetSwim += SetSwim;
            UserControl.onChangeSensetivity += SetSensetivity;
            UserControl.onSetRun += SetRun;
            UserControl.onSetCrouch += SetCrouch;
            UserControl.onSetAim += OnSetAim;
        }
        private void OnDisable()
        {
            UserControl.onSetSwim -= SetSwim;
            UserControl.onSetRun -= SetRun;
            UserControl.onChangeSensetivity -= SetSensetivity;
            UserControl.onSetCrouch -= SetCrouch;
            UserControl.onSetAim -= OnSetAim;
        }
        /// <summary>
        /// Toggles rather than sets; FixedUpdate turns aim off again when no valid target remains.
        /// </summary>
        public void OnSetAim()
        {
            isAim = !isAim;
        }
        public void SetSensetivity(int value)
        {
            this.Sensetivity = value;
        }
        public void SetSwim(bool state)
        {
            swim = state;
        }
        public void SetRun(bool state)
        {
            run = state;
        }
        /// <summary>
        /// Halves the follow offset height on crouch and doubles it on stand, e.g. 2 becomes 1 and
        /// back to 2; the change applies on every call, so two calls with the same state halve or
        /// double twice.
        /// </summary>
        public void SetCrouch(bool state)
        {
            this.crouching = state;
            if (crouching)
            {
                SimpleFollow.instance.deltaPosition.y /= 2;
            }
            else
            {
                SimpleFollow.instance.deltaPosition.y *= 2;
            }
        }
        /// <summary>
        /// Stores external move and camera values and sets canControl false; the next FixedUpdate
        /// returns early, and the step after that overwrites move and yaw from input while the
        /// stored pitch carries over.
        /// </summary>
        public void SetControll(float _moveV, float _moveH, float _camH, float _camV)
        {
            this.canControl = false;
            this._moveV = _moveV;
            this._moveH = _moveH;
            this._camH = _camH;
            this._camV = _camV;
        }
        private void FixedUpdate()
        {
            if (!canControl)
            {
                canControl = true;
                return;
            }
            if (isAim)
            {
                Transform camTrans = Camera.main.transform.parent;

                // Casts a 10 unit sphere 10 units forward from the camera's parent across all
                // layers, ignoring triggers, and adds each distinct SmartAI transform found in a
                // parent of a hit.
                RaycastHit[] collidersHit = Physics.SphereCastAll(camTrans.position, 10f, camTrans.forward, 10f, -1, QueryTriggerInteraction.Ignore);                
                foreach (RaycastHit hit in collidersHit)
                {
                    AI.SmartAI c = hit.transform.GetComponentInParent<AI.SmartAI>();
                    if (!c)
                        continue;
                    if (!targets.Contains(c.transform))
                    {
                        targets.Add(c.transform);
                    }
                }
                // Unity's null test drops targets destroyed since they were added, before the next
                // filter calls GetComponentInParent on them.
                targets = targets.Where(x => { return x != null; }).ToList();
                // Keeps targets with health above zero, active in the hierarchy and within 40
                // units of the camera parent; a target gathered at 10 units that later moves 45
                // units away is removed.
                targets = targets.Where(x => { return x.GetComponentInParent<AI.SmartAI>().GetHpPersents() > 0 && x.gameObject.activeInHierarchy && (x.position - camTrans.position).magnitude < 40; }).ToList();
                if (targets.Count == 0)
                {
                    isAim = false;
                }
            }
            // read inputs
            if (!m_Jump)
            {
                // Polled only while no jump is pending, so a press caught earlier or set through
                // Jump is not lost before it reaches the character.
                m_Jump = CnInputManager.GetButtonDown("Jump");
            }

            _moveV = CnInputManager.GetAxis(verticalAxisMove);
            _moveH = CnInputManager.GetAxis(horizontalAxisMove);

            // Positive axis input decreases pitch; with axis 1, Sensetivity 1 and a 0.02 s delta,
            // _camV drops by 0.02 per step before the clamp.
            _camV -= CnInputManager.GetAxis(verticalAxisCamera) * Sensetivity * Time.deltaTime;
            // Yaw is not accumulated: _camH is a per-step delta added to the current yaw below.
            _camH = CnInputManager.GetAxis(horizontalAxisCamera) * Sensetivity * Time.deltaTime;
            _camV = Mathf.Clamp(_camV, cameraMinMaxAngle.x, cameraMinMaxAngle.y);

            if (isAim)
            {
                float dir = CnInputManager.GetAxis("MouseTouchX");
                // A push beyond 0.9 on the horizontal camera axis steps one target left or right,
                // no more than once per second.
                if (Mathf.Abs(dir) > 0.9f && Time.time - changeTime > 1f)
                {
                    targetIndex += (int)Mathf.Sign(dir);
                    changeTime = Time.time;
                }
                // The clamp keeps the index valid after the list shrinks; the list is non-empty
                // here because an empty list cleared isAim above.
                targetIndex = Mathf.Clamp(targetIndex, 0, targets.Count - 1);
                Quaternion look = Quaternion.LookRotation(targets[targetIndex].position - transform.position);
                m_CameraAxis.rotation = Quaternion.Lerp(m_CameraAxis.rotation, look, Time.fixedDeltaTime * aimSpeed);
                // After easing, roll is removed and pitch is replaced by _camV, so aiming drives
                // only yaw while the player keeps pitch control.
                Vector3 camEul = m_CameraAxis.eulerAngles;
                camEul.z = 0;
                camEul.x = _camV;
                m_CameraAxis.eulerAngles = camEul;
            }
            else
            {
                // Free look: pitch comes from the clamped accumulator, and yaw grows by this
                // step's _camH delta.
                m_CameraAxis.rotation = Quaternion.Euler(_camV, m_CameraAxis.rotation.eulerAngles.y + _camH, 0);
            }

            // The body takes the camera axis yaw on each processed step, with no pitch or roll.
            transform.rotation = Quaternion.Euler(0, m_CameraAxis.rotation.eulerAngles.y, 0);

            if (isDebug)
            {
                Debug.LogWarning(String.Format("MOVE  _moveH = {0} ; _moveV = {1}", _moveH, _moveV));
                Debug.LogWarning(String.Format("1  camHorizontal = {0} ; camVertical = {1}", _camH, _camV));
                Debug.LogWarning(String.Format("2  camHorizontal = {0} ; camVertical = {1}", CnInputManager.GetAxis(horizontalAxisCamera), CnInputManager.GetAxis(verticalAxisCamera)));
            }
            
            // calculate move direction to pass to character
            if (m_CameraAxis != null && m_Boat==null)
            {
                // calculate camera relative direction to move:
                m_Move = _moveV * transform.forward + _moveH * transform.right;
            }
            else
            {
                // we use world-relative directions in the case of no camera axis or when steering a boat
                m_Move = _moveV * Vector3.forward + _moveH * Vector3.right;
            }
            
            // pass all parameters to the character control script
            if (m_Boat != null)
            {
                // The boat receives only the world-axis move vector; jump, crouch, swim and run
                // are not passed.
                m_Boat.RigidbodyMove(m_Move);
            }
            else
            {
                // Because m_Move was built from the body's own forward and right, the character's
                // local conversion gives back the raw inputs: _moveH as turn and _moveV as
                // forward.
                m_Character.Move(m_Move, crouching, m_Jump, swim, run);
            }
            // Consumes the latched jump, so it reaches the character for a single processed step.
            m_Jump = false;
        }
    }
}
