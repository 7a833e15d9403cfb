// Stand-in for Unity's Camera and 2D physics (Rigidbody2D, colliders, triggers, raycasts): not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Engine.All<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera"); }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// Treats the camera as orthographic and unrotated; Unity uses the camera's actual
        /// projection and rotation.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3((position.x - p.x) / (2f * orthographicSize * aspect) + 0.5f,
                (position.y - p.y) / (2f * orthographicSize) + 0.5f, position.z - p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                p.y + (position.y - 0.5f) * 2f * orthographicSize, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / pixelHeight, position.z));
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public sealed class Rigidbody2D : Component
    {
        Vector2 _force;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }

        // Every body has Unity's default mass of 1.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force;
            else _force += force;
        }

        // A kinematic body keeps moving at its velocity; a dynamic one falls and takes its forces too.
        internal void Step(float dt)
        {
            if (!isKinematic) velocity += (Physics2D.gravity * gravityScale + _force) * dt;
            _force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    /// <summary>
    /// There is no isTrigger flag and no collision response: every collider acts as a trigger and
    /// none blocks a body. In Unity, only trigger colliders send OnTriggerEnter2D, and solid ones
    /// push bodies apart and send collision messages.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }

        internal Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector3 Center { get { return transform.position; } }

        // The body and the trigger receivers, found again only when the scene's components or parents change.
        int _cachedAt = -1;
        Rigidbody2D _body;
        List<MonoBehaviour> _receivers;

        internal (Rigidbody2D, List<MonoBehaviour>) Attached()
        {
            if (_cachedAt != Engine.Version)
            {
                _cachedAt = Engine.Version;
                _body = attachedRigidbody;
                _receivers = Physics2D.Receivers(this);
            }
            return (_body, _receivers);
        }

        internal abstract float? Raycast(Vector2 origin, Vector2 direction);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        /// <summary>
        /// The box stays axis-aligned whatever the rotation, and there is no offset; Unity's box
        /// turns and shifts with its transform and offset.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(Center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }

        internal override float? Raycast(Vector2 origin, Vector2 direction)
        {
            var b = bounds;
            float near = 0f, far = float.MaxValue;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                float min = axis == 0 ? b.min.x : b.min.y, max = axis == 0 ? b.max.x : b.max.y;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max) return null;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(Center, new Vector3(WorldRadius * 2f, WorldRadius * 2f, 0)); }
        }

        internal override float? Raycast(Vector2 origin, Vector2 direction)
        {
            Vector2 c = Center, d = direction.normalized, m = origin - c;
            float r = WorldRadius, b = m.x * d.x + m.y * d.y, q = m.x * m.x + m.y * m.y - r * r;
            if (q <= 0f) return 0f;
            float disc = b * b - q;
            if (b > 0f || disc < 0f) return null;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Fixed at Unity's default value; unlike Unity's, it cannot be set.
        /// </summary>
        internal static Vector2 gravity { get { return new Vector2(0f, -9.81f); } }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var collider in Engine.All<Collider2D>().Where(c => c.isActiveAndEnabled))
            {
                var distance = collider.Raycast(origin, direction.normalized);
                if (distance.HasValue && distance.Value < best)
                {
                    best = distance.Value;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        class Shape
        {
            public Collider2D Collider;
            public Vector2 Center;
            public float MinX, MaxX, MinY, MaxY;
            public float Radius;
            public Rigidbody2D Body;
            public List<MonoBehaviour> Receivers;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.MinX > b.MaxX || a.MaxX < b.MinX || a.MinY > b.MaxY || a.MaxY < b.MinY) return false;
            if (a.Radius > 0f && b.Radius > 0f) return Vector2.Distance(a.Center, b.Center) <= a.Radius + b.Radius;
            if (a.Radius > 0f || b.Radius > 0f)
            {
                var circle = a.Radius > 0f ? a : b;
                var box = circle == a ? b : a;
                var nearest = new Vector2(Mathf.Clamp(circle.Center.x, box.MinX, box.MaxX), Mathf.Clamp(circle.Center.y, box.MinY, box.MaxY));
                return Vector2.Distance(nearest, circle.Center) <= circle.Radius;
            }
            return true;
        }

        // The objects a collider's trigger messages go to: its own and that of the body it belongs to.
        internal static List<MonoBehaviour> Receivers(Collider2D collider)
        {
            var objects = new List<GameObject> { collider.gameObject };
            var body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject) objects.Add(body.gameObject);
            return objects.SelectMany(o => o._components.OfType<MonoBehaviour>())
                .Where(m => Engine.Handles(m, "OnTriggerEnter2D")).ToList();
        }

        // Moves the bodies one fixed step, then sends OnTriggerEnter2D to both sides of each pair that began to overlap.
        internal static void Step(float dt)
        {
            foreach (var body in Engine.All<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy)) body.Step(dt);

            var shapes = Engine.All<Collider2D>().Where(c => c.isActiveAndEnabled).Select(c =>
            {
                var bounds = c.bounds;
                var (body, receivers) = c.Attached();
                return new Shape
                {
                    Collider = c,
                    Center = bounds.center,
                    MinX = bounds.min.x, MaxX = bounds.max.x, MinY = bounds.min.y, MaxY = bounds.max.y,
                    Radius = c is CircleCollider2D circle ? circle.WorldRadius : 0f,
                    Body = body,
                    Receivers = receivers
                };
            }).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Shape, Shape)>();
            // A pair is reported even when neither collider has a Rigidbody2D, which Unity's
            // trigger messages require at least one side to have.
            foreach (var a in shapes.Where(s => s.Receivers.Count > 0))
            {
                foreach (var b in shapes)
                {
                    if (a == b || (!(a.Body is null) && ReferenceEquals(a.Body, b.Body)) || !Overlap(a, b)) continue;
                    var pair = a.Collider._seq < b.Collider._seq ? (a.Collider, b.Collider) : (b.Collider, a.Collider);
                    if (!touching.Add(pair)) continue;
                    if (!_touching.Contains(pair)) began.Add((a, b));
                }
            }
            // Pairs that stop overlapping are simply dropped; this stub never sends
            // OnTriggerExit2D or OnTriggerStay2D as Unity does.
            _touching = touching;
            foreach (var (a, b) in began)
            {
                foreach (var receiver in a.Receivers) Engine.Send(receiver, "OnTriggerEnter2D", b.Collider);
                foreach (var receiver in b.Receivers) Engine.Send(receiver, "OnTriggerEnter2D", a.Collider);
            }
        }
    }
}
