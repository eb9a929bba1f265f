// Stand-in for Unity's asset and scene-part classes (Sprite, Material, Projector, Canvas, Animation): plain, with names (Unity is not available here).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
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
        // Logs the clip; no clip is known, so it always reports success.
        public bool Play(string animation)
        {
            Debug.LogHandler?.Invoke("[animation] " + gameObject.name + " plays " + animation);
            return true;
        }
    }
}
