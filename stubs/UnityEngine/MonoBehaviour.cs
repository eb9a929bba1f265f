// Stand-in for UnityEngine.MonoBehaviour (Unity is not available here).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutine(this, routine, null); }
        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutine(this, null, routine); }
        public void StopAllCoroutines() { EngineHost.StopAllCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }
}
