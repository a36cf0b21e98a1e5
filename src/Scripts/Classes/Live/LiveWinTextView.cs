/*
 * Victory text view loaded from Resources; Initialize puts the live's success comment into the
 * label.
 */
using UnityEngine;

namespace GameKit
{
    public class LiveWinTextView : PlainView
    {
        public static GameObject Prefab
        {
            // Resources.Load runs on every access of this property.
            get { return Resources.Load<GameObject>("Prefabs/Live/LiveWinTextView"); }
        }

        [SerializeField]
        private UILabel characterComment;

        public GameObject CharacterComment;

        public void Initialize(RaidLive raidLive)
        {
            UIUtil.TrySetText(characterComment, raidLive.Live.SuccessComment);
        }
    }
}
