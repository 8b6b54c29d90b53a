/*
 * Scatters plant prefabs over tagged ground. Downward rays are cast from random points, and for
 * each hit on the tagged object whose height lies strictly between range.x and range.y, a random
 * pooled prefab is placed, tilted and spun. It is then parented to the hit object or to go.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GrassGenerator: MonoBehaviour 
{	
	[SerializeField] private string Tag = "Terrain";
    [SerializeField] private bool GENERATE;
    [SerializeField] private bool SetParent;

    [SerializeField] private GameObject[] UsualGrass;
    [SerializeField] private GameObject[] flowers;
    [SerializeField] private GameObject[] DryGrass;
    [SerializeField] private GameObject[] DesertSrass;

    [SerializeField] private float densityPerMeter;
    [SerializeField] private Vector3 terrainSize;
    [SerializeField] private Vector2 range;

    public Vector3 randomPossition
    {
        // The sphere is centred at terrainSize/2 lifted by half the height, with a radius of
        // terrainSize.z/2. For a size of (100,20,100) that gives centre (50,20,50) and radius 50.
        get { return terrainSize / 2 + ( Random.insideUnitSphere * terrainSize.z / 2 )  + Vector3.up * terrainSize.y / 2; }
    }


    private GameObject go;

    private void Generation(GameObject[] prefabs, float maxNum)
    {
        for (int i = 0; i < maxNum; i++)
        {
            RaycastHit[] hits;
            hits = Physics.RaycastAll(randomPossition, -Vector3.up);

            foreach (var hit in hits)
            {
                if (hit.transform.tag == Tag)
                {
                    if (hit.point.y < range.y && hit.point.y > range.x)
                    {
                        var plant = SmartPool.Instance.Spawn(prefabs[Random.Range(0, prefabs.Length)], hit.point, Quaternion.identity);

                        // Adding world up to the normal before normalising gives their bisector,
                        // so a plant on a slope leans only halfway into it.
                        plant.transform.up = Vector3.Normalize(hit.normal + Vector3.up);
                        plant.transform.rotation *= Quaternion.Euler(0f, Random.Range(0, 360), 0f);

                        if (SetParent)
                        {
                            plant.transform.SetParent(hit.transform);
                        }
                        else plant.transform.SetParent(go.transform);
                    }
                }
            }
        }  
    }
}
