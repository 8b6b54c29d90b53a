/*
 * Sets this object's rotation in the editor and in play mode, according to the selected mode: it
 * faces away from a target, or it applies offset as Euler angles.
 */
using UnityEngine;

[ExecuteInEditMode]
public class QuaternionTest : MonoBehaviour {
    [SerializeField]
    Vector3 offset;
    [SerializeField]
    Quaternion quater;
    [SerializeField]
    Transform target;

    [SerializeField]
    QaternionMode mode;
    enum QaternionMode {
        LookTo = 0,
        EulerAngle = 1,
        Quater = 2
    }
    void Update() {
        switch (mode) {
            case QaternionMode.EulerAngle:
                Angle();
                break;
            case QaternionMode.LookTo:
                LookTo();
                break;
            case QaternionMode.Quater:
                Quater();
                break;
            default:
                break;
        }
    }
    void LookTo() {
        if (!target) return;
        // Passing position minus target makes the forward axis point away from the target; nothing
        // changes if no target is set.
        transform.rotation = Quaternion.LookRotation(transform.position - target.position, Vector3.up);
    }
    void Angle() {
        transform.rotation = Quaternion.Euler(offset);

    }
    void Quater() {
        transform.rotation = Quaternion.Euler(offset);
    }
	
}
