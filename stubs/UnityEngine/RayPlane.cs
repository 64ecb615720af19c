// Stand-in for Unity's engine (UnityEngine.Ray, UnityEngine.Plane): a ray and a plane with real math, only the members the game uses.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    // The points p with Dot(normal, p) + distance == 0.
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }

        // The plane through a, b, c; its normal by the order a, b, c.
        public void Set3Points(Vector3 a, Vector3 b, Vector3 c)
        {
            normal = Vector3.Cross(b - a, c - a).normalized;
            distance = -Vector3.Dot(normal, a);
        }

        float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;

        // Are both points on the same side of the plane (a point on it counts with the back side)?
        public bool SameSide(Vector3 a, Vector3 b) => GetDistanceToPoint(a) > 0 == GetDistanceToPoint(b) > 0;
    }
}
