// Stand-in for Unity's physics: Raycast against box colliders (axis-aligned, size 1 times
// localScale) and quad mesh colliders (a 1x1 square in the XY plane, giving textureCoord), and
// 2D trigger enter/exit between box colliders. No simulation beyond that.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool Hit(Vector3 origin, Vector3 direction, out float distance, out Vector2 uv)
        {
            distance = 0f;
            uv = new Vector2(0, 0);
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance, out Vector2 uv)
        {
            uv = new Vector2(0, 0);
            distance = 0f;
            Vector3 centre = transform.position, half = transform.localScale * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { centre.x - half.x, centre.y - half.y, centre.z - half.z };
            float[] hi = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
            }
            if (near > far || far < 0f)
                return false;
            // A ray starting inside a box hits at distance 0 here, unlike Unity, which reports no
            // hit for a collider that contains the ray's origin.
            distance = Mathf.Max(near, 0f);
            return true;
        }
    }

    /// <summary>
    /// Unity's Quad mesh: a 1x1 square in the XY plane, scaled by localScale.
    /// </summary>
    public class MeshCollider : Collider
    {
        internal override bool Hit(Vector3 origin, Vector3 direction, out float distance, out Vector2 uv)
        {
            uv = new Vector2(0, 0);
            distance = 0f;
            Vector3 centre = transform.position, size = transform.localScale;
            if (direction.z == 0f)
                return false;
            // Both faces of the quad are hit here, unlike Unity, whose mesh colliders ignore rays
            // meeting a triangle from its back.
            distance = (centre.z - origin.z) / direction.z;
            Vector3 p = origin + direction * distance;
            uv = new Vector2((p.x - centre.x) / size.x + 0.5f, (p.y - centre.y) / size.y + 0.5f);
            return distance >= 0f && uv.x >= 0f && uv.x <= 1f && uv.y >= 0f && uv.y <= 1f;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public Vector3 point { get; internal set; }
        public Vector2 textureCoord { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The direction is not normalised, so distance and maxDistance count lengths of direction,
        /// unlike Unity, where they are world units.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
            {
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled && c.Hit(origin, direction, out float distance, out Vector2 uv) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + direction * distance, textureCoord = uv };
                        found = true;
                    }
                }
            }
            return found;
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    internal static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = a.transform.localScale, sb = b.transform.localScale;
            return Mathf.Abs(pa.x - pb.x) * 2f < sa.x + sb.x && Mathf.Abs(pa.y - pb.y) * 2f < sa.y + sb.y;
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            foreach (MonoBehaviour m in Engine.Behaviours(to.gameObject))
                if (!m.destroyed && m.enabled)
                    Engine.Call(m, message, other);
        }

        // One physics step: trigger enter for pairs that start overlapping, exit for those that stop.
        internal static void Step()
        {
            List<Collider2D> live = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && Overlap(live[i], live[j]))
                        now.Add((live[i], live[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                Send(pair.Item1, pair.Item2, "OnTriggerEnter2D");
                Send(pair.Item2, pair.Item1, "OnTriggerEnter2D");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                Send(pair.Item1, pair.Item2, "OnTriggerExit2D");
                Send(pair.Item2, pair.Item1, "OnTriggerExit2D");
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
