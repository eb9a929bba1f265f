// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): keeps a destination, moves nothing (Unity is not available here).
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
        public float speed { get; set; } = 3.5f;

        // No navigation mesh here: the destination is kept, nothing moves.
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
