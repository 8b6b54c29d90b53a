/*
 * Drives one hostile creature through a per-frame loop: measure the distance to the current
 * target, ask AIPart.GetState for the next state, then play the matching animation and steer the
 * NavMeshAgent to match. Patrol timing and attack timing run as coroutines; each is held in a
 * field so only one of each runs at a time. A target is set in three ways: a PlayerStats object
 * entering the reaction trigger, an attacker passed to GetDamage, or a direct SetTarget call.
 * SetTarget also widens the trigger radius and reports the target to the owning group, if one is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameItems;
using UnityEngine;
using AI;
using UnityEngine.UI;
using Random = UnityEngine.Random;


namespace AI {
    /// <summary>
    /// Hostile creature that patrols, takes whoever enters its reaction trigger as a target, then
    /// chases and attacks on a timer. Inside a group, new targets also go to the group's enemy
    /// list.
    /// </summary>
    public class SmartAI : EnvironmentItemSource {
        public SmartAIGroup group;
        [SerializeField]
        private State m_creepState;

        [SerializeField]
        private float _reactionDistance;
        
        /// <summary>
        /// Components below are looked up lazily on first access through their properties and then
        /// cached in these fields.
        /// </summary>
        private NavMeshAgent _navAgent;
        private CreepSpawnSpot _spawnSpot;
        private Animation animation;
        private SphereCollider _reactionSphere;

        [SerializeField]
        private string randomAttackName = "attack";
        [SerializeField]
        private AnimationClip[] attackAnimations;
        [SerializeField]
        private AudioClip[] attackSounds;

        [SerializeField]
        private UnityEngine.Collider rigidCollider;
        [SerializeField]
        private bool isCanAttack;

        private AudioSource _audioSource;

        private Vector3 wantDir;
        private float wantRotation;
        private float walkSpeed;
        private float distanceToTarget;
        private IEnumerator patrol;
        private RaycastHit hit;
        [SerializeField]
        private int damageScores;

        [SerializeField]
        private float attackRate = 1;
        [SerializeField]
        private float attackDistance;
        [SerializeField]
        private float attackDistanceBonus = 1;
        private IEnumerator attack;

        private Vector3 randomPoint;
        private IEnumerator forceStop;
        /// <summary>
        /// Multiplier applied to the reaction radius while a target is held.
        /// </summary>
        private float ReactionFactor = 1.5f;

        [SerializeField]
        private Transform target;
        [SerializeField]
        private EnvironmentObject targetObject;

        [SerializeField]
        private State creepState {
            get { return m_creepState; }
            set {
                // Patrol moves at walkSpeed and every other state at double that. With the Awake
                // default of half the agent speed, an agent speed of 4 gives 2 on patrol and 4
                // when chasing.
                navAgent.speed = value == State.patrol ? walkSpeed : walkSpeed*2;
                m_creepState = value;
            }
        }

        private float reactionDistance {
            get { return _reactionDistance; }
            set {
                _reactionDistance = value;
                // Keeps the trigger collider's radius equal to the stored reaction distance.
                reactionSphere.radius = _reactionDistance;
            }
        }

        public NavMeshAgent navAgent {
            get {
                return _navAgent ?? (_navAgent = GetComponent<NavMeshAgent>());
            }
            set { _navAgent = value; }
        }

        private CreepSpawnSpot spawnSpot {
            get { return _spawnSpot ?? (_spawnSpot = GetComponentInParent<CreepSpawnSpot>()); }
            set { _spawnSpot = value; }
        }

        private UnityEngine.Animation _animation {
            get {
                if (animation == null) {
                    animation = GetComponentInChildren<UnityEngine.Animation>();
                }
                return animation;
            }
            set { animation = value; }
        }

        private SphereCollider reactionSphere {
            get {
                return _reactionSphere ?? (_reactionSphere = GetComponent<SphereCollider>());
            }
        }

        public float scale {
            // Reads only the x axis and writes a uniform scale, so non-uniform scales are
            // flattened when set.
            get { return transform.localScale.x; }
            set { transform.localScale = Vector3.one * value; }
        }

        void Awake () {
            _audioSource = GetComponent<AudioSource>();
            // Writing the serialized value back through the property copies it onto the
            // SphereCollider radius.
            reactionDistance = _reactionDistance;
            RandomizePoint(Random.Range(100, 100));
            
            // Zero means no walk speed was set, so patrol falls back to half the agent's
            // configured speed.
            if (walkSpeed == 0) walkSpeed = navAgent.speed/2;
        }
        private void OnDrawGizmos() {
            Gizmos.color = Color.blue + Color.white/3;
            Gizmos.DrawWireSphere(transform.position, reactionDistance);
            if (isCanAttack) {
                Gizmos.color = Color.red + Color.white / 3;
                Gizmos.DrawWireSphere(transform.position, attackDistance);
            }
        }

        public void LateUpdate() {
            // -1 stands for "no target" and is passed on to AIPart.GetState as such.
            distanceToTarget = target != null ? Vector3.Distance(target.transform.position, transform.position) : -1;
            creepState = AIPart.GetState(creepState, isCanAttack, attackDistance, distanceToTarget);
            SetAnimation();
            SetAction();
        }

        /// <summary>
        /// Holds the creature idle for the given seconds, then picks a new point to walk to, unless
        /// a target appeared meanwhile. Clearing patrol at the end lets Patrol start the next
        /// cycle.
        /// </summary>
        IEnumerator EPatrol(float time) {
            creepState = State.idle;
            yield return new WaitForSeconds(time);
            if (target == null) {
                RandomizePoint(20);
                creepState = State.patrol;
            } 
            patrol = null;
        }

        private void Patrol() {
            if (patrol == null) {
                // The integer Range excludes its upper bound, so the wait is 0 to 9 whole seconds.
                patrol = EPatrol(Random.Range(0, 10));
                StartCoroutine(patrol);
            }
        }

        private void SyncRotation() {
            
            // Casts down from just above the pivot so the ray does not start below the ground,
            // then tilts the first child to the surface normal while keeping the heading.
            Physics.Raycast(transform.position+Vector3.up*0.2f, Vector3.down, out hit);
            transform.GetChild(0).rotation = Quaternion.LookRotation(transform.forward, hit.normal);
        }

        private void Attack() {
            if (attack != null) {
                return;
            }
            // Only one timed attack is in flight; the field is cleared at the end of
            // AttackForTime.
            attack = AttackForTime(attackRate);
            StartCoroutine(attack);
        }

        IEnumerator AttackForTime(float attackRate) {
            yield return new WaitForSeconds(attackRate);
            // Damage and sound land after the wait, and only if the target is still within reach
            // plus the bonus. For example, an attack distance of 2 with a bonus of 1 still hits at
            // 2.8.
            if (distanceToTarget <= (attackDistance + attackDistanceBonus)) {
                if (targetObject != null) {
                    targetObject.GetDamage(damageScores);
                }
                if (attackSounds.Length > 0) {
                    _audioSource.PlayOneShot(attackSounds[Random.Range(0, attackSounds.Length)]);
                }
            }
            if (attackAnimations.Length > 0) {
                // Picks the clip that SetAnimation will play on the next swing.
                randomAttackName = attackAnimations[Random.Range(0, attackAnimations.Length)].name;
            }
            attack = null;
        }

        public void RandomizePoint(float sphereMulti) {
            NavMeshHit hit;
            // Looks for a NavMesh point within sphereMulti of a spot sphereMulti ahead. If none is
            // found, randomPoint keeps its previous value.
            if (NavMesh.SamplePosition(transform.position + transform.forward * sphereMulti, out hit, sphereMulti, NavMesh.AllAreas)) {
                randomPoint = hit.position;
            }
        }

        public void SetAnimation() {
            switch (creepState) {
                case State.attack:
                    // A new random clip is chosen only once the current one has finished, so a
                    // swing is not cut off.
                    if (!_animation.IsPlaying(randomAttackName)) {
                        if (attackAnimations.Length > 0) {
                            randomAttackName = attackAnimations[Random.Range(0, attackAnimations.Length)].name;
                        }

                        _animation.Play(randomAttackName);
                    }
                    break;
                case State.patrol:
                    // Falls back to "run" for models without a "walk" clip.
                    _animation.Play(_animation.GetClip("walk") == null ? "run" : "walk");
                    break;
                default:
                    if (isHitAble) {
                        // Other states play a clip named exactly after the State enum value.
                        _animation.Play(Enum.GetName(typeof(State), creepState));
                    }
                    break;
            }
        }

        public void SetAction() {
            switch (creepState) {
                case State.attack:
                    navAgent.Stop();
                    Attack();
                    // Faces the target directly while stopped, because the agent is not steering.
                    transform.rotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
                    break;
                case State.idle:
                    navAgent.Stop();
                    Patrol();
                    break;
                case State.patrol:
                    navAgent.Resume();
                    
                    navAgent.SetDestination(randomPoint);
                    // 35 is a squared distance, so arriving within about 5.9 units of the point
                    // starts the idle wait before the next patrol leg.
                    if ((transform.position - randomPoint).sqrMagnitude < 35) Patrol();
                    break;
                case State.run:
                    navAgent.Resume();
                    // A creature that cannot attack flees toward randomPoint. Otherwise it chases
                    // the target, but heads back to its spawn spot while
                    // MySingleton.Instance.isPlayerInside is set.
                    navAgent.SetDestination(!isCanAttack? randomPoint: (!MySingleton.Instance.isPlayerInside ? target.position : spawnSpot.transform.position));
                    
                    // When fleeing, reaching the point picks a fresh one without idling.
                    if ((transform.position - randomPoint).sqrMagnitude < 35) RandomizePoint(Random.Range(100, 100));
                    break;
                default:
                    break;
            } 
        }

        public void SetActiveCreep(bool state) {
            SetActiveCreep(state, false);
        }

        public void SetActiveCreep(bool state, bool checkSphere) {
            if (checkSphere) {
                // With checkSphere, activation is refused if any collider on layer 11 lies within
                // 1.3 times the attack distance; the creature is switched off instead.
                if (state && Physics.CheckSphere(transform.position, attackDistance*1.3f, 1 << 11)) {
                    SetActiveCreep(false);
                    return;
                }
            }
            transform.GetChild(0).gameObject.SetActive(state);
            navAgent.enabled =  state;
            this.enabled = state;
            // Both activation and deactivation reset health, state and hittability, so a pooled
            // creature reappears fresh.
            rigidCollider.enabled = true;
            health = maxHealth;
            creepState = State.idle;
            isHitAble = true;
        }

        public override bool Destroy() {
            rigidCollider.enabled = false;
            navAgent.Stop();
            // Despawn is scheduled 60 to 120 seconds later, so the death animation and corpse stay
            // visible until then.
            SmartPool.Instance.Despawn(gameObject, Random.Range(60, 120));
            creepState = State.death;
            _animation.Play(Enum.GetName(typeof(State), creepState));
            return true;
        }

        public override void GetDamage(int damage, DamageType damageType, Transform sender) {
            // The attacker becomes the target before the base class applies the damage.
            SetTarget(sender, null);
            base.GetDamage(damage, damageType, sender);
        }

        public override void GetDamage(int damage, DamageType damageType, Transform sender, Vector3 hitPoint) {
            SetTarget(sender, null);
            base.GetDamage(damage, damageType, sender, hitPoint);
        }

        IEnumerator RemoveTarget(float delay) {
            yield return new WaitForSeconds(delay);
            // Only attack-capable creatures drop their target after the delay.
            if (isCanAttack) {
                SetTarget(null, null);
                forceStop = null;
            }
        }

        public void SetTarget(Transform target, EnvironmentObject targetObject) {
            // A held target widens the trigger, so it must move further away to cause an exit than
            // it had to come close to cause an entry. For example, 10 becomes 15.
            reactionSphere.radius = target != null? reactionDistance*ReactionFactor:reactionDistance;
            if ((this.target != target) && (targetObject == null) && (target != null)) {
                // The EnvironmentObject is looked up only when the target changes and none was
                // passed in.
                targetObject = target.GetComponent<EnvironmentObject>();
            }

            this.target = target;
            this.targetObject = targetObject;
            if (group != null) {
                group.AddEnemy(targetObject);
            }
        }

        private void OnTriggerEnter(UnityEngine.Collider _collider) {
            EnvironmentObject sender = _collider.GetComponent<EnvironmentObject>() ?? _collider.GetComponentInParent<EnvironmentObject>();
            // Only PlayerStats objects are reacted to; other creatures and anything without
            // PlayerStats are ignored.
            if ((sender as SmartAI) != null || (sender as PlayerStats) == null) return;
            
            SetTarget(_collider.transform, sender);
        }

        private void OnTriggerExit(UnityEngine.Collider _collider) {
            EnvironmentObject sender = _collider.GetComponent<EnvironmentObject>() ?? _collider.GetComponentInParent<EnvironmentObject>();
            if ((sender as SmartAI) != null || (sender as PlayerStats) == null) return;

            SetTarget(null, null);
        }

    }
}
