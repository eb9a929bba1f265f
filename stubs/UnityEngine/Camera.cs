// Stand-in for UnityEngine.Camera and UnityEngine.Screen (Unity is not available here). Perspective only, fixed 1920x1080 screen.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 here, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 and read-only here; Unity lets fieldOfView and nearClipPlane be set.
        /// </summary>
        public float fieldOfView { get; } = 60f;
        public float nearClipPlane { get; } = 0.3f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.AllObjectsArray())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go._components)
                        if (c is Camera cam && !cam._destroyed && cam.enabled) return cam;
                }
                return null;
            }
        }

        private float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); } }

        // x right, y up in pixels from the bottom-left corner; z = distance along the camera's forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = local.z;
            float div = Math.Abs(z) < 1e-6f ? 1e-6f : z;
            float nx = local.x / (div * TanHalf * aspect);
            float ny = local.y / (div * TanHalf);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
            Vector3 dir = transform.rotation * local;
            float len = (float)Math.Sqrt(dir.x * dir.x + dir.y * dir.y + dir.z * dir.z);
            dir = dir * (1f / len);
            Vector3 origin = transform.position + transform.rotation * (local * nearClipPlane);
            return new Ray(origin, dir);
        }
    }
}
