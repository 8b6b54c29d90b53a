/*
 * Spawns a random number of pooled creatures around its own position from one prefab and registers
 * itself as their group. It drives every member's LateUpdate from its own LateUpdate, after
 * turning off each member's own component. Members report targets through AddEnemy, which appends
 * them to a shared enemy list.
 */
using System.Collections.Generic;
using AI;
using UnityEngine;

public class SmartAIGroup : MonoBehaviour {
    List<SmartAI> Ai = new List<SmartAI>();
    SmartAI groupLeader;
    public GameObject[] possibleCreeps;
    public bool isRandomize = true;
    public GameObject activeCreep;
    public int groupMaxMembers = 3;
    
    private Vector3 nestPosition;

    private List<EnvironmentObject> enemiesList = new List<EnvironmentObject>();
    private Transform groupTarget;

    void Start() {
        
        if (isRandomize) {
            // With isRandomize, the prefab set in the inspector is replaced by a random entry of
            // possibleCreeps.
            activeCreep = possibleCreeps[Random.Range(0, possibleCreeps.Length)];
        }
        //Original position of the nest
        nestPosition = transform.position;

        // The designer's cap, groupMaxMembers, bounds how many creatures spawn.
        SpawnAi(activeCreep, groupMaxMembers);
    }

    void SpawnAi(GameObject prefab, int groupMaxMembers) {

        // The upper bound is exclusive, so a cap of 3 yields 1 to 3 creatures, and a cap of 0
        // still yields one.
        int creepCount = Random.Range(1, groupMaxMembers + 1);
        for (int i = 0; i < creepCount; i++) {
            //Instance creep (prefab) in scene
            SmartAI creep = SmartPool.Instance.Spawn(prefab, nestPosition + Random.insideUnitSphere*2, Quaternion.identity).GetComponent<SmartAI>();

            // Disabling the component stops Unity from calling its LateUpdate, so the group's loop
            // below is the only one driving it.
            creep.enabled = false;

            //assign leader (this) to creep
            creep.group = this;

            // Each creature gets a random uniform scale between 0.5 and 1.5.
            creep.scale = Random.Range(0.5f, 1.5f);

            //Add to ai list
            Ai.Add(creep);
        }
    }


    void LateUpdate () {
        foreach (var ai in Ai) {
            // Calls each member's loop directly, in spawn order, once per frame.
            ai.LateUpdate();
        }
    }


    public void AddEnemy(EnvironmentObject environment) {
        enemiesList.Add(environment);
    }

    public void SetGroupTarget(Transform target) {
    }

}
