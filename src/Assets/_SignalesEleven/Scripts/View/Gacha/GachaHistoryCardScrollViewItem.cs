using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class GachaHistoryCardScrollViewItem : ScrollViewItem {
    [SerializeField]
    private CardViewModel cardViewModel;

    public void Initialize(Card card, Dictionary<string, Asset> assetMap) {
        // The asset dictionary is set before the card, the same order CardSelectConfirmView uses.
        cardViewModel.AssetDictionary = assetMap;
        cardViewModel.Card = card;
    }
}
