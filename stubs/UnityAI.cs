// Stand-in for UnityEngine.AI.NavMeshAgent: no navigation mesh here; the agent moves its object in a straight line
// toward its destination at its speed, each frame. It is a MonoBehaviour so that the host's loop gives it its Update.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        bool hasPath;
        Vector3 target;
        public float speed = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target) hasPath = false;
        }
    }
}
