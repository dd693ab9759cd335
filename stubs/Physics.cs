// Stand-in for the Unity engine, not Unity itself: 2D physics with axis-aligned boxes (gravity,
// forces, blocking, triggers, raycasts) and the orthographic camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionDetectionMode2D { None, Discrete, Continuous }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public CollisionDetectionMode2D collisionDetectionMode;
        internal Vector2 force;

        /// <summary>A force on mass 1, applied over the next physics step.</summary>
        public void AddForce(Vector2 f) => force += f;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Rect box
        {
            get
            {
                Vector3 p = transform.position;
                return new Rect(p.x - size.x / 2, p.y - size.y / 2, size.x, size.y);
            }
        }
    }

    /// <summary>Holds its body at the connected anchor.</summary>
    public class HingeJoint2D : Component
    {
        /// <summary>
        /// Unlike Unity's HingeJoint2D, which only pins an anchor point and lets the body swing
        /// about it, Step here sets the body's position to connectedAnchor and zeroes its velocity
        /// on every step, so the body neither swings nor turns.
        /// </summary>
        public Vector2 connectedAnchor;
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only collider is filled in; Unity's RaycastHit2D also carries the point, normal,
        /// distance and fraction of the hit.
        /// </summary>
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders() =>
            Engine.objects.SelectMany(o => o.components).OfType<BoxCollider2D>().Where(c => !c.dead).ToList();

        /// <summary>The nearest box on the mask's layers along the segment, one that holds the origin included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Rect r = c.box;
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, r.x, r.xMax, ref near, ref far) && Slab(origin.y, d.y, r.y, r.yMax, ref near, ref far) && near < nearest)
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        internal static void Step(float dt)
        {
            List<BoxCollider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.objects.Select(o => o.rigidbody2D).Where(b => b != null).ToList())
            {
                Vector2 force = body.force;
                body.force = new Vector2();
                HingeJoint2D hinge = body.GetComponent<HingeJoint2D>();
                if (body.isKinematic) continue;
                if (hinge != null)
                {
                    body.transform.position = new Vector3(hinge.connectedAnchor.x, hinge.connectedAnchor.y, body.transform.position.z);
                    body.velocity = new Vector2();
                    continue;
                }
                body.velocity += (force + new Vector2(0, gravity)) * dt;
                var own = body.GetComponent<BoxCollider2D>();
                PushOut(body, own, colliders);
                Move(body, own, true, body.velocity.x * dt, colliders);
                Move(body, own, false, body.velocity.y * dt, colliders);
            }
            // Only trigger messages are sent: solid boxes block in Move and PushOut, but no
            // OnCollisionEnter2D, Stay or Exit reaches any script, unlike Unity.
            Triggers(colliders);
        }

        /// <summary>A body put inside a solid box is pushed out the shorter way.</summary>
        static void PushOut(Rigidbody2D body, BoxCollider2D own, List<BoxCollider2D> colliders)
        {
            if (own == null || own.isTrigger) return;
            foreach (BoxCollider2D other in colliders)
            {
                Rect a = own.box, b = other.box;
                if (other.isTrigger || other.gameObject == own.gameObject || !a.Overlaps(b)) continue;
                float dx = Math.Min(a.xMax - b.x, b.xMax - a.x), dy = Math.Min(a.yMax - b.y, b.yMax - a.y);
                Vector3 p = body.transform.position;
                if (dy <= dx) p.y += a.y + a.yMax > b.y + b.yMax ? dy : -dy;
                else p.x += a.x + a.xMax > b.x + b.xMax ? dx : -dx;
                body.transform.position = p;
            }
        }

        /// <summary>Moves along one axis, stopping against solid boxes that it did not already overlap.</summary>
        static void Move(Rigidbody2D body, BoxCollider2D own, bool xAxis, float d, List<BoxCollider2D> colliders)
        {
            if (d == 0) return;
            float allowed = d;
            if (own != null && !own.isTrigger)
            {
                Rect a = own.box;
                foreach (BoxCollider2D other in colliders)
                {
                    if (other.isTrigger || other.gameObject == own.gameObject) continue;
                    Rect b = other.box;
                    if (a.Overlaps(b)) continue;
                    float aMin = xAxis ? a.x : a.y, aMax = xAxis ? a.xMax : a.yMax, bMin = xAxis ? b.x : b.y, bMax = xAxis ? b.xMax : b.yMax;
                    bool across = xAxis ? a.y < b.yMax - 1e-4f && b.y < a.yMax - 1e-4f : a.x < b.xMax - 1e-4f && b.x < a.xMax - 1e-4f;
                    if (!across) continue;
                    if (d > 0 && aMax <= bMin + 1e-4f) allowed = Math.Min(allowed, Math.Max(0, bMin - aMax));
                    if (d < 0 && aMin >= bMax - 1e-4f) allowed = Math.Max(allowed, Math.Min(0, bMax - aMin));
                }
            }
            Vector3 p = body.transform.position;
            if (xAxis) p.x += allowed; else p.y += allowed;
            body.transform.position = p;
            if (allowed == d) return;
            if (xAxis) body.velocity.x = 0;
            else
            {
                // Resting on a box: friction of 0.4 slows the sliding.
                if (d < 0) body.velocity.x = Mathf.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) - 0.4f * -gravity * 0.02f);
                body.velocity.y = 0;
            }
        }

        /// <summary>Enter, stay and exit to both objects, where one box is a trigger and one object has a body.</summary>
        static void Triggers(List<BoxCollider2D> colliders)
        {
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var boxes = colliders.ToDictionary(c => c, c => c.box);
            foreach (BoxCollider2D a in colliders.Where(c => c.rigidbody2D != null))
                foreach (BoxCollider2D b in colliders)
                {
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (b.rigidbody2D != null && b.id < a.id) continue;
                    if (boxes[a].Overlaps(boxes[b])) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p))) Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            if (pair.a.dead || pair.b.dead) return;
            foreach (Component c in pair.a.gameObject.components.ToList()) Engine.Call(c, message, pair.b);
            foreach (Component c in pair.b.gameObject.components.ToList()) Engine.Call(c, message, pair.a);
        }
    }

    /// <summary>Orthographic, half-height 5 units, over a 1024 x 768 screen.</summary>
    public class Camera : Component
    {
        /// <summary>
        /// Takes the first object in Engine.objects that has a Camera, whatever its tag; Unity's
        /// Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float halfHeight = 5, halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * halfWidth, p.y + (position.y / Screen.height * 2 - 1) * halfHeight, p.z + position.z);
        }
    }
}
