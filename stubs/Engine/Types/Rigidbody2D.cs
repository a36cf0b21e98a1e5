// Stand-in for UnityEngine.Rigidbody2D (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A 2D body moved by Physics2D.Simulate: gravity and forces change its velocity, the velocity
    /// moves its transform. Physics2D sends trigger contacts; bodies do not collide.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        private static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        private static readonly object s_Lock = new object();

        private Vector2 m_Velocity = Vector2.zero;
        private float m_AngularVelocity;
        private float m_GravityScale = 1f;
        private float m_Mass = 1f;
        private float m_Drag;
        private float m_AngularDrag = 0.05f;
        private bool m_IsKinematic;
        private bool m_Simulated = true;

        public Rigidbody2D()
        {
            lock (s_Lock) s_Bodies.Add(this);
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        /// <summary>Degrees per second.</summary>
        public float angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Mathf.Max(value, 0.0001f); }
        }

        public float drag
        {
            get { return m_Drag; }
            set { m_Drag = Mathf.Max(value, 0f); }
        }

        public float angularDrag
        {
            get { return m_AngularDrag; }
            set { m_AngularDrag = Mathf.Max(value, 0f); }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public bool simulated
        {
            get { return m_Simulated; }
            set { m_Simulated = value; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { MovePosition(value); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
        }

        /// <summary>
        /// Unity carries out MovePosition at the next physics step; this stub moves the transform
        /// at once and keeps its z, so the position setter also takes effect at once.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(position.x, position.y, p.z);
        }

        /// <summary>
        /// Adds a force to the velocity: an impulse changes it by force / mass at once; a continuous
        /// force also counts it as applied for one fixed step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (m_IsKinematic) return;
            Vector2 change = force / m_Mass;
            if (mode == ForceMode2D.Force) change *= Physics2D.FixedStep;
            m_Velocity += change;
        }

        public void AddTorque(float torque)
        {
            AddTorque(torque, ForceMode2D.Force);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            if (m_IsKinematic) return;
            // Unity divides torque by the body's rotational inertia; this stub divides by mass and
            // turns radians into degrees, so a torque of 1 in Force mode on a body of mass 2 adds
            // 1 / 2 × 57.3 × 0.02 ≈ 0.57 degrees per second.
            float change = torque / m_Mass * Mathf.Rad2Deg;
            if (mode == ForceMode2D.Force) change *= Physics2D.FixedStep;
            m_AngularVelocity += change;
        }

        internal static List<Rigidbody2D> LiveBodies()
        {
            List<Rigidbody2D> result = new List<Rigidbody2D>();
            lock (s_Lock)
            {
                s_Bodies.RemoveAll(b => ReferenceEquals(b, null) || b == null);
                result.AddRange(s_Bodies);
            }
            return result;
        }

        internal void Step(float step, Vector2 gravity)
        {
            if (!m_Simulated || gameObject == null || !gameObject.activeInHierarchy) return;
            if (!m_IsKinematic)
            {
                m_Velocity += gravity * m_GravityScale * step;
                m_Velocity *= 1f / (1f + m_Drag * step);
                m_AngularVelocity *= 1f / (1f + m_AngularDrag * step);
            }
            if (m_Velocity != Vector2.zero)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + m_Velocity.x * step, p.y + m_Velocity.y * step, p.z);
            }
            if (m_AngularVelocity != 0f)
            {
                transform.rotation = Quaternion.AngleAxis(m_AngularVelocity * step, Vector3.forward) * transform.rotation;
            }
        }
    }
}
