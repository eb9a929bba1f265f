// Stand-in for UnityEngine.Time (Unity is not available here). Frame time is fixed: 0.02 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 0.02f;
        internal static double _time, _unscaledTime, _levelLoadTime;
        internal static int _frameCount;
        internal static bool _inFixedStep;
        private static float _timeScale = 1f;

        public static float time { get { return (float)_time; } }
        public static float fixedTime { get { return (float)_time; } }
        public static float unscaledTime { get { return (float)_unscaledTime; } }
        public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)(_time - _levelLoadTime); } }
        public static float deltaTime { get { return _inFixedStep ? fixedDeltaTime : FrameStep * _timeScale; } }
        public static float unscaledDeltaTime { get { return FrameStep; } }
        public static float fixedDeltaTime { get; set; } = FrameStep;
        public static int frameCount { get { return _frameCount; } }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            _time = _unscaledTime = _levelLoadTime = 0;
            _frameCount = 0;
            _inFixedStep = false;
            _timeScale = 1f;
            fixedDeltaTime = FrameStep;
        }
    }
}
