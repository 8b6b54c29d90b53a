/*
 * Empty component with no startup or per-frame behaviour.
 */
using UnityEngine;

public class Inv : MonoBehaviour
{

    void Start () {
	    
	}

	void Update () {
	}
}
