// Stand-in for UnityEngine's yield instructions: YieldInstruction, WaitForSeconds, Coroutine, AsyncOperation (Unity is not available here).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal bool _done;
        internal object _wait;
        internal int _yieldFrame;
        internal double _resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int _sceneIndex = -1;
        internal int _frames;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}
