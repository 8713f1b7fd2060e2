// Stand-in for the Unity engine (UnityEngine.AI.NavMeshAgent): there is no navigation mesh here;
// an agent walks its transform straight toward its destination at its speed, each frame.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 destinationValue;
        bool hasPath;
        public float speed = 3.5f;
        public int avoidancePriority = 50;
        public Vector3 velocity { get; private set; }
        public Vector3 destination => destinationValue;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destinationValue) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destinationValue = target;
            hasPath = true;
            return true;
        }

        // Called each frame by the engine, like a script's Update.
        void Update()
        {
            velocity = Vector3.zero;
            if (!hasPath || Time.deltaTime <= 0f) return;
            Vector3 from = transform.position;
            Vector3 to = Vector3.MoveTowards(from, destinationValue, speed * Time.deltaTime);
            velocity = (to - from) / Time.deltaTime;
            transform.position = to;
            if (to == destinationValue) hasPath = false;
        }
    }
}
