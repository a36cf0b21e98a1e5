/*
 * Vertical selector of featured gacha buttons, where the chosen button is disabled and a highlight
 * widget moves to its height. Initialize assigns gachas to the serialized view models by index and
 * picks the initial gacha. It selects that gacha through the same handler a real click uses, so
 * the caller's callback also fires once at startup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaEyeCatchButtons : MonoBehaviour
{
    [SerializeField]
    private List<UIButton> gachaEyeCatchButtons;
    [SerializeField]
    private List<GachaViewModel> gachaViewModels;
    [SerializeField]
    private UIWidget selected;

    private Action<Gacha> onClickGachaEyeCatchButton;

    public void Initialize(List<Gacha> gachas, int? initialGachaId, Dictionary<string, Asset> assetDictionary, Action<Gacha> onClickGachaEyeCatchButton)
    {
        // Falls back to the first gacha when initialGachaId is null or not in the list, so gachas
        // must not be empty.
        int showGachaId = gachas[0].Id;
        if (initialGachaId != null && 0 <= gachas.FindIndex(item => item.Id == initialGachaId))
        {
            showGachaId = (int)initialGachaId;
        }

        // Pairs gachas[i] with gachaViewModels[i], so there must be at least as many view models
        // as gachas.
        for (int i = 0; i < gachas.Count; i++) {
            Gacha gacha = gachas [i];
            GachaViewModel viewModel = gachaViewModels [i];
            viewModel.Gacha = gacha;
            viewModel.AssetDictionary = assetDictionary;
        }

        this.onClickGachaEyeCatchButton = onClickGachaEyeCatchButton;
        SelectGachaEyeCatch(showGachaId);
    }

    private void SelectGachaEyeCatch(int gachaId) {
        foreach(UIButton uiButton in gachaEyeCatchButtons) {
            GachaViewModel viewModel = uiButton.GetComponent<GachaViewModel>();
            // Matches on the GachaViewModel attached to each button. If no button holds the id,
            // nothing is selected and no callback fires.
            if (viewModel.Gacha.Id == gachaId) {
                OnClickGachaEyeCatchButton(uiButton);
                break;
            }
        }
    }

    //ガチャ目玉ボタンがクリックされた時
    public void OnClickGachaEyeCatchButton(UIButton button)
    {
        foreach(UIButton uiButton in gachaEyeCatchButtons)
        {
            //選択されたもの以外はボタンを有効にする
            if (uiButton == button) { 
                uiButton.isEnabled = false;
            } else { 
                uiButton.isEnabled = true;
            }
        }

        GachaViewModel viewModel = button.GetComponent<GachaViewModel>();
        if (onClickGachaEyeCatchButton != null)
            onClickGachaEyeCatchButton(viewModel.Gacha);

        // 選択状態の位置調整
        GameKit.PositionUtil.LocalPositionAtY(selected.gameObject, viewModel.transform.localPosition.y);
    }
}
