// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): a plain component, moves nothing (Unity is not available here).
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
    }
}
