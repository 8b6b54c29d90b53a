/*
 * For tree damage, spawns a pooled decal facing out of a raycast hit and parents it to the hit
 * object. It then randomises the decal's look and returns it to the pool after DESPAWN_TIME
 * seconds.
 */
using UnityEngine;

public class SerifController : MonoBehaviour 
{
    public const float DESPAWN_TIME = 5.0f;

	[SerializeField] private Renderer _render;
	[SerializeField] private Transform _transform;
    [SerializeField] private Material[] _materials;
    [SerializeField]
    private Vector3 rotation;

    public static void CreateSerif(RaycastHit hit, GameItems.DamageType dt)
    {
        GameObject serif = null;
        switch (dt)
        {
            case GameItems.DamageType.Animal:
                break;
            case GameItems.DamageType.Tree:
                serif = SmartPool.Instance.Spawn(Resources.Load("Serif") as GameObject, hit.point, Quaternion.identity);
                break;
            case GameItems.DamageType.Rock:
                break;
            case GameItems.DamageType.Null:
                break;
        }

        if (!serif) { return; }
        serif.transform.forward = hit.normal;
        serif.transform.parent = hit.transform;
        SerifController so = serif.GetComponent<SerifController>();
        so.Randomize();
        // Invoke finds Despawn by name, so renaming that method silently stops the return to the
        // pool.
        so.Invoke("Despawn", DESPAWN_TIME);
    }

	public void Randomize()
    {
		// Integer Random.Range excludes its maximum, so the index stays inside _materials and the
		// roll on the next line is 30 to 59 degrees.
		_render.material = _materials[Random.Range(0, _materials.Length)];
		_transform.rotation *= Quaternion.Euler(0, 0, Random.Range(30, 60));
	}

    public void Despawn()
    {
        SmartPool.Instance.Despawn(gameObject);
    }
}
