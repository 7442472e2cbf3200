// Stand-in for the Unity engine's 2D physics (axis-aligned boxes, rotation ignored), animator and
// sound device ("[sound] <clip>" on standard output).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force += f;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        internal Vector2 Half => Vector3.Scale(size, transform.lossyScale) * 0.5f;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // How far two boxes overlap on each axis; both positive when they do.
        static Vector2 Depth(Vector2 a, Vector2 halfA, Vector2 b, Vector2 halfB) =>
            new Vector2(Math.Abs(halfA.x) + Math.Abs(halfB.x) - Math.Abs(a.x - b.x), Math.Abs(halfA.y) + Math.Abs(halfB.y) - Math.Abs(a.y - b.y));
        static bool Overlap(Vector2 d) => d.x > 0 && d.y > 0;
        static bool Overlap(Collider2D a, Collider2D b) => Overlap(Depth(a.transform.position, a.Half, b.transform.position, b.Half));

        /// <summary>
        /// The angle is ignored here, while Unity turns the box by it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Host.Live<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
                && Overlap(Depth(point, size * 0.5f, c.transform.position, c.Half)));

        internal static void Step(float step)
        {
            var colliders = Host.Live<Collider2D>().ToList();
            foreach (var body in Host.Live<Rigidbody2D>().ToList())
            {
                body.velocity += body.force * (step / body.mass);
                body.force = new Vector2();
                body.velocity.y -= 9.81f * body.gravityScale * step;
                body.transform.position += (Vector3)(body.velocity * step);
                var own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger) continue;
                foreach (var solid in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                {
                    Vector2 p = body.transform.position, q = solid.transform.position, d = Depth(p, own.Half, q, solid.Half);
                    if (!Overlap(d)) continue;
                    if (d.x < d.y)
                    {
                        body.transform.position += new Vector3(Math.Sign(p.x - q.x) * d.x, 0);
                        body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, Math.Sign(p.y - q.y) * d.y);
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && Overlap(a, b))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Except(touching).ToList()) Tell(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Except(now).ToList()) Tell(a, b, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            Host.Send(a.gameObject, message, b);
            Host.Send(b.gameObject, message, a);
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Once Play is called, isPlaying stays true until Stop. In Unity it turns false when a
        /// clip that does not loop has finished.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play()
        {
            PlayOneShot(clip);
            isPlaying = true;
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip?.name);
    }
}
