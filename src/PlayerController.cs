/*
 * Drives a first-person character each frame by reading axes and a jump button through
 * CnInputManager, turning them into clamped speeds, pitch and yaw, and then moving a
 * CharacterController while feeding an Animator. Update runs in a fixed order: it checks the
 * ground, updates the animator, then either reads input and jumps (on the ground) or adds gravity
 * (in the air), then rotates the camera and model, and finally calls Move. Speeds and rotations
 * are fields that GetInput writes and later steps read, so values from one frame carry into the
 * next. The controller, rigidbody and audio source are looked up lazily and cached. SetRun and
 * SetCrouch read UI toggles on InterfaceController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PG.Common;

[RequireComponent (typeof (AudioSource))]
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Splits the animation's normalized cycle into two halves, which decides the sign of JumpLeg.
	/// </summary>
	const float k_Half = 0.5f;
	public bool SimulatePhysics;

	[SerializeField]
	public bool walking;
	[SerializeField]
	public bool crouching;
	[SerializeField]
	public bool swiming;

	[SerializeField] float walkSpeed;
	[SerializeField] float runSpeed;
	[SerializeField][Range(0, 1)] float runstepLenghten; 
	[SerializeField] float jumpSpeed;
	[SerializeField] float stickToGroundForce;
	[SerializeField] float _gravityMultiplier;

	float _stepInterval;
	AudioClip[] _footstepSounds;
	AudioClip _jumpSound;
	AudioClip _landSound;

	Camera firstPersonCamera;
	bool _jump;
	float _yRotation;

	public CharacterController characterController;
	bool _previouslyGrounded;
	Vector3 _originalCameraPosition;
	float _stepCycle;
	float _nextStep;
	[SerializeField] Rigidbody _rigidBody;
	public Animator m_Animator;
	float forwardSpeed = 0;
	float sideSpeed = 0;
	float verticalRotation;
	float horizontalRotation;
	public bool AnimatorUsed = true;
	bool my_isGrounded;
	private AudioSource audioSource;

	[SerializeField]
	private float rayToGroundLenght = 0.3f;

	/// <summary>
	/// Searches this object first, then its parents, then its children, and caches the first match
	/// in the public field so later reads skip the search; the result is null if none is found.
	/// </summary>
	private CharacterController _characterController
	{
		get {
			if (characterController == null)
				characterController = GetComponent<CharacterController>();
			if (characterController == null)
				characterController = GetComponentInParent<CharacterController>();
			if (characterController == null)
				characterController = GetComponentInChildren<CharacterController>();

			return characterController;
		}
		set { characterController = value; }
	}
	private Rigidbody rigidBody
	{
		get {
			if (_rigidBody == null)
				_rigidBody = GetComponent<Rigidbody>();
			return _rigidBody;
		}
		set { _rigidBody = value; }
	}
	
	Vector3 _moveDir = Vector3.zero;

	public float minY = -60.0f;
	public float maxY = 60.0f;
	public float sensX = 10f;
	public float sensY = 10f;
	private AudioSource _audioSource{
		get {
			if (audioSource == null ) audioSource = GetComponent<AudioSource>();
			return audioSource;
		}
		set { audioSource = value; }
	}

	#region LandingSound
	private void PlayLandingSound()
	{
		_audioSource.clip = _landSound;
		_audioSource.Play();
		// Puts the next footstep half a unit of step cycle past the current point, so a footstep
		// cannot sound right on top of the landing.
		_nextStep = _stepCycle + .5f;
	}
#endregion

	#region Settings
	public void SetRun()
	{
		walking = !InterfaceController.Instance.runToggle.isOn;
	}
	public void SetCrouch()
	{
		crouching = InterfaceController.Instance.crouchToggle.isOn;
		if (crouching) {
			// Each call halves or doubles the follow offset, so the toggle must alternate: 1.6
			// becomes 0.8 when crouching and 1.6 again when standing, but two crouch calls in a
			// row would leave 0.4.
			SimpleFollow.instance.deltaPosition.y /=2;
		} else {
			SimpleFollow.instance.deltaPosition.y *=2;
		}
		if (AnimatorUsed)
			m_Animator.SetBool("Crouch", crouching);
	}
	#endregion

	private void GetInput()
	{
		forwardSpeed = CnControls.CnInputManager.GetAxis("Vertical") * walkSpeed;
		sideSpeed = CnControls.CnInputManager.GetAxis("Horizontal") * walkSpeed;
		// Pitch builds up across frames, but yaw is recomputed each grounded frame as a delta that
		// is applied once in Update.
		verticalRotation -= CnControls.CnInputManager.GetAxis("MouseTouchY") * sensX *Time.deltaTime;
		horizontalRotation = CnControls.CnInputManager.GetAxis("MouseTouchX") * sensX *Time.deltaTime;
			
		// With walkSpeed 6 and the stick fully forward, forwardSpeed is 6, which this wide clamp
		// keeps while running; walking or swimming narrows it to 5 forward and 3 backward.
		forwardSpeed = Mathf.Clamp(forwardSpeed, -8.5f, 10);
		sideSpeed = Mathf.Clamp(sideSpeed, -5, 5);
		if (walking || swiming) {
			forwardSpeed = Mathf.Clamp(forwardSpeed, -3, 5);
			sideSpeed = Mathf.Clamp(sideSpeed, -3, 3);
		}
	}

	public void updateSens(){
		sensY = MySingleton.Instance.senstitivity;
		sensX = sensY;
	}

	private void CheckIsGrounded()
	{
		if (AnimatorUsed)
			my_isGrounded = _characterController.isGrounded;
		else {
			// The ray starts 0.1 above the animator's position so that a ray starting at foot
			// level still hits the surface underneath.
			Ray groundRay=new Ray(m_Animator.transform.position+Vector3.up*0.1f, Vector3.down);
			my_isGrounded = Physics.SphereCast(groundRay, 0.3f, rayToGroundLenght);
			my_isGrounded = Physics.Raycast(groundRay, rayToGroundLenght);
			Debug.DrawLine(m_Animator.transform.position + Vector3.up*0.1f, transform.position+Vector3.down*rayToGroundLenght);
		}
	}

	[SerializeField]
	void UpdateAnimator()
	{
		if (m_Animator != null) {
			m_Animator.SetFloat("Forward", forwardSpeed, 0.1f, Time.deltaTime);
			m_Animator.SetFloat("Turn", sideSpeed, 0.1f, Time.deltaTime);
			m_Animator.SetBool("OnGround", my_isGrounded);
			if (!my_isGrounded) {
				m_Animator.SetFloat("Jump", rigidBody.velocity.y);
			}
			// Repeat keeps only the fractional loop position: a normalizedTime of 2.3 gives 0.3,
			// which is the first half, so JumpLeg is +forwardSpeed, while 2.7 gives -forwardSpeed.
			float runCycle = Mathf.Repeat(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 1f);
			float jumpLeg = (runCycle < k_Half ? 1 : -1) * forwardSpeed;
			if (my_isGrounded) {
				m_Animator.SetFloat("JumpLeg", jumpLeg);
			}
		}
	}

	void Start()
	{
		firstPersonCamera = Camera.main;
		_originalCameraPosition = firstPersonCamera.transform.localPosition;
		_stepCycle = 0f;
		_nextStep = _stepCycle/2f;
	}

	// Update is called once per frame
	void Update()
	{
		CheckIsGrounded();
		// This runs before GetInput, so the animator gets the speeds stored on an earlier frame.
		UpdateAnimator();
		Vector3 move = Vector3.zero;
		// get the input
		if (my_isGrounded)
		{
			if (!_jump)
				_jump = CnControls.CnInputManager.GetButtonDown("Jump");
				
			if (_jump)
			{
				_moveDir.y = jumpSpeed;
				PlayJumpSound();
				_jump = false;
			}
			GetInput();
		} else {
			// Input is not read in the air, so no turn is applied until landing.
			horizontalRotation = 0;
			if (AnimatorUsed)
				move = Vector3.forward * forwardSpeed;
			// Gravity adds up per second while airborne; the vertical part is added once below.
			_moveDir += Physics.gravity * _gravityMultiplier * Time.deltaTime;
		}
		if (_previouslyGrounded != my_isGrounded)
		{
			_previouslyGrounded = my_isGrounded;
		}

		if (!_previouslyGrounded && my_isGrounded)
		{
			PlayLandingSound();
			_moveDir.y = 0f;
		}

		if (m_Animator != null)
			m_Animator.transform.Rotate(0, horizontalRotation, 0);
		verticalRotation = Mathf.Clamp(verticalRotation, minY, maxY);
		// Pitch is the clamped running total; yaw is the camera's current yaw plus this frame's
		// delta, and roll is forced to zero.
		firstPersonCamera.transform.localRotation = Quaternion.Euler(verticalRotation, firstPersonCamera.transform.localRotation.eulerAngles.y + horizontalRotation, 0);

		if (!AnimatorUsed) {
			move +=
				Vector3.right*sideSpeed +
				Vector3.up*_moveDir.y +
				Vector3.forward * forwardSpeed;
			// The move is built on local axes, turned into world space by the object's rotation,
			// and multiplied by deltaTime so the speeds act per second.
			move = transform.rotation * move;
			_characterController.Move(move * Time.deltaTime);
		}
		else {
			// With the animator, a grounded move carries only the vertical part; in the air it
			// also carries forwardSpeed as last read on the ground.
			move +=  Vector3.up* _moveDir.y;
			_characterController.Move(transform.rotation * move * Time.deltaTime);
		}
	}
	
	private void PlayJumpSound()
	{
		_audioSource.clip = _jumpSound;
		_audioSource.Play();
	}

	#region Steps
	private void ProgressStepCycle(float speed)
	{
		Vector3 velocity = _characterController.velocity;
		if (velocity.sqrMagnitude > 0)
		{
			if (sideSpeed / walkSpeed != 0 || forwardSpeed/sideSpeed != 0) {
				// The cycle advances by distance-like units: with a velocity of 4, a speed of 2
				// and walking on, it adds (4 + 2) × deltaTime, or 0.12 at 0.02 s per frame, and a
				// footstep plays each time it passes _nextStep.
				_stepCycle += (_characterController.velocity.magnitude + (speed*(walking ? 1f : runstepLenghten)))*
							  Time.deltaTime;
			}
		}

		if (!(_stepCycle > _nextStep))
		{
			return;
		}

		_nextStep = _stepCycle + _stepInterval;

		PlayFootStepAudio();
	}
	private void PlayFootStepAudio()
	{
		if (!my_isGrounded) {
			return;
		}
		int n = 1;
		// Because n is always 1, the swap below makes the first two clips take turns on each step;
		// this needs at least two clips.
		audioSource.clip = _footstepSounds[n];
		audioSource.PlayOneShot(audioSource.clip);
		// move picked sound to index 0 so it's not picked next time
		_footstepSounds[n] = _footstepSounds[0];
		_footstepSounds[0] = audioSource.clip;
	}
	#endregion
}
