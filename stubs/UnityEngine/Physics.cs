// Stand-in for the Unity engine (UnityEngine physics): colliders with world bounds (boxes aligned
// with the world axes, taken from the transform), Rigidbody moves, ray and box queries against
// those bounds, named layers, and the trigger messages: each fixed step sends OnTriggerEnter and
// OnTriggerExit to both sides of each pair that starts or stops overlapping (one side a trigger,
// one side with a Rigidbody in its parents). There are no forces and no 2D colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public bool enabled = true;
        public bool isTrigger;

        static Collider() => Engine.FixedStepHooks.Add(Step);
        public Collider() => all.Add(this);

        /// <summary>The world bounds; a bare collider is a point at its transform.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Physics.Hits(bounds, ray, maxDistance, out float distance)) return false;
            hitInfo = new RaycastHit { collider = this, distance = distance };
            return true;
        }

        internal static IEnumerable<Collider> Live()
        {
            all.RemoveAll(c => c.destroyed);
            return all.Where(c => c.enabled && c.gameObjectRef.activeInHierarchy).ToArray();
        }

        static void Step()
        {
            var live = Live();
            var boxes = live.ToDictionary(c => c, c => c.bounds);
            var bodies = live.ToDictionary(c => c, c => c.GetComponentInParent<Rigidbody>(true));
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in live.Where(c => c.isTrigger))
                foreach (var b in live)
                {
                    if (ReferenceEquals(a, b) || (b.isTrigger && b.instanceId < a.instanceId)) continue;
                    var ra = bodies[a]; var rb = bodies[b];
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (boxes[a].Intersects(boxes[b])) now.Add(a.instanceId < b.instanceId ? (a, b) : (b, a));
                }
            // A pair whose collider is gone or switched off is dropped without a message, as in Unity.
            touching.RemoveWhere(p => !boxes.ContainsKey(p.Item1) || !boxes.ContainsKey(p.Item2));
            foreach (var p in touching.Where(p => !now.Contains(p)).ToArray()) { touching.Remove(p); Send(p, "OnTriggerExit"); }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToArray()) { touching.Add(p); Send(p, "OnTriggerEnter"); }
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            if (self.destroyed || other.destroyed) return;
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            var body = self.GetComponentInParent<Rigidbody>(true);
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1) * 2f - Vector3.one)));
                return b;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public struct Ray
    {
        Vector3 directionValue;
        public Vector3 origin { get; set; }
        public Vector3 direction { get => directionValue; set => directionValue = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; directionValue = direction.normalized; }
    }

    public struct RaycastHit
    {
        internal float distance;
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct LayerMask
    {
        /// <summary>Layer names by number, as in the project settings; the host names the game's own (EngineHost.SetLayerName).</summary>
        internal static readonly string[] names = new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.Concat(new string[26]).ToArray();
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames)
            => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var c in Collider.Live())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(ray, out var hit, maxDistance)
                    && (hitInfo.collider == null || hit.distance < hitInfo.distance))
                    hitInfo = hit;
            return hitInfo.collider != null;
        }

        /// <summary>The colliders whose bounds meet the bounds of the turned box.</summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            var box = new Bounds(center, Vector3.zero);
            for (int i = 0; i < 8; i++)
                box.Encapsulate(center + orientation * Vector3.Scale(halfExtents, new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1) * 2f - Vector3.one));
            return Collider.Live().Where(c => c.bounds.Intersects(box)).ToArray();
        }

        /// <summary>Where a ray enters the box, within maxDistance; a ray that starts inside hits nothing, as in Unity.</summary>
        internal static bool Hits(Bounds box, Ray ray, float maxDistance, out float distance)
        {
            distance = 0f;
            if (box.Contains(ray.origin)) return false;
            float near = 0f, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], min = box.min[i], max = box.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < min || o > max) return false; continue; }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public class Collider2D : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>There are no 2D colliders here: the ray hits nothing.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => default;
    }
}
