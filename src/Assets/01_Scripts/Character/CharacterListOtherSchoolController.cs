/*
 * Shows the other-school characters in three tabs. The MenuType int values double as navigation
 * menu indices and as indices into the response's background asset codes. onWillAppear picks the
 * starting tab from a passed-back character, fetches the characters, and wires the navigation menu
 * to OnClickMenu. onAppear hides the second-school button unless that group has members, moves the
 * Other button into its place in that case, and selects the current tab. Each tab change rebuilds
 * the scroll view through ChangeMenuType and SetUpScrollView. That rebuild splits the group's
 * characters into pages holding as many characters as one item has buttons, and centers the page
 * containing the passed-back character.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// 他校生画面(Global Character List Screen showing Other School Characters)
/// </summary>
public class CharacterListOtherSchoolController : AppPrefabController
{
    /// <summary>
    /// 現在選択しているChap
    /// </summary>
    public enum MenuType
    {
        /// <summary>他校生1</summary>
        OtherSchool1,
        /// <summary>その他</summary>
        Other,
        /// <summary>他校生2</summary>
        OtherSchool2
    }
    
    /// <summary>パラメータ キー定義</summary>
    public class ParameterKey
    {
        /// <summary>キャラクター</summary>
        public static readonly string Character = nameof(Character);
    }
    
    /// <summary>ナビゲーションメニュー</summary>
    [SerializeField]
    private NavigationMenu navigationMenu;
    
    /// <summary>ScrollView</summary>
    [SerializeField]
    private LimitedCenteringScrollView scrollView;
    
    /// <summary>ScrollView Itemのプレハブ</summary>
    [SerializeField]
    private CharacterCharacterScrollViewItem scrollViewItemPrefab;
    
    /// <summary>矢印ボタンUI</summary>
    [SerializeField]
    private ArrowButton arrowButton;

    /// <summary>他校生ボタン</summary>
    [SerializeField]
    private NavigationButton otherButton;
    
    /// <summary>他校生2ボタン</summary>
    [SerializeField]
    private NavigationButton otherSchool2Button;
    
    /// <summary>引数キャラクター</summary>
    private Character paramCharacter = null;
    
    /// <summary>レスポンス</summary>
    private CharacterListOtherSchoolsResponse response;
    
    /// <summary>キャラクター情報</summary>
    private CharacterList characters;

    /// <summary>現在選択しているメニュー種類</summary>
    private MenuType currentMenuType;

    /// <summary>プレハブディレクトリパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    /// <summary>Prefab名</summary>
    public static string PrefabName { get { return "CharacterListOtherSchoolController"; } }
    /// <summary>再生BGM名</summary>
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    //========================================
    // ライフサイクル
    //========================================

    /// <summary>
    /// このViewの表示開始コールバック
    /// </summary>
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        if (null != controllerParameter)
        {
            // The back action built in CreateScrollViewItem passes the tapped character under
            // ParameterKey.Character, which is used to restore both the tab and the page.
            paramCharacter = controllerParameter.GetValue<Character>(ParameterKey.Character);
        }

        // Defaults to the first tab; a passed-back character whose year type is none of the three
        // also keeps this default.
        currentMenuType = MenuType.OtherSchool1;
        if (null != paramCharacter)
        {
            switch (paramCharacter.YearTypeValue)
            {
                case Character.YearType.OtherSchool1:
                    currentMenuType = MenuType.OtherSchool1;
                    break;
                case Character.YearType.OtherSchool2:
                    currentMenuType = MenuType.OtherSchool2;
                    break;
                case Character.YearType.Other:
                    currentMenuType = MenuType.Other;
                    break;
            }
        }
        
        // This request carries no parameters; the whole other-school roster and its background
        // codes come back in one response.
        CharacterListOtherSchoolsRequest request = new CharacterListOtherSchoolsRequest();
        
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            response = (CharacterListOtherSchoolsResponse)_response;
            
            characters = new CharacterList(response.Characters);
            
            navigationMenu.Initialize((_index) =>
            {
                // The menu index is cast straight to MenuType, so the menu buttons must be ordered
                // like the enum: 0 OtherSchool1, 1 Other, 2 OtherSchool2.
                OnClickMenu((global::CharacterListOtherSchoolController.MenuType)_index);
            });
            
            // Unlike the in-school list, completion is reported right after the response arrives,
            // without waiting for a background asset.
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }
    
    /// <summary>
    /// 画面表示開始(Appear)処理
    /// </summary>
    public override void onAppear()
    {
        // The button is hidden first and shown again only if an OtherSchool2 group exists with at
        // least one character.
        GameKit.UIUtil.TrySetActive(otherSchool2Button, false);
        
        // 他校生2番目がいるかどうかを判定する
        Dictionary<Character.YearType, List<Character>> charactersDic = characters.GroupByYear();
        foreach (KeyValuePair<Character.YearType, List<Character>> item in charactersDic)
        {
            if (Character.YearType.OtherSchool2 == item.Key && 0 < item.Value.Count)
            {
                GameKit.UIUtil.TrySetActive(otherSchool2Button, true);
                break;
            }
        }
        
        // 他校生の2人目がいないに場合には場所を移動させる
        if (false == otherSchool2Button.isActiveAndEnabled)
        {
            // When the second-school button is hidden, the Other button takes its position, so no
            // gap is left in the menu.
            otherButton.transform.localPosition = otherSchool2Button.transform.localPosition;
        }
        
        // 選択肢を現在選択しているタイプに合わせる
        navigationMenu.Select((int)currentMenuType);
    }

    //========================================
    // イベント
    //========================================

    /// <summary>
    /// ナビゲーションメニュータップ時のコールバック
    /// </summary>
    /// <param name="menuType"></param>
    private void OnClickMenu(MenuType menuType)
    {
        // This is the menu callback; it is reached through the index cast in onWillAppear's
        // navigationMenu.Initialize.
        this.ChangeMenuType(menuType);
    }

    /// <summary>
    /// タブの種類に応じて、画面を遷移する
    /// </summary>
    /// <param name="menuType"></param>
    private void ChangeMenuType(MenuType menuType)
    {
        // Stored before the rebuild because the background lookup below indexes by this value.
        currentMenuType = menuType;

        switch (currentMenuType)
        {
            case MenuType.OtherSchool1:
                SetUpScrollView(Character.YearType.OtherSchool1);
                break;
            case MenuType.OtherSchool2:
                SetUpScrollView(Character.YearType.OtherSchool2);
                break;
            case MenuType.Other:
                SetUpScrollView(Character.YearType.Other);
                break;
            default:
                break;
        }

        // ページネーションの横にある背景テクスチャの差し替え
        if (ListUtil.IsIndexInside(response.BackgroundAssetCodes, (int)currentMenuType))
        {
            backgroundTexture.TrySetTexture(response.AssetDictionary, response.BackgroundAssetCodes[(int)currentMenuType]);
        }
    }

    /// <summary>
    /// スクロールViewの初期化
    /// </summary>
    /// <param name="yearType"></param>
    private void SetUpScrollView(Character.YearType yearType)
    {
        // ScrollViewに描画するアイテム
        List<UIWidget> widgetList = new List<UIWidget>();
        // This stays null unless one of the pages built below contains paramCharacter.
        UIWidget centerItem = null;

        // KEY: 年度タイプ   VALUE: 生徒情報ListのPtr
        Dictionary<Character.YearType, List<Character>> charactersDic = characters.GroupByYear();
        List<Character> charactersPtrList = null;
        // If the year group is absent, widgetList stays empty and the scroll view is initialized
        // with no pages.
        if (charactersDic.TryGetValue(yearType, out charactersPtrList))
        {
            // 生徒情報List内を走査して、表示可能な分の情報を保持したアイテム(Widget)を作成
            while (!ListUtil.IsNullOrEmpty(charactersPtrList))
            {
                int displayedCharactersCount = 0;
                // The item reports how many characters it took, which is the smaller of the
                // remaining count and its button count. For example, 8 characters with 6 buttons
                // give a page of 6, then a page of 2, and the loop ends once the list is empty.
                UIWidget newWidget = CreateScrollViewItem(yearType, charactersPtrList, out displayedCharactersCount);
                widgetList.Add(newWidget);

                // 6000XX キャラクター リストからキャラクター詳細へ遷移してから他校生ボタンを押した時に、
                // 6001XX キャラクター リスト(他校生)のページが生徒詳細で選択したものになるように調整
                if (null == scrollView.CurrentCenterItem && null == centerItem && paramCharacter != null)
                {
                    // 今回新しく描画するものが6001XX キャラクター リスト(他校生)のページかどうかを判定
                    List<Character> drawCharacterList = charactersPtrList.GetRange(0, displayedCharactersCount);
                    // The search looks only at the characters drawn on this page, so the page
                    // holding the passed-back character becomes the center. With 6 buttons, a
                    // character at position 7 is found on the second page.
                    Character character = drawCharacterList.Find((_character) => _character.Id == paramCharacter.Id);
                    if (null != character)
                    {
                        centerItem = newWidget;
                    }
                }

                // Characterを削除
                charactersPtrList.RemoveRange(0, displayedCharactersCount);
            }
        }
        
        // ScrollView初期化
        scrollView.Initialize(widgetList, centerItem);

        // ボタンUIを設定
        arrowButton.Initialize(scrollView.PagingPrevious, scrollView.PagingNext);

        // ScrollViewに描画されているIndex変更時のコールバックを設定
        scrollView.OnChangeScrollPosition += (_rect) =>
        {
            // The handler captures this call's widgetList, so the arrow state uses the page count
            // of this rebuild.
            arrowButton.UpdateByIndex(scrollView.CurrentCenterItemIndex, widgetList.Count);
        };
    }
    
    /// <summary>
    /// スクロールViewに描画するアイテムの生成
    /// </summary>
    private UIWidget CreateScrollViewItem(Character.YearType yearType, List<Character> characters, out int displayedCharactersCount)
    {
        GameObject obj = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        CharacterCharacterScrollViewItem item = obj.GetComponent<CharacterCharacterScrollViewItem>();
        // Other-school items have no class, so classType is passed as null. The item receives the
        // whole remaining list and fills as many buttons as it has.
        item.Initialize(yearType, null, characters, response.AssetDictionary, (_character) =>
        {
            // キャラクター リスト画面に戻ってリスト位置を復元するためのActionをセット
            ControllerParameter parameter = new ControllerParameter();
            parameter.Add(CharacterDetailController.ParameterKey.CharacterId, _character.Id);
            parameter.BackKeyAction = () =>
            {
                ControllerParameter returnParameter = new ControllerParameter();
                returnParameter.Add(ParameterKey.Character, _character);

                // The back action reopens this controller by its type name with the tapped
                // character, which restores both the tab and the page.
                AppApplication.SwitchController(GetType().Name, returnParameter, true);
            };

            // キャラクター詳細画面へ遷移
            AppApplication.SwitchController<CharacterDetailController>(parameter);
        });

        // 新たに追加されたアイテム数を返す
        displayedCharactersCount = Math.Min(characters.Count, item.ButtonsCount);

        return obj.GetComponent<UIWidget>();
    }

    /// <summary>
    /// キャラクター リストへ戻るボタンTap時
    /// </summary>
    public void OnClickCharacterList()
    {
        ControllerParameter parameter = CreateControllerParameterAddedReturnAction();

        AppApplication.SwitchController<CharacterListController>(parameter);
    }
}
