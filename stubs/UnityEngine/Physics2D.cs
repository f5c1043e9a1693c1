// Stand-in for the Unity engine, not Unity's code: 2D bodies that fall and move by their velocity, and
// axis-aligned boxes that send trigger and collision messages and keep bodies out of fixed solid boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // An impulse changes the velocity by force / mass, the mass being 1.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // The Rigidbody2D on this object or the nearest parent that has one.
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector3 center
        {
            get { return transform.position + transform.rotation * offset; }
        }
    }

    // Its size is in world units and it does not turn with its object.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static bool[,] ignored = new bool[32, 32];
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = true;
        }

        // Touching boxes count as overlapping, so a body resting on a floor stays in contact with it.
        internal static void Step()
        {
            foreach (Rigidbody2D body in GameObject.LiveComponents().OfType<Rigidbody2D>())
            {
                body.velocity = body.velocity + gravity * Time.deltaTime;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            }
            BoxCollider2D[] boxes = GameObject.LiveComponents().OfType<BoxCollider2D>().ToArray();
            Rigidbody2D[] bodies = boxes.Select(box => box.attachedRigidbody).ToArray();
            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Rigidbody2D bodyA = bodies[i], bodyB = bodies[j];
                    if (bodyA == bodyB || ignored[a.gameObject.layer, b.gameObject.layer])
                    {
                        continue;
                    }
                    Vector3 gap = b.center - a.center;
                    float overlapX = (a.size.x + b.size.x) / 2f - Mathf.Abs(gap.x);
                    float overlapY = (a.size.y + b.size.y) / 2f - Mathf.Abs(gap.y);
                    if (overlapX < 0f || overlapY < 0f)
                    {
                        continue;
                    }
                    bool isNew = !contacts.Contains((a, b));
                    touching.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (isNew)
                        {
                            a.SendMessage("OnTriggerEnter2D", b);
                            b.SendMessage("OnTriggerEnter2D", a);
                        }
                        continue;
                    }
                    if (bodyA == null || bodyB == null)
                    {
                        Rigidbody2D body = bodyA ?? bodyB;
                        float away = bodyA == null ? 1f : -1f;
                        if (overlapX < overlapY)
                        {
                            body.transform.position = body.transform.position + new Vector3(gap.x < 0f ? -away * overlapX : away * overlapX, 0f, 0f);
                            body.velocity.x = 0f;
                        }
                        else
                        {
                            body.transform.position = body.transform.position + new Vector3(0f, gap.y < 0f ? -away * overlapY : away * overlapY, 0f);
                            body.velocity.y = 0f;
                        }
                    }
                    string message = isNew ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    a.SendMessage(message, new Collision2D(b.gameObject));
                    b.SendMessage(message, new Collision2D(a.gameObject));
                }
            }
            contacts = touching;
        }
    }
}
