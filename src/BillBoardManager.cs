using UnityEngine;

/// <summary>
/// Contains information about billboards.
/// </summary>
public class BillBoardManager : MonoBehaviour {
    [SerializeField]
    private GameObject billboard;

    private static GameObject _par;

    /// <summary>
    /// Parent for billboards (for groupping).
    /// </summary>
    public static GameObject par
    {
        get {
            if (_par == null) {
                // Created lazily in the current scene. If that object is destroyed, it compares
                // equal to null and a new one is made.
                _par = new GameObject("Billboard");
            }
            return _par;
        }
    }

    /// <summary>
    /// Sets the parent object.
    /// </summary>
    public void SetBillBoardParent()
    {
        // All billboards share one parent object, which keeps them grouped.
        billboard.transform.SetParent(par.transform);
    }

    /// <summary>
    /// Sets the object with the parameter "unstatic".
    /// </summary>
    public void SetUnstatic()
    {
        gameObject.isStatic = false;
    }
}
