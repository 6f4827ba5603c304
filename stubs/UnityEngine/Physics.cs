// Stands in for Unity's engine (UnityEngine), which no registry serves; it is not the engine.
// Plain physics: bodies move by their velocity, colliders are boxes for rays and triggers; no drawing, gravity,
// collisions, friction or springs.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 distance = transform.position - other.transform.position;
            Vector3 reach = (transform.localScale + other.transform.localScale) * 0.5f;
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
        }

        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = transform.position[axis] - transform.localScale[axis] / 2 - origin[axis];
                float high = low + transform.localScale[axis];
                if (direction[axis] == 0)
                {
                    if (low >= 0 || high <= 0)
                    {
                        return float.NaN;
                    }
                    continue;
                }

                near = Math.Max(near, Math.Min(low / direction[axis], high / direction[axis]));
                far = Math.Min(far, Math.Max(low / direction[axis], high / direction[axis]));
            }

            return near <= far ? near : float.NaN;
        }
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
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The mask -1 includes every layer, while Unity's default skips the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out RaycastHit hit, maxDistance, -1);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider collider in Component.all.OfType<Collider>())
            {
                float entry = collider.Entry(origin, direction);
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && entry >= 0 && entry <= nearest)
                {
                    nearest = entry;
                    hitInfo.collider = collider;
                }
            }

            return hitInfo.collider;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;

        /// <summary>
        /// Returns the first Camera of any tag, while Unity's returns the first enabled one tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Component.all.OfType<Camera>().FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Screen size is fixed at 800 by 600 and rays always point along +z, while Unity uses
            // the real screen and the camera's rotation.
            float unit = 2 * orthographicSize / 600;
            Vector3 offset = new Vector3((position.x - 400) * unit, (position.y - 300) * unit, 0);
            return new Ray(transform.position + offset, new Vector3(0, 0, 1));
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
        public float minDistance;
        public float maxDistance;
        public float spring;
    }
}
