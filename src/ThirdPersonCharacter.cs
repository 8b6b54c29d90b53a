/*
 * Drives a capsule-and-rigidbody character from a move vector given on each physics step,
 * combining animator root motion with physics. Move converts the vector to local space, checks the
 * ground and turns the body. It then starts a jump or adds extra gravity, resizes the capsule for
 * crouching and feeds the animator. OnAnimatorMove turns root motion into rigidbody velocity only
 * while grounded. A jump pauses ground checks for 0.2 seconds, so the step snap in
 * CheckGroundStatus does not pull the body straight back down.
 */
using System;
using UnityEngine;
 
 
 
    [RequireComponent(typeof(CapsuleCollider))]
    [RequireComponent(typeof(Rigidbody))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
	const float k_Half = 0.5f;
	Rigidbody m_Rigidbody;
	bool m_IsGrounded;
	/// <summary>
	/// The inspector's ground check distance, restored once the character starts falling.
	/// </summary>
	float m_OrigGroundCheckDistance;
	float m_TurnAmount;
	float m_ForwardAmount;
	Vector3 m_GroundNormal;
	float m_CapsuleHeight;
	Vector3 m_CapsuleCenter;
	CapsuleCollider m_Capsule;
	bool m_Crouching;
	bool m_IsSwim = false;

	[SerializeField]
	public Animator m_Animator { get; private set; }
	[SerializeField]
	float m_MovingTurnSpeed = 360;
	[SerializeField]
	float m_StationaryTurnSpeed = 180;
	[SerializeField]
	float m_JumpPower = 12f;
	[Range(1f, 4f)]
	[SerializeField]
	float m_GravityMultiplier = 2f;
	[SerializeField]
	float m_RunCycleLegOffset = 0.2f;
	[SerializeField]
	public float m_MoveSpeedMultiplier = 1f;
	[SerializeField]
	float m_AnimSpeedMultiplier = 1f;
	[SerializeField]
	float m_GroundCheckDistance = 0.1f;
	[SerializeField]
	float m_stepOffset = 0.2f;
	/// <summary>
	/// False for 0.2 s after a jump; while false, CheckGroundStatus leaves grounding untouched and
	/// skips the step snap.
	/// </summary>
	bool isCheck = true;

    int oldLeg, newLeg;
	public AudioSource _audioSource;
	public AudioClip[] leftRightSound;

    float delay = 0.6f;
    float last = 1;

    void Awake()
    {
		m_Animator = GetComponent<Animator>();
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Capsule = GetComponent<CapsuleCollider>();

		// The original capsule size is the reference for standing height and for the length of the
		// headroom cast.
		m_CapsuleHeight = m_Capsule.height;
		m_CapsuleCenter = m_Capsule.center;

		// Rotation is frozen so collisions cannot tip the body; yaw is set directly on the
		// transform instead.
		m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		m_OrigGroundCheckDistance = m_GroundCheckDistance;
    }

	public void Move(Vector3 move, bool crouch, bool jump, bool swim, bool run)
    {
        m_IsSwim = swim;
		// In local space, x becomes the turn amount and z the forward amount.
		move = transform.InverseTransformDirection(move);
		CheckGroundStatus();

		m_TurnAmount = move.x;
		m_ForwardAmount = move.z;

        ApplyExtraTurnRotation();

        if (m_IsGrounded)
        {
            HandleGroundedMovement(crouch, jump);
        }
        else
        {
            HandleAirborneMovement();
        }

        ScaleCapsuleForCrouching(crouch);
        PreventStandingInLowHeadroom();
        UpdateAnimator(move, run);
	}

    void ScaleCapsuleForCrouching(bool crouch)
    {
        // Halving happens once on entering crouch, and the m_Crouching guard stops later calls
        // from halving again, e.g. height 1.6 and center y 1.1 become 0.8 and 0.55.
        if (m_IsGrounded && crouch)
        {
            if (m_Crouching) return;
            m_Capsule.height = m_Capsule.height / 2f;
            m_Capsule.center = m_Capsule.center / 2f;
            m_Crouching = true;
        }
        else
        {
            // Casts a half-radius sphere upward from just above the feet over the standing height;
            // any hit keeps the character crouched.
            Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
            float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
            if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, ~0, QueryTriggerInteraction.Ignore))
            {
                m_Crouching = true;
                return;
            }
            // Standing shortens the capsule by m_stepOffset and raises its center by the same
            // amount, e.g. height 1.8, center y 0.9 and offset 0.2 give height 1.6 and center y
            // 1.1, putting the capsule bottom 0.3 above the pivot.
            m_Capsule.height = m_CapsuleHeight-m_stepOffset;
            m_Capsule.center = m_CapsuleCenter + Vector3.up *m_stepOffset;
            m_Crouching = false;
        }
    }

    void PreventStandingInLowHeadroom()
    {
        // Repeats the upward cast when not crouching and sets m_Crouching on a hit, so the
        // animator shows a crouch under low ceilings.
        if (!m_Crouching)
        {
            Ray crouchRay = new Ray(m_Rigidbody.position + Vector3.up * m_Capsule.radius * k_Half, Vector3.up);
            float crouchRayLength = m_CapsuleHeight - m_Capsule.radius * k_Half;
            if (Physics.SphereCast(crouchRay, m_Capsule.radius * k_Half, crouchRayLength, ~0, QueryTriggerInteraction.Ignore))
            {
                m_Crouching = true;
            }
        }
    }

    void UpdateAnimator(Vector3 move, bool run)
    {
        // When not running, Forward and Turn are scaled to 70%, damped over 0.1 s.
        m_Animator.SetFloat("Forward", m_ForwardAmount * (run?1f:0.7f), 0.1f, Time.deltaTime);
        m_Animator.SetFloat("Turn", m_TurnAmount * (run ? 1f : 0.7f), 0.1f, Time.deltaTime);
		m_Animator.SetBool("Crouch", m_Crouching);
        m_Animator.SetBool("OnGround", m_IsGrounded);
        if (!m_IsGrounded)
        {
            m_Animator.SetFloat("Jump", m_Rigidbody.velocity.y);
        }
        m_Animator.SetBool("Swim", m_IsSwim);
        // Wraps normalized time plus the leg offset into 0 to 1, e.g. 3.4 + 0.2 gives 0.6, so
        // jumpLeg becomes -m_ForwardAmount.
        float runCycle = Mathf.Repeat(m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime + m_RunCycleLegOffset, 1);
        float jumpLeg = (runCycle < k_Half ? 1 : -1) * m_ForwardAmount;
        playStepSound(jumpLeg);
        if (m_IsGrounded)
        {
            m_Animator.SetFloat("JumpLeg", jumpLeg);
        }
    }

	public void playStepSound(float runCycle)
	{

        if (!m_IsSwim)
        {
		    newLeg = runCycle < k_Half ? 0 : 1;
            if(newLeg!= oldLeg && Time.time>last)
		    {
                last = Time.time + delay;
            }
        }
		
	}

    void HandleAirborneMovement()
    {
        // Adding gravity times (multiplier - 1) on top of normal gravity gives a total of
        // multiplier times gravity, e.g. 2g with the default of 2.
        Vector3 extraGravityForce = (Physics.gravity * m_GravityMultiplier) - Physics.gravity;
        m_Rigidbody.AddForce(extraGravityForce);
        // A tiny check distance while rising keeps the character from re-grounding right after
        // takeoff; the full distance returns once it falls.
        m_GroundCheckDistance = m_Rigidbody.velocity.y < 0 ? m_OrigGroundCheckDistance : 0.01f;
    }

    void HandleGroundedMovement(bool crouch, bool jump)
    {
        // check whether conditions are right to allow a jump:
        if (jump && !crouch && m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
        {
            // A jump needs layer 0 in the Grounded state; root motion is turned off and grounding
            // cleared so OnAnimatorMove stops overriding velocity, and ground checks pause until
            // GroundOff runs.
            m_Rigidbody.AddForce(Vector3.up * m_JumpPower, ForceMode.Impulse);
            m_IsGrounded = false;
            m_Animator.applyRootMotion = false;
            m_GroundCheckDistance = 0.1f;
            isCheck = false;
            Invoke("GroundOff", 0.2f);
        }
    }
    void GroundOff()
    {
        isCheck = true;
    }

    void ApplyExtraTurnRotation()
    {
        // Turn speed blends from stationary to moving by the forward amount, e.g. 0.5 gives 270
        // degrees per second with the defaults.
        float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);
        transform.Rotate(0, m_TurnAmount * turnSpeed * Time.deltaTime, 0);
    }


    public void OnAnimatorMove()
    {
        if (m_IsGrounded && Time.deltaTime > 0)
        {
            // Converts the animator's displacement into velocity, e.g. 0.05 units over 0.02 s
            // gives 2.5 units per second; the vertical velocity is kept so gravity and jumps still
            // apply, and the deltaTime check prevents a division by zero.
            Vector3 v = (m_Animator.deltaPosition * m_MoveSpeedMultiplier) / Time.deltaTime;
            v.y = m_Rigidbody.velocity.y;
            m_Rigidbody.velocity = v;
        }
    }

    void CheckGroundStatus()
    {
        // Grounded state and root motion reset to off, and only a non-trigger hit other than the
        // character's own capsule turns them back on.
        if (!isCheck) return;
        m_IsGrounded = false;
        m_GroundNormal = Vector3.up;
        m_Animator.applyRootMotion = false;
        
        foreach (var hit in Physics.SphereCastAll(transform.position + Vector3.up * 0.1f, m_Capsule.radius, Vector3.down, m_GroundCheckDistance))
        {
            if (!hit.collider.isTrigger && hit.collider != m_Capsule)
            {
                m_GroundNormal = hit.normal;
                m_IsGrounded = true;
                m_Animator.applyRootMotion = true;
                break;
            }
        }

        // Casts down from m_stepOffset + 0.4 above the pivot to the pivot; the first non-trigger
        // hit, taken from the end of the array, snaps the body to that point and zeroes vertical
        // velocity, whether or not the sphere cast found ground.
        RaycastHit[] rHit = Physics.RaycastAll(transform.position + Vector3.up * m_stepOffset + Vector3.up*0.4f, Vector3.down, m_stepOffset+0.4f);
        for(int i = rHit.Length-1;i>=0; i--)
        {
            if (!rHit[i].collider.isTrigger)
            {
                transform.position = rHit[i].point;
                m_Rigidbody.velocity = new Vector3(m_Rigidbody.velocity.x, 0, m_Rigidbody.velocity.z);
                break;
            }
        }
    }
}
