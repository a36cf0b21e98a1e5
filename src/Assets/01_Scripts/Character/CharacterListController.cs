/*
 * Shows the in-school character list by year and class. onWillAppear fetches the characters and
 * asset map, collects the year groups that have at least one member, and starts the year
 * navigation at the passed-back character's year or First. It reports completion only after the
 * background texture is set. The scroll view is built only when the navigation reports a year
 * through OnValueChanged, which goes through SetUpScrollView into the student or teacher setup.
 * Those setups store pageCount, which the arrow-button handler added in onAppear reads. Tapping an
 * item opens the detail screen with a back action that reopens this screen carrying the tapped
 * character, so its year and class page come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UnityEngine;

/// <summary>
/// キャラクター リスト(3学年生徒、 先生、OB、他校生)画面
/// </summary>
public class CharacterListController : AppPrefabController
{
    /// <summary>パラメータ キー定義</summary>
    public class ParameterKey
    {
        /// <summary>キャラクター</summary>
        public static readonly string Character = nameof(Character);
    }
    
    /// <summary>ScrollView</summary>
    [SerializeField]
    private LimitedCenteringScrollView scrollView;
    /// <summary>ScrollView Itemのプレハブ</summary>
    [SerializeField]
    private CharacterCharacterScrollViewItem scrollViewItemPrefab;

    /// <summary>年間ナビゲーション</summary>
    [SerializeField]
    private CharacterListNavigationMenu navigation;
    /// <summary>矢印ボタンUI</summary>
    [SerializeField]
    private ArrowButton arrowButton;
    
    /// <summary>キャラクター情報</summary>
    private CharacterList characters;
    /// <summary>アセットディクショナリ</summary>
    private Dictionary<string, Asset> assets = null;
    /// <summary>年度タイプ</summary>
    private Character.YearType? yearType = null;
    /// <summary>子Controller</summary>
    private IController childController = null;
    /// <summary>スクロールView内ページ数</summary>
    private int pageCount = 0;
    /// <summary>引数キャラクター</summary>
    private Character paramCharacter = null;

    /// <summary>プレハブディレクトリパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    /// <summary>Prefab名</summary>
    public static string PrefabName { get { return "CharacterListController"; } }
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
        // The parameter can be null, and then paramCharacter stays null. When this screen is
        // reopened by the back action built in CreateScrollViewItem, the tapped character arrives
        // under ParameterKey.Character.
        if (null != controllerParameter)
        {
            paramCharacter = controllerParameter.GetValue<Character>(ParameterKey.Character);
        }

        // リクエスト・レスポンス送受信
        CharacterListRequest request = new CharacterListRequest();
        // Asks for the lazily loaded assets under the CharacterList key; they arrive in
        // response.AssetDictionary, which onAppear walks to start the texture downloads.
        request.LazyAssetCodeKeys = new string[]{ Character.AssetCodeKey.CharacterList };

        CommunicateServerOnWillAppear(request, (_response) =>
        {
            CharacterListResponse response = (CharacterListResponse)_response;
            
            // Both fields are filled here and read later by onAppear, SetUpStudentScrollView,
            // SetUpTeacherScrollView and CreateScrollViewItem, so none of those may run before
            // this response arrives.
            characters = new CharacterList(response.Characters);
            assets = response.AssetDictionary;

            // 在籍している年間グループタイプを取得
            List<Character.YearType> yearTypes = new List<Character.YearType>();
            Dictionary<Character.YearType, List<Character>> characterGroup = characters.GroupByYear();
            foreach (KeyValuePair<Character.YearType, List<Character>> item in characterGroup)
            {
                // Empty groups are skipped, so the navigation offers only years that have
                // characters. For example, if Third has no members, yearTypes holds only the other
                // non-empty years.
                if (0 < item.Value.Count)
                {
                    yearTypes.Add(item.Key);
                }
            }

            // ナビ年度は引数キャラクターに準ずる
            Character.YearType yearType = Character.YearType.First;
            // This local yearType only picks the starting tab; the field this.yearType stays null
            // until SetUpScrollView stores a year.
            if (null != paramCharacter)
            {
                yearType = paramCharacter.YearTypeValue;
            }
            navigation.Initialize(yearTypes, yearType, OnValueChanged);

            string assetCode = PreloadAssetCodes.Background23;
            // The transition is completed inside this callback, so the screen finishes appearing
            // only once the background texture has been applied.
            Service<PreloadAssetService>.SharedInstance.GetAsset(assetCode, (_asset) =>
            {
                SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());

                completion(ControllerTransitionStatus.Completed);
            });
        }, completion);
    }
    
    /// <summary>
    /// 画面表示開始(Appear)処理
    /// </summary>
    public override void onAppear()
    {
        // 画像のダウンロードをリクエスト
        foreach (KeyValuePair<string, Asset> item in assets)
        {
            // The callback is empty; the call is made only to start each texture download as early
            // as possible.
            item.Value.LazyGetMainAsset<Texture2D>((_loader) =>
            {
            });
        }
        
        // ボタンUIを設定
        arrowButton.Initialize(scrollView.PagingPrevious, scrollView.PagingNext);

        // ScrollViewに描画されているIndex変更時のコールバックを設定
        scrollView.OnChangeScrollPosition += (_rect) =>
        {
            // pageCount is read on every scroll event, so it always matches the scroll view built
            // last by the student or teacher setup.
            arrowButton.UpdateByIndex(scrollView.CurrentCenterItemIndex, pageCount);
        };
    }

    //========================================
    // イベント
    //========================================

    /// <summary>
    /// スクロールViewの初期化
    /// </summary>
    /// <param name="yearType"></param>
    private void SetUpScrollView(Character.YearType yearType)
    {
        // Stored before the switch because SetUpStudentScrollView reads yearType.Value instead of
        // taking a parameter.
        this.yearType = yearType;

        switch (yearType)
        {
            case Character.YearType.First:
            case Character.YearType.Second:
            case Character.YearType.Third:
                SetUpStudentScrollView();
                break;
            case Character.YearType.Teacher:
                SetUpTeacherScrollView();
                break;
            // Any other year type leaves the scroll view and pageCount as they were.
            default:
                break;
        }
    }

    /// <summary>
    /// 生徒用のスクロールViewの初期化
    /// </summary>
    private void SetUpStudentScrollView()
    {
        // スクロールViewに描画するアイテム
        List<UIWidget> widgetList = new List<UIWidget>();

        // KEY: クラスタイプ   VALUE: キャラクターリストのポインタ
        Dictionary<Character.ClassType, List<Character>> charactersDic = characters.GroupByClass(yearType.Value);

        // アイテムを作成
        foreach (KeyValuePair<Character.ClassType, List<Character>> item in charactersDic)
        {
            // A class with no characters gets no page, so the page count can be smaller than the
            // number of classes.
            if (0 < item.Value.Count)
            {
                widgetList.Add(CreateScrollViewItem(yearType.Value, item.Key, item.Value));
            }
        }
        pageCount = widgetList.Count;

        UIWidget centerItem = null;
        // A starting page is chosen only while the scroll view has no centered item. Later year
        // switches pass a null centerItem to Initialize.
        if (null == scrollView.CurrentCenterItem)
        {
            Character.ClassType classType = Character.ClassType.A;
            // The class comes from the passed-back character, so returning from the detail screen
            // of a B-class character opens on that class's page.
            if (null != paramCharacter)
            {
                classType = paramCharacter.ClassTypeValue;
            }
            switch (classType)
            {
                // A組始まり
                case Character.ClassType.A:
                    // Class A opens on the first page, and class B on the last. With pages for A
                    // and B, the last page is B. Any other class leaves centerItem null.
                    centerItem = widgetList[0];
                    break;
                // B組始まり
                case Character.ClassType.B:
                    centerItem = widgetList[widgetList.Count - 1];
                    break;
            }
        }

        // ScrollView初期化
        scrollView.Initialize(widgetList, centerItem);
    }

    /// <summary>
    /// 先生用のスクロールViewの初期化
    /// </summary>
    private void SetUpTeacherScrollView()
    {
        // ScrollViewに描画するアイテム
        List<UIWidget> widgetList = new List<UIWidget>();

        // KEY: 年度タイプ   VALUE: キャラクターリストのポインタ
        Dictionary<Character.YearType, List<Character>> charactersDic = characters.GroupByYear();
        List<Character> charactersPtrList = null;
        // If the teacher group is absent, widgetList stays empty and pageCount becomes 0.
        if (charactersDic.TryGetValue(Character.YearType.Teacher, out charactersPtrList))
        {
            // アイテムを作成
            widgetList.Add(CreateScrollViewItem(Character.YearType.Teacher, null, charactersPtrList));
        }
        pageCount = widgetList.Count;

        // ScrollView初期化
        scrollView.Initialize(widgetList, null);
    }

    /// <summary>
    /// スクロールViewに描画するアイテムの生成
    /// </summary>
    private UIWidget CreateScrollViewItem(Character.YearType yearType, Character.ClassType? classType, List<Character> characters)
    {
        // Each page is a new instance of the item prefab placed under the scroll view's
        // GameObject.
        GameObject obj = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        CharacterCharacterScrollViewItem item = obj.GetComponent<CharacterCharacterScrollViewItem>();
        // classType is null for the teacher page; the characters list goes to the item as it is.
        item.Initialize(yearType, classType, characters, assets, (_character) =>
        {
            // キャラクター リスト画面に戻ってリスト位置を復元するためのActionをセット
            ControllerParameter parameter = new ControllerParameter();
            parameter.Add(CharacterDetailController.ParameterKey.CharacterId, _character.Id);
            // The back action reopens this controller by its type name with the tapped character,
            // so onWillAppear restores that character's year and SetUpStudentScrollView restores
            // its class page.
            parameter.BackKeyAction = () =>
            {
                ControllerParameter returnParameter = new ControllerParameter();
                returnParameter.Add(ParameterKey.Character, _character);

                AppApplication.SwitchController(GetType().Name, returnParameter, true);
            };

            // キャラクター詳細画面へ遷移
            AppApplication.SwitchController<CharacterDetailController>(parameter);
        });
        return obj.GetComponent<UIWidget>();
    }

    /// <summary>
    /// 年間区分変更時のコールバック
    /// </summary>
    /// <param name="yearType"></param>
    public void OnValueChanged(Character.YearType yearType)
    {
        // This is the callback handed to navigation.Initialize, and the only caller of
        // SetUpScrollView.
        SetUpScrollView(yearType);
    }

    /// <summary>
    /// 他の学校見取り図ボタンTap時
    /// </summary>
    public void OnClickCharacterListOtherSchool()
    {
        ControllerParameter parameter = CreateControllerParameterAddedReturnAction();

        AppApplication.SwitchController<CharacterListOtherSchoolController>(parameter);
    }
}
