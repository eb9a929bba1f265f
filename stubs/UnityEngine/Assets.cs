// Stand-in for Unity's asset and scene-part classes (Sprite, Material, Projector, Canvas, Animation): plain, with names (Unity is not available here).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite() { }
    }

    public class Material : Object
    {
        public Material() { }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }

        // Records the clip and logs it; no clip is known, so it always reports success.
        public bool Play(string animation)
        {
            lastPlayed = animation;
            isPlaying = true;
            Debug.LogHandler?.Invoke("[animation] " + gameObject.name + " plays " + animation);
            return true;
        }

        public void Stop() { isPlaying = false; }
    }
}
