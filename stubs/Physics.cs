// Stand-in for the Unity engine's 2D physics, kept plain: Rigidbody2D (position, MovePosition, isKinematic), boxes
// without rotation, and after each fixed step the enter messages of two active colliders that begin to overlap
// (OnTriggerEnter2D where either is a trigger, else OnCollisionEnter2D), each told of the other. A body that is not
// kinematic and has a TargetJoint2D moves toward its target.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class TargetJoint2D : Component
    {
        public Vector2 target;
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step()
        {
            var active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (var o in active)
            {
                var body = o.GetComponent<Rigidbody2D>();
                var joint = o.GetComponent<TargetJoint2D>();
                // A stiff spring: half the remaining way each step.
                if (body != null && joint != null && !body.isKinematic)
                    body.position = body.position + (joint.target - body.position) * 0.5f;
            }
            var boxes = active.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var begun = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    if (pair.Item1.gameObject == pair.Item2.gameObject || !Overlap(pair.Item1, pair.Item2)) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) begun.Add(pair);
                }
            touching = now;
            foreach (var (a, b) in begun)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return System.Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && System.Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
        }

        static void Tell(Collider2D self, Collider2D other)
        {
            if (!self.gameObject.activeInHierarchy) return;
            if (self.isTrigger || other.isTrigger)
                self.gameObject.Message("OnTriggerEnter2D", other);
            else
                self.gameObject.Message("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }
    }
}
