// Stand-in for Unity's engine (UnityEngine.Camera): a true perspective projection from the camera's transform
// (it looks along its local +Z; the screen's origin is its bottom left, y up). Nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;    // vertical, in degrees
        public float nearClipPlane { get; set; } = 0.3f;

        public float aspect => (float)Screen.width / Screen.height;

        // The camera of the active object tagged "MainCamera" (or named "Main Camera").
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.s_objects.Find(o => o.activeInHierarchy && (o.tag == "MainCamera" || o.name == "Main Camera"));
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        float TanHalfFov => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        // Pixels (x, y) of a world point, z = its depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalfFov;
            return new Vector3((p.x / (p.z * t * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * t) + 1) / 2 * Screen.height, p.z);
        }

        // The ray from the near plane through the pixel (x, y).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = TanHalfFov;
            Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * t * aspect, (position.y / Screen.height * 2 - 1) * t, 1);
            Quaternion q = transform.rotation;
            return new Ray(transform.position + q * (d * nearClipPlane), q * d);
        }
    }
}
