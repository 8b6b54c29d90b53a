/*
 * Drives a first-person player each frame from on-screen stick and touch axes read through
 * CnInputManager. Horizontal touch turns the body, vertical touch tilts the main camera, and the
 * movement axes move the CharacterController. Update compares the grounded state with the previous
 * frame to reset vertical speed on leaving an edge or landing. Unless isLock is set, it then
 * applies the stick-to-ground push, a jump or gravity, and moves. Distance covered advances a step
 * cycle that plays alternating footstep clips, and the jump, landing and footstep clips share one
 * AudioSource.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SA.Analytics.Google;
using UnityEngine.SceneManagement;
using CnControls;
using GameItems;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]
public class ModifyFirstPersonController : MonoBehaviour
{
    private Vector3 _moveDir = Vector3.zero;
    [SerializeField] private bool _isWalking;
    [SerializeField] private float walkSpeed;
    [SerializeField] private float runSpeed;
    [SerializeField] [Range(0f, 1f)] private float runstepLenghten;
    [SerializeField] private float jumpSpeed;
    [SerializeField] private float stickToGroundForce;
    [SerializeField] private float _gravityMultiplier;
    [SerializeField] private float _stepInterval;
    [SerializeField] private AudioClip[] _footstepSounds;    // footstep sounds; the ones at index 0 and 1 are played in turn.
    [SerializeField] private AudioClip _jumpSound;           // the sound played when character leaves the ground.
    [SerializeField] private AudioClip _landSound;            // the sound played when character touches back on ground.
    private Camera firstPersonCamera;
    private bool _jump;
    private float _yRotation;
    private Vector2 _input;
    private CharacterController _characterController;
    private bool _previouslyGrounded;
    private Vector3 _originalCameraPosition;
    private float _stepCycle;
    private float _nextStep;
    private bool _jumping;
	private Animator _animator;

    float rotationY = 0F;
    float rotationX = 0F;
    float forwardSpeed = 0F;
	float sideSpeed = 0F;
	float verticalRotation = 0f;
	float rotationLeftRight = 0.0f;
	public bool isLock;
	public bool testMode;

    // These variables are for limiting the angle of the camera.
    public float minX = -360.0f;
    public float maxX = 360.0f;

    public float minY = -45.0f;
    public float maxY = 45.0f;

    public float sensX = 10f;
    public float sensY = 10f;

    private void PlayLandingSound()
    {
        GetComponent<AudioSource>().clip = _landSound;
        GetComponent<AudioSource>().Play();
        // Moves the next footstep 0.5 step-cycle units ahead, so no footstep plays until the
        // player has moved a little after landing.
        _nextStep = _stepCycle + .5f;
    }

	/// <summary>
	/// Toggles rather than sets. While locked, Update still tracks grounding but reads no input,
	/// applies no gravity and does not move.
	/// </summary>
	public void lockControl()
	{
		isLock = !isLock;
	}
    public void SetSenstitivity(float sens)
    {
        sensY = sensX = sens;
    }
	void Start()
    {
		_animator = GetComponentInChildren<Animator>();
		_characterController = GetComponent<CharacterController>();
        firstPersonCamera = Camera.main;
        _originalCameraPosition = firstPersonCamera.transform.localPosition;
        _stepCycle = 0f;
        _nextStep = _stepCycle / 2f;
        _jumping = false;
    }

	/// <summary>
	/// Only raises a request that stays pending until a grounded, unlocked frame in Update consumes
	/// it, so a press in mid-air jumps on landing.
	/// </summary>
	public void jump()
	{
		_jump = true;
	}

    // Update is called once per frame
	void Update()
    {
		// Overwrites the serialized speeds on every frame while testMode is on, so Inspector
		// values have no effect in that mode.
		if (testMode) {
			walkSpeed = 20;
			jumpSpeed = 20;
		}
		// The player walked off an edge without jumping, so the -stickToGroundForce left in y is
		// dropped and the fall starts from zero vertical speed.
		if (!_characterController.isGrounded && !_jumping && _previouslyGrounded)
        {
            _moveDir.y = 0f;
        }
        if (!_previouslyGrounded && _characterController.isGrounded)
        {
            PlayLandingSound();
            _moveDir.y = 0f;
            _jumping = false;
        }
        // Assigned after the landing check, so that check compares with the previous frame.
        _previouslyGrounded = _characterController.isGrounded;

		if (!isLock)
		{
			// Uses the speeds from the previous frame, since they are recomputed below; each
			// component equals that frame's stick axis, for example forward axis 0.5 gives y 0.5.
			_input = new Vector2(sideSpeed/walkSpeed, forwardSpeed/walkSpeed);
			rotationLeftRight = CnInputManager.GetAxis("MouseTouchX") * sensX;
			transform.Rotate(0, rotationLeftRight, 0);

			// Subtracting makes an upward drag look up; the clamp keeps the pitch within
			// minY..maxY, which is -45 to 45 degrees by default.
			verticalRotation -= CnInputManager.GetAxis("MouseTouchY") * sensX;
			verticalRotation = Mathf.Clamp (verticalRotation, minY, maxY);
			firstPersonCamera.transform.localRotation = Quaternion.Euler (verticalRotation, 0, 0);

			if (_characterController.isGrounded)
			{
				// A steady downward push while grounded keeps the controller pressed to the
				// ground, so isGrounded stays true after the next Move.
				_moveDir.y = -stickToGroundForce;
				if (_jump == true)
				{
					_moveDir.y = jumpSpeed;
					PlayJumpSound();
					_jump = false;
					_jumping = true;
				}
			}
			else
			{
				// Gravity builds up in _moveDir on every airborne frame, and only its y component
				// is used below.
				_moveDir += Physics.gravity * _gravityMultiplier * Time.deltaTime;
			}
			forwardSpeed = CnInputManager.GetAxis("Vertical") * walkSpeed;
			sideSpeed = CnInputManager.GetAxis("Horizontal") * walkSpeed;
			// Built in local space, then turned by the body's rotation and scaled by frame time:
			// forward axis 1, walkSpeed 5 and deltaTime 0.02 move 0.1 units ahead.
			Vector3 move = Vector3.right * sideSpeed + Vector3.up * _moveDir.y + Vector3.forward * forwardSpeed;
			move = transform.rotation * move * Time.deltaTime;
			_characterController.Move(move);
			ProgressStepCycle(walkSpeed);
		}
	}

    private void PlayJumpSound()
    {
        GetComponent<AudioSource>().clip = _jumpSound;
        GetComponent<AudioSource>().Play();
    }

    private void ProgressStepCycle(float speed)
    {
        Vector3 velocity = _characterController.velocity;
        // Advances only while the controller moves and stick input is nonzero: velocity 5 plus
        // walkSpeed 5 while walking gives 10 units per second, about 0.17 per frame at 60 fps.
        if (velocity.sqrMagnitude > 0 && (_input.x != 0 || _input.y != 0))
        {
            _stepCycle += (_characterController.velocity.magnitude + (speed*(_isWalking ? 1f : runstepLenghten)))*
                         Time.deltaTime;
        }

        // A step plays only once the cycle passes _nextStep, and the following step then waits
        // _stepInterval more units.
        if (!(_stepCycle > _nextStep))
        {
            return;
        }

        _nextStep = _stepCycle + _stepInterval;

        PlayFootStepAudio();
    }

    private void PlayFootStepAudio()
    {
        // No footstep plays in the air. The array needs at least two clips, because indices 0 and
        // 1 are read, and swapping them makes the two clips alternate.
        if (!_characterController.isGrounded)
        {
            return;
        }
        // play the footstep sound at index 1
        int n = 1;
        GetComponent<AudioSource>().clip = _footstepSounds[n];
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
        // move picked sound to index 0 so it's not picked next time
        _footstepSounds[n] = _footstepSounds[0];
        _footstepSounds[0] = GetComponent<AudioSource>().clip;
    }
}
