/*
 * Spawns one copy of menPrefab at this object's position and rotation when the scene starts.
 */
using UnityEngine;

public class PlayerSpawn : MonoBehaviour
{
	[SerializeField]
	GameObject menPrefab;
	bool isMen = false;
    // Use this for initialization
    void Start ()
    {
		Instantiate(menPrefab, transform.position, transform.rotation);
    }
}
