// Stand-in for UnityEngine.Physics2D (Unity engine).
namespace UnityEngine
{
    /// <summary>
    /// Global 2D physics settings. Simulate moves every simulated Rigidbody2D by one step; it is not
    /// called on its own (whoever runs the frames may call it).
    /// </summary>
    public static class Physics2D
    {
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
            return true;
        }
    }
}
