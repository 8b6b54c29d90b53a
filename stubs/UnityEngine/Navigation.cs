// Stand-in for Unity 5.4's navigation (namespace UnityEngine): the agent walks straight to its
// destination; every point counts as on the navigation mesh, in its one area (0, Walkable).
namespace UnityEngine
{
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        bool hasPath, stopped;

        public float speed { get; set; } = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        /// <summary>Moves toward the destination at speed, facing the way it walks.</summary>
        void Update()
        {
            if (!hasPath || stopped) return;
            Vector3 to = destination - transform.position;
            float distance = to.magnitude, step = speed * Time.deltaTime;
            if (distance <= step)
            {
                transform.position = destination;
                hasPath = false;
                return;
            }
            transform.position += to * (step / distance);
            var flat = new Vector3(to.x, 0, to.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public struct NavMeshHit { public Vector3 position { get; set; } }

    public sealed class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>The point itself is on the mesh; a mask without area 0 finds nothing.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return (areaMask & 1) != 0;
        }
    }
}
