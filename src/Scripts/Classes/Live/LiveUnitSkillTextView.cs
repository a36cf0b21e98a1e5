/*
 * Unit skill text view loaded from Resources; Initialize binds the skill through the view model,
 * and the public Name, Effect and TapEventListener fields are reachable from outside.
 */
using UnityEngine;

namespace GameKit
{
    public class LiveUnitSkillTextView : PlainView
    {
        public static GameObject Prefab
        {
            // Resources.Load runs on every access of this property.
            get { return Resources.Load<GameObject>("Prefabs/Live/LiveUnitSkillTextView"); }
        }

        [SerializeField]
        private UnitSkillViewModel unitSkillViewModel;

        [SerializeField]
        public UIEventListener TapEventListener;

        public GameObject Name;

        public GameObject Effect;

        public void Initialize(UnitSkill unitSkill)
        {
            unitSkillViewModel.BindEntityToView(unitSkill);
        }
    }
}
