/*
 * List row for a live. Initialize binds the live and its history to the view model, shows the
 * discovering user's name and the live type. OnClickButton passes this row to OnClickDetailButton.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
    public class LiveScrollViewItem : ScrollViewItem
    {
        public System.Action<LiveScrollViewItem> OnClickDetailButton
        {
            get;
            set;
        }

        public void Initialize(RaidLive raidLive, RaidLiveHistory raidLiveHistory, User dicoverUser, Dictionary<string, Asset> assetMap)
        {
            // The view model gets each entity through its own SetEntity call, then the asset map.
            liveViewModel.SetEntity(raidLive);
            liveViewModel.SetEntity(raidLiveHistory);
            liveViewModel.AssetDictionary = assetMap;
            UIUtil.TrySetText(producer, dicoverUser.Name);
            liveType.ChangeType(raidLive.Live.LiveTypeValue);
        }
        
        public void OnClickButton() {
            // The row passes itself, so one shared handler can tell which row was tapped; nothing
            // happens when no handler is set.
            if (OnClickDetailButton != null) OnClickDetailButton(this);
        }

        [SerializeField]
        private RaidLiveViewModel liveViewModel;
        
        [SerializeField]
        private UILabel producer;

        [SerializeField]
        private LiveTypeSprite liveType;
    }
}
