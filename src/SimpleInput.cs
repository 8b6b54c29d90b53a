using UnityEngine;

public class SimpleInput : MonoBehaviour {

    void Start()
    {

    }

	// Update is called once per frame
	void Update () {

	}
}
