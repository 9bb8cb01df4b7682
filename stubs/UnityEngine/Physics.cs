// Stands in for Unity's camera and physics, flattened: an orthographic view where a screen point
// is the world (x, y), and rays that hit the box colliders under that point.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> Made = new List<Camera>();

        public Camera() => Made.Add(this);

        // The first Camera made that is still in the scene.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Made)
                {
                    if (!c.gameObject.destroyed)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(position.x, position.y, 0f);

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, transform.position.z), new Vector3(0f, 0f, 1f));
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Physics
    {
        // The first enabled BoxCollider, in tree order, of an active object whose box
        // (position + center, plus or minus size / 2) holds the ray's origin in x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            foreach (GameObject go in Host.Tree(true))
            {
                foreach (Component c in go.components)
                {
                    if (c is BoxCollider box && box.enabled)
                    {
                        Vector3 p = go.transform.position + box.center;
                        if (Mathf.Abs(ray.origin.x - p.x) <= box.size.x / 2f && Mathf.Abs(ray.origin.y - p.y) <= box.size.y / 2f)
                        {
                            hitInfo = new RaycastHit { collider = box };
                            return true;
                        }
                    }
                }
            }
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
