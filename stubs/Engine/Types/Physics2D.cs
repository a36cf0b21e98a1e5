// Stand-in for UnityEngine.Physics2D (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Global 2D physics settings. Simulate moves every simulated Rigidbody2D by one step, then sends
    /// OnTriggerEnter2D for each pair of boxes that began to overlap; the frame loop calls it at each
    /// fixed step, after FixedUpdate.
    /// </summary>
    public static class Physics2D
    {
        // The pairs of colliders (by instance id) that overlapped at the last step.
        private static readonly HashSet<(int, int)> s_Touching = new HashSet<(int, int)>();

        /// <summary>The step that a continuous force is counted for (Unity's default fixed step).</summary>
        public const float FixedStep = 0.02f;

        private static Vector2 s_Gravity = new Vector2(0f, -9.81f);

        public static Vector2 gravity
        {
            get { return s_Gravity; }
            set { s_Gravity = value; }
        }

        public static bool Simulate(float step)
        {
            if (step <= 0f) return false;
            foreach (Rigidbody2D body in Rigidbody2D.LiveBodies()) body.Step(step, s_Gravity);
            SendTriggers();
            return true;
        }

        // A pair touches when both boxes are active and overlap, one of them a trigger and one moved by a body (Unity's
        // trigger rule); a pair that begins to touch sends OnTriggerEnter2D to each side with the other's collider.
        private static void SendTriggers()
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (Collider2D c in Collider2D.LiveColliders())
            {
                BoxCollider2D box = c as BoxCollider2D;
                if (box != null && box.enabled && box.gameObject.activeInHierarchy) boxes.Add(box);
            }
            HashSet<(int, int)> touching = new HashSet<(int, int)>();
            List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Rect a = WorldRect(boxes[i]);
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D p = boxes[i], q = boxes[j];
                    if (p.gameObject == q.gameObject || !(p.isTrigger || q.isTrigger)) continue;
                    if (p.attachedRigidbody == null && q.attachedRigidbody == null) continue;
                    if (!a.Overlaps(WorldRect(q))) continue;
                    var key = (p.GetInstanceID(), q.GetInstanceID());
                    touching.Add(key);
                    if (!s_Touching.Contains(key)) entered.Add((p, q));
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(touching);
            foreach (var (p, q) in entered)
            {
                if (p != null && q != null) p.gameObject.SendMessage("OnTriggerEnter2D", q, SendMessageOptions.DontRequireReceiver);
                if (p != null && q != null) q.gameObject.SendMessage("OnTriggerEnter2D", p, SendMessageOptions.DontRequireReceiver);
            }
        }

        // The box in world space: its size and offset scaled by the object's world scale, about its world position.
        private static Rect WorldRect(BoxCollider2D box)
        {
            Vector3 scale = box.transform.lossyScale;
            Vector3 center = box.transform.TransformPoint(new Vector3(box.offset.x, box.offset.y, 0f));
            Vector2 size = new Vector2(Mathf.Abs(box.size.x * scale.x), Mathf.Abs(box.size.y * scale.y));
            return new Rect(center.x - size.x / 2f, center.y - size.y / 2f, size.x, size.y);
        }
    }
}
