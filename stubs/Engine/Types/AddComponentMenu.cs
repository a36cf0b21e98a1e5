// Stand-in for UnityEngine.AddComponentMenu (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>The editor menu path of a component; no effect in a player.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        private readonly string m_AddComponentMenu;
        private readonly int m_Ordering;

        public AddComponentMenu(string menuName)
        {
            m_AddComponentMenu = menuName;
        }

        public AddComponentMenu(string menuName, int order)
        {
            m_AddComponentMenu = menuName;
            m_Ordering = order;
        }

        public string componentMenu { get { return m_AddComponentMenu; } }

        public int componentOrder { get { return m_Ordering; } }
    }
}
