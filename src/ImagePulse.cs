using UnityEngine;

/// <summary>
/// Has no behaviour; adding the component changes nothing.
/// </summary>
public class ImagePulse : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
