/*
 * Moves this object to follow a target transform each LateUpdate at a fixed offset, optionally
 * copying the target's rotation and pinning chosen axes to a start position; it also runs in the
 * editor. Awake takes the start position and offset from the scene when they are left at zero.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleFollow : MonoBehaviour {

    public static SimpleFollow instance;

    [SerializeField]
    private Transform _transform;
    [SerializeField]
    private bool useLocal = false;
    public bool freezeX = false;
    public bool freezeY = false;
    public bool freezeZ = false;
    public Vector3 deltaPosition;
    public Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// only one instance lol
    /// </summary>
    public bool makeInstance = false;

    public Transform m_transform
    {
        get { return this._transform; }
        set { this._transform = value; }
    }

    [SerializeField, Range(0, 5)]
    private float smooth = 0.25f;
    private Vector3 plusDelta = Vector3.zero;

    private void Awake()
    {
        if(makeInstance) instance = this;
        // Zero counts as unset, so a start position or offset that is meant to be exactly zero
        // gets replaced.
        if (startPosition == Vector3.zero)
        {
            startPosition = transform.position;
        }
        if (deltaPosition == Vector3.zero && m_transform)
        {
            deltaPosition = startPosition - m_transform.position;
        }
    }

    void LateUpdate()
    {
        if (!m_transform) return;

        transform.position = m_transform.position + deltaPosition;
        if (useLocal) transform.rotation = m_transform.rotation;

        if(freezeX)
        {
            // This cancels movement on that axis: with a start x of 2 and a followed x of 7, the
            // result is 7 - 5 = 2.
            transform.position -= (transform.position.x - startPosition.x) * Vector3.right;
        }
        if(freezeY)
        {
            transform.position -= (transform.position.y - startPosition.y) * Vector3.up;
        }
        if (freezeZ)
        {
            transform.position -= (transform.position.z - startPosition.z) * Vector3.forward;
        }

    }
}
