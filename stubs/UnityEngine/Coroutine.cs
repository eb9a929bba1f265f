// Stand-in for UnityEngine's yield instructions: WaitForSeconds, Coroutine, AsyncOperation (Unity is not available here).
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal bool _done;
        internal object _wait;
        internal int _yieldFrame;
        internal double _resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }
    }

    /// <summary>
    /// Only progress is offered here; Unity's AsyncOperation also has isDone and
    /// allowSceneActivation.
    /// </summary>
    public class AsyncOperation
    {
        internal int _sceneIndex = -1;
        internal int _frames;

        public float progress { get; internal set; }
    }
}
