// Stand-in for UnityEngine.Time (Unity is not available here). Frame time is fixed: 0.02 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 0.02f;
        internal static double _time;
        internal static int _frameCount;

        public static float time { get { return (float)_time; } }
        public static float deltaTime { get { return FrameStep; } }

        internal static void Reset()
        {
            _time = 0;
            _frameCount = 0;
        }
    }
}
