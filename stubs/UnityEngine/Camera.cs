// Stand-in for Unity's API (Camera): written for this project; perspective only, origin bottom left.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Vertical, in degrees.</summary>
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        /// <summary>The first enabled camera on an active scene object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                    if (g.activeSelf && !g.destroyed && g.tag == "MainCamera")
                        foreach (var c in g.components)
                            if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;
        float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float th = TanHalf;
            var d = new Vector3((2 * position.x / Screen.width - 1) * th * aspect, (2 * position.y / Screen.height - 1) * th, 1);
            var t = transform;
            return new Ray(t.position + t.rotation * (d * nearClipPlane), t.rotation * d);
        }

        /// <summary>Pixels from the bottom left; z is the depth in world units in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var l = Quaternion.Inverse(t.rotation) * (position - t.position);
            float th = TanHalf;
            return new Vector3((l.x / (l.z * th * aspect) + 1) * 0.5f * Screen.width, (l.y / (l.z * th) + 1) * 0.5f * Screen.height, l.z);
        }
    }
}
