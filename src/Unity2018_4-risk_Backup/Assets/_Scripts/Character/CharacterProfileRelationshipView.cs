/*
 * Shows the other members of a character's unit or character group as a horizontal row of
 * character buttons. Either Initialize overload stores the shared state, binds the unit or group
 * header, then calls SetUpScrollView. SetUpScrollView builds one button per member, except the
 * profiled character, through CreateScrollViewItem. When the row is narrower than the panel it is
 * shifted to the centre and loses its drag listeners. The unit detail button is shown only for
 * units and opens the unit detail screen for the character's UnitId.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// キャラクタープロフィールの関連メンバー表示View
/// </summary>
public class CharacterProfileRelationshipView : MonoBehaviour
{
    [SerializeField]
    private UnitViewModel unitViewModel;
    [SerializeField]
    private CharacterGroupViewModel characterGroupViewModel;
    [SerializeField]
    private UIButton unitDetailButton;
    [SerializeField]
    private ListScrollView scrollView;
    [SerializeField]
    private CharacterButtonSimple characterButtonPrefab;
    [SerializeField]
    private UIWidget scrollViewRoot;

    /// <summary>
    /// character, characterMap, assets and onClickCharacter must be set before SetUpScrollView
    /// runs, because both SetUpScrollView and CreateScrollViewItem read them.
    /// </summary>
    private Character character;
    private System.Collections.Generic.Dictionary<int, CharacterForList> characterMap;
    private System.Collections.Generic.Dictionary<string, Asset> assets;
    private System.Action<CharacterForList> onClickCharacter;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Character/CharacterProfileRelationshipView"); }
    }

    /// <summary>
    /// ユニット表示用初期化
    /// </summary>
    public void Initialize(
        Character character, System.Collections.Generic.Dictionary<int,
        CharacterForList> characterMap, Unit unit,
        System.Collections.Generic.List<int> unitCharacterIds,
        System.Collections.Generic.Dictionary<string, Asset> assets,
        System.Action<CharacterForList> onClickCharacter)
    {
        this.character = character;
        this.characterMap = characterMap;
        this.assets = assets;
        this.onClickCharacter = onClickCharacter;

        unitViewModel.BindEntityToView(assets, unit);
        GameKit.UIUtil.TrySetActive(unitDetailButton, true);
        SetUpScrollView(unitCharacterIds);
    }

    /// <summary>
    /// キャラクターグループ表示用初期化
    /// </summary>
    public void Initialize(
        Character character, System.Collections.Generic.Dictionary<int,
        CharacterForList> characterMap, CharacterGroup characterGroup,
        System.Collections.Generic.Dictionary<string, Asset> assets,
        System.Action<CharacterForList> onClickCharacter)
    {
        this.character = character;
        this.characterMap = characterMap;
        this.assets = assets;
        this.onClickCharacter = onClickCharacter;

        characterGroupViewModel.BindEntityToView(assets, characterGroup);
        GameKit.UIUtil.TrySetActive(unitDetailButton, false);
        SetUpScrollView(characterGroup.CharacterIds);
    }

    private void SetUpScrollView(System.Collections.Generic.List<int> characterIds)
    {
        System.Collections.Generic.List<UIWidget> itemList = new System.Collections.Generic.List<UIWidget>();
        int totalWidth = 0;
        foreach (int id in characterIds)
        {
            // 自身を除外する
            if (id != character.Id)
            {
                UIWidget item = CreateScrollViewItem(id);
                itemList.Add(item);
                // Widths are summed so the code below can decide whether the whole row fits in the
                // panel.
                totalWidth += item.width;
            }
        }
        scrollView.Initialize(itemList, null);

        float scrollViewWidth = scrollView.GetComponent<UIPanel>().width;
        // Example: a panel 600 wide with items totalling 400 gives ojama = 300 − 200 = 100, so the
        // root moves 100 right and the row sits centred. totalWidth / 2 is integer division, so an
        // odd total drops the half.
        if(scrollViewWidth >= totalWidth)
        {
            float ojama = scrollViewWidth / 2 - totalWidth / 2;
            GameKit.PositionUtil.AddLocalPositionX(scrollViewRoot.gameObject, ojama);
            // With every item visible there is nothing to scroll, so each item's drag listener is
            // destroyed.
            foreach (UIWidget item in itemList)
            {
                SimpleScrollDragListener listener = item.GetComponent<SimpleScrollDragListener>();
                if (listener != null)
                {
                    Object.Destroy(listener);
                }
            }
        }
    }

    private UIWidget CreateScrollViewItem(int characterId)
    {
        GameObject go = GameKit.GameObjectUtil.CreateGameObject(characterButtonPrefab.gameObject, scrollView.gameObject);

        CharacterButtonSimple characterButtonSimple = go.GetComponent<CharacterButtonSimple>();
        // characterMap must hold every listed id except the character's own; a missing id throws
        // KeyNotFoundException.
        characterButtonSimple.Initialize(characterMap[characterId], assets, onClickCharacter);

        return go.GetComponent<UIWidget>();
    }

    /// <summary>
    /// ユニット詳細押下処理
    /// </summary>
    public void OnClickUnitDetail()
    {
        // The parameter is built by the parent controller with a return action added, then given
        // the character's UnitId.
        ControllerParameter param = this.ParentController().CreateControllerParameterAddedReturnAction();
        param.Add(UnitOfficialDetailController.ParameterKey.UnitId, character.UnitId);
        AppApplication.SwitchController<UnitOfficialDetailController>(param);
    }
}
