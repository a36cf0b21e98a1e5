/*
 * Button that lists past gacha draws and opens the details of one. Initialize hides the button
 * when the history is empty. A click builds a choice map keyed 0, 1, 2 and so on in list order,
 * and opens a select-one modal. The chosen key is sent to the server as a history index, and the
 * response opens a detail modal on a second modal layer showing the draw's cards.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class GachaHistoryButton : MonoBehaviour {
    private List<GachaHistory> gachaHistories;

    public void Initialize(List<GachaHistory> gachaHistories) {
        this.gachaHistories = gachaHistories;
        UIUtil.TrySetActive(this, this.gachaHistories.Count > 0);
    }

    public void OnClick() {
        // Guards the click even though Initialize already hides the button for an empty list.
        if (gachaHistories.Count < 1) {
            return;
        }

        Dictionary<int, string> dict = new Dictionary<int, string>();
        foreach(GachaHistory history in gachaHistories) {
            // Each label fills the format with the draw's zero-filled month and day, its hour,
            // minute and second, and the gacha name. The detail title below uses the same shape.
            dict.Add(dict.Count, string.Format(AppLocalization.Dictionary.GachaHistoryDetailTitleFormat,
                TextUtil.DateTimeFormatMMddZeroFill(history.ExecutedAt),
                TextUtil.DateTimeFormatHHmmssZeroFill(history.ExecutedAt),
                history.Gacha.Name
            ));
        }

        // The key of the chosen entry is its position in gachaHistories, and that position becomes
        // the index in the detail request.
        GachaHistorySelectOneView view = this.ParentController().PresentModalView<GachaHistorySelectOneView>(GachaHistorySelectOneView.Prefab, true, true);
        view.Initialize(
            title: AppLocalization.Dictionary.GachaHistoryTitle, 
            choicesMap: dict,
            onSelect: (_selected) => OnClickGachaHistoryDetailButton(_selected)
        );
    }

    private void OnClickGachaHistoryDetailButton(int resultHistoryIndex) {
        GachaHistoryDetailRequest request = new GachaHistoryDetailRequest(resultHistoryIndex);
        this.ParentController().CommunicateServer(request, _response => {
            GachaHistoryDetailResponse response = _response as GachaHistoryDetailResponse;
            GachaHistoryDetailView view = this.ParentController().PresentModalView<GachaHistoryDetailView>(GachaHistoryDetailView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, true, true);
            var title = string.Format(AppLocalization.Dictionary.GachaHistoryDetailTitleFormat,
                TextUtil.DateTimeFormatMMddZeroFill(response.GachaHistory.ExecutedAt),
                TextUtil.DateTimeFormatHHmmssZeroFill(response.GachaHistory.ExecutedAt),
                response.GachaHistory.Gacha.Name
            );
            view.Initialize(title, response.GachaHistory.Cards, response.AssetDictionary);
        });
    }
}
