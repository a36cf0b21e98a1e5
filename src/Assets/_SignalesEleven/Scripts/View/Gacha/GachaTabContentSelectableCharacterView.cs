/*
 * Gacha tab for draws that need a chosen character. Initialize keeps the full character list for
 * the picker and indexes only the characters whose Id is in the gacha's SelectableCharacterIds. It
 * then shows either GachaExecuteMax or gachaExecuteMaxDisable, depending on whether the current
 * selection is in that index. Picking a character in the modal updates the selection and the view.
 * Executing and showing details both carry the selected character Id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class GachaTabContentSelectableCharacterView : GachaTabContentView
{
    [SerializeField]
    private GachaExecuteButton gachaExecuteMaxDisable; //未選択時
    [SerializeField]
    private CharacterViewModel characterViewModel; //キャラクター情報

    private List<Character> characters;
    private Dictionary<int, Character> characterDictionary;

    private int selectedCharacterId; //選択しているキャラクターID

    public void Initialize(Gacha gacha, List<Character> characters, int? initialCharacterId, Dictionary<string, Asset> assetDictionary)
    {
        // Runs the inherited three-argument Initialize first. The gacha, assetDictionary and
        // GachaExecuteMax members used below are inherited.
        Initialize(gacha, assetDictionary, 0);
        this.characters = characters;
        characterDictionary = new Dictionary<int, Character>();
        foreach(Character character in characters)
        {
            if (gacha.SelectableCharacterIds.Contains(character.Id))
                characterDictionary.Add(character.Id, character);
        }

        // Without an initial id, selectedCharacterId keeps its current value, which is 0 on a new
        // instance.
        if (initialCharacterId.HasValue)
            selectedCharacterId = initialCharacterId.Value;

        if (gachaExecuteMaxDisable != null)
        {
            gachaExecuteMaxDisable.Initialize(gacha, null, assetDictionary);
        }
        UpdateView();
    }

    //UI表示の更新
    private void UpdateView()
    {
        // Both buttons are hidden first, so the branch below leaves exactly one visible.
        UIUtil.TrySetActive(gachaExecuteMaxDisable, false);
        UIUtil.TrySetActive(GachaExecuteMax, false);

        Character character;
        // The picker offers the full characters list, so a pick outside SelectableCharacterIds
        // falls to the else branch and shows only the disabled button.
        if(characterDictionary.TryGetValue(selectedCharacterId, out character))
        {
            characterViewModel.BindEntityToView(assetDictionary, character);
            UIUtil.TrySetActive(GachaExecuteMax, true);
        }
        else
        {
            UIUtil.TrySetActive(gachaExecuteMaxDisable, true);
        }
    }

    public void OnClickSelectCharacterButton()
    {
        GachaSelectCharacterView view = this.ParentController().PresentModalView<GachaSelectCharacterView>(GachaSelectCharacterView.Prefab);
        view.Initialize(
            characters: characters,
            initialFocusCharacterId: selectedCharacterId,
            assetDictionary: assetDictionary,
            onSelect: (Character _character) =>
            {
                selectedCharacterId = _character.Id;
                UpdateView();
            }
        );
    }

    protected override void Execute(int executingCount)
    {
        GachaConfirmView view = this.ParentController().PresentModalView<GachaConfirmView>(GachaConfirmView.Prefab, true, true);
        // The selected Id is passed as is, even when it is not in characterDictionary.
        view.Initialize(gacha, executingCount, selectedCharacterId, 0);

    }

    protected override void ShowDetail() {
        GameKit.ControllerParameter backParam = new GameKit.ControllerParameter();
        backParam.Add(GachaListController.ParameterKey.GachaId, gacha.Id);
        // Id 0 is treated as no selection, so only a nonzero Id is added to the parameters used
        // when returning to the list.
        if(selectedCharacterId != 0) {
            backParam.Add(GachaListController.ParameterKey.CharacterId, selectedCharacterId);
        }

        GameKit.ControllerParameter param = new GameKit.ControllerParameter();
        // 戻るボタン押下でガチャ一覧に戻す
        param.BackKeyAction = () => AppApplication.SwitchController<GachaListController>(backParam, true);
        param.Add(GachaDetailController.ParameterKey.GachaId, gacha.Id);
        AppApplication.SwitchController<GachaDetailController>(param);
    }
}
