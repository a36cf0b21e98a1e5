/*
 * Shows a live's one-line name, tinted by its idol type.
 */
using UnityEngine;

namespace GameKit
{
    public class LiveName : MonoBehaviour
    {
        [SerializeField]
        private UILabel name;

        public void UpdateName(RaidLive raidLive)
        {
            // Idol types without a case keep the label's current color, since the switch has no
            // default.
            switch (raidLive.Live.IdolType)
            {
                case IdolType.Dance:
                    name.color = new Color(0.93333334f, 0.35686275f, 0.35686275f);
                    break;
                    
                case IdolType.Vocal:
                    name.color = new Color(0.000000f, 0.69411767f, 0.9254902f);
                    break;
                    
                case IdolType.Perf:
                    name.color = new Color(0.9490196f, 0.69411767f, 0.09803922f);
                    break;
            }
            name.text = raidLive.Live.NameOneLine;
        }
    }
}
