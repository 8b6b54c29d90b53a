using UnityEngine;

/// <summary>
/// Marks the home of the creatures under it: an attacker runs back to this spot while the player is
/// inside a shelter.
/// </summary>
public class CreepSpawnSpot : MonoBehaviour
{
}
