/*
 * Moves an arrow in one of two ways. Launch hands it to physics: it gives a velocity kick along a
 * chosen local axis, and a per-frame coroutine bends the flight. LaunchToTarget instead moves it
 * kinematically in an arc toward a Transform. On arrival it damages the EnvironmentObject, sticks
 * to the target and returns to SmartPool after five seconds. _flying holds the coroutine started
 * last.
 */
using System;
using System.Collections;
using GameItems;
using UnityEngine;

/// <summary>
/// Compoenet for availability arrow.
/// </summary>
[RequireComponent(typeof (Rigidbody))]
public class ArrowScript : MonoBehaviour {
    private enum Axis {
        X,
        Y,
        Z,
    }

    /// <summary>
    /// Current flyng coroutine
    /// </summary>
    private IEnumerator _flying;
    private bool _inAir;

    /// <summary>
    /// Speed of arrow and max distance at which it lies
    /// </summary>
    public float launchForce = 10f;

    /// <summary>
    /// Component transform
    /// </summary>
    public Transform back;

    /// <summary>
    /// Used to calculate the correct direction.
    /// </summary>
    public float forceBack;

    /// <summary>
    /// Component transform
    /// </summary>
    public Transform front;

    /// <summary>
    /// Downward force applied at the front of the arrow.
    /// </summary>
    public float gravity;

    /// <summary>
    /// RigidBody component
    /// </summary>
    private Rigidbody rb;

    /// <summary>
    /// Time when the arrow started flying.
    /// </summary>
    private float time;

    [SerializeField] private TrailRenderer trailRenderer;
    [SerializeField] private Transform _transform;

    private IEnumerator _follow;

    /// <summary>
    /// Looks up the Rigidbody on first use and caches it in rb.
    /// </summary>
    private Rigidbody _Rigidbody {
        get { return rb ?? (rb = GetComponent<Rigidbody>()); }
        set { rb = value; }
    }

    /// <summary>
    /// Launch arrow
    /// </summary>
    public void Launch()
    {
        trailRenderer.enabled = true;
        _Rigidbody.isKinematic = false;
        // VelocityChange adds launchForce straight to the velocity, ignoring mass, along the local
        // axis picked by axis (Y unless set otherwise).
        switch (axis) {
            case Axis.X:
                _Rigidbody.AddForce(transform.right*launchForce, ForceMode.VelocityChange);
                break;
            case Axis.Y:
                _Rigidbody.AddForce(transform.up*launchForce, ForceMode.VelocityChange);
                break;
            case Axis.Z:
                _Rigidbody.AddForce(transform.forward*launchForce, ForceMode.VelocityChange);
                break;
        }
        _inAir = true;
        _flying = Flying();
        StartCoroutine(_flying);
    }


    public void LaunchToTarget(Transform _target, EnvironmentObject eo)
    {
        trailRenderer.enabled = true;
        _flying = FollowTarget(_target, eo);
        StartCoroutine(_flying);
    }
    [SerializeField]
    private Vector3 _delta;

    [SerializeField]
    private float _startMagnitude;

    [SerializeField]
    private float _magnitude;

    private IEnumerator FollowTarget(Transform _tran, EnvironmentObject eo) {
        if (!_transform)
            _transform = transform;
        // The starting distance is the reference for the arc height computed each frame.
        _startMagnitude = Vector3.Distance(_transform.position, _tran.position);
        while (true) {
            _magnitude = Vector3.Distance(_transform.position, _tran.position);
            // Arrival happens within 3 units. The arrow deals the item's damageScores, or 6 when
            // that is 0. It then parents to the target so it moves with it, and despawns 5 s
            // later.
            if (_magnitude < 3)
            {
                trailRenderer.enabled = false;
                Invoke("Despawn", 5);
                var damage = DataService.GetItemData(AllItems.MakeshiftWoodenArrows).damageScores;
                eo.GetDamage(damage != 0?damage:6, DamageType.Animal, PlayerStats.instance.transform);
                if (Interface_TargetInfo.instance != null)
                {
                    Interface_TargetInfo.instance.SetInto(eo.GetHpPersents(), eo.objectType.ToString());
                }
                _transform.parent = _tran;

                break;
            }
            // The vertical offset peaks mid-flight. When the arrow is at the start distance,
            // sin(π)=0; at half the distance, sin(π/2)=1, giving 3 units; near the target it falls
            // back toward 0.
            _delta.y = Mathf.Sin(Mathf.PI* _magnitude / _startMagnitude) * 3;
            // up points away from the target plus the offset, so the Translate along negative
            // local Y below moves the arrow toward it, launchForce units per second.
            _transform.up = Vector3.Normalize(_transform.position - _tran.position + _delta);
            _transform.Translate(0, -1* launchForce * Time.deltaTime, 0);
            yield return null;
        } 
    }

    private IEnumerator Flying() {
        time = Time.time;
        while (_inAir) {
            // A downward push at the front tips the nose down, and a backward push at the back
            // acts as drag. Both are scaled by deltaTime each frame.
            _Rigidbody.AddForceAtPosition(Vector3.down*gravity*Time.deltaTime, front.position, ForceMode.Acceleration);
            _Rigidbody.AddForceAtPosition(-transform.forward*forceBack*Time.deltaTime, back.position,
                ForceMode.Acceleration);
            yield return null;
            // After the physics step, the arrow's up axis follows its velocity, so it points along
            // its flight path.
            transform.up = _Rigidbody.velocity.normalized;
        }
    }

    [SerializeField]
    private readonly Axis axis = Axis.Y;

    void Despawn()
    {
        SmartPool.Instance.Despawn(gameObject);
    }
}
