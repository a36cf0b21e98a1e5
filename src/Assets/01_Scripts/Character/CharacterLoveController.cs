/*
 * Shows one character's bond screen. onWillAppear chains two steps: the first fetches the bond
 * index for the character id passed in, and the second initializes the Live2D helper from that
 * response. Completion is reported only when the helper finishes. onAppear then fills the header,
 * background and bond count, shows the character, and builds the bonus list. Bonuses at or below
 * the user's bond rank get the normal item, and higher ones get a locked item. The stored response
 * is read by every later method, including PlayBGM, which prefers a bond-specific track. Tapping a
 * normal item claims it, refreshes that item and, for story rewards, presents the unlock modal.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// キャラクター 絆(6003XX)
/// </summary>
public class CharacterLoveController : AppPrefabController
{
    /// <summary>ヘッダー</summary>
    [SerializeField]
    private Header header;
    /// <summary>背景 ビューモデル</summary>
    [SerializeField]
    private BackgroundViewModel backgroundViewModel;
    /// <summary>絆獲得枚数 ビューモデル</summary>
    [SerializeField]
    private UserCharacterLoveViewModel characterLoveViewModel;
    /// <summary>絆ボーナス一覧ScrollView</summary>
    [SerializeField]
    private GKUIScrollView scrollView;
    /// <summary>絆ボーナスロック中ItemPrefab</summary>
    [SerializeField]
    private ScrollViewItem lockScrollViewItemPrefab;
    /// <summary>Live2Dキャラクター表示用のヘルパー</summary>
    [SerializeField]
    private Live2DCharacterHelper characterHelper;
    
    /// <summary>絆一覧レスポンス</summary>
    private CharacterLoveIndexResponse characterLoveListResponse;
    /// <summary>Assetディクショナリ</summary>
    private Dictionary<string, Asset> assets = null;
    
    /// <summary>プレハブディレクトリパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    /// <summary>Prefab名</summary>
    public static string PrefabName { get { return "CharacterLoveController"; } }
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
        // controllerParameter is dereferenced without a null check, so callers must always pass
        // one holding the id under CharacterDetailController's CharacterId key.
        int characterId = controllerParameter.GetValue<int>(CharacterDetailController.ParameterKey.CharacterId);
        
        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        
        // _completion is called only after the response is stored, so the second step never reads
        // a null characterLoveListResponse. The outer completion is passed as well for the request
        // call.
        actionChain.Add((_completion) =>
        {
            // キャラクター 絆一覧へのリクエスト
            CharacterLoveIndexRequest request = new CharacterLoveIndexRequest(characterId);
            CommunicateServerOnWillAppear(request, (_response) =>
            {
                characterLoveListResponse = (CharacterLoveIndexResponse)_response;
                assets = _response.AssetDictionary;
                
                _completion();
                
            }, completion);
        });
        
        actionChain.Add(() =>
        {
            Costume costume = characterLoveListResponse.Costume;
            // The shared main-motion asset is fetched from the preload service and given to the
            // helper with the character, costume and voices.
            Asset mainMotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            
            characterHelper.Initialize(characterLoveListResponse.Character, costume, characterLoveListResponse.Voices,
                assets, mainMotionAsset,() =>
                {
                    // The transition completes only here, after the second chain step, so onAppear
                    // can rely on both the response and the initialized helper.
                    completion(ControllerTransitionStatus.Completed);
                });
        });
        
        actionChain.Execute();
    }

    /// <summary>
    /// 表示開始処理
    /// </summary>
    public override void onAppear()
    {
        // The title comes from the name catalog by the response character's id, not from the
        // response itself.
        header.SetParentTitle(SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(characterLoveListResponse.Character.Id));

        // 背景UIを作成
        backgroundViewModel.BindEntityToView(assets, characterLoveListResponse.Background, characterLoveListResponse.BackgroundTimeType);

        // キャラクターの絆の獲得枚数表示用UI生成
        characterLoveViewModel.BindEntityToView(characterLoveListResponse.UserCharacterLove);
        
        characterHelper.ShowCharacters();

        // 絆ボーナス一覧Viewの初期化
        SetUpScrollView();
    }

    /// <summary>
    /// 曲の再生
    /// </summary>
    public override void PlayBGM()
    {
        // 絆ボーナスで設定されてる曲があればそれを再生する
        if (characterLoveListResponse.Bgm != null && !string.IsNullOrEmpty(characterLoveListResponse.Bgm.BgmAssetCode))
        {
            // Used only when the response has a bond BGM with a non-empty asset code.
            CommonAudioPlayer.PlayBGM(characterLoveListResponse.Bgm.BgmAssetCode, 1f, true);
        }
        else
        {
            // Otherwise the base implementation plays, and this class overrides BGMAssetCode with
            // the main BGM.
            base.PlayBGM();
        }
    }

    //========================================
    // イベント
    //========================================

    /// <summary>
    /// 絆ボーナス一覧の初期化処理
    /// </summary>
    private void SetUpScrollView()
    {
        List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
        foreach (var loveBonus in characterLoveListResponse.LoveBonuses)
        {
            
            // For example, with a user rank of 3, bonuses of rank 1 to 3 get the normal item and
            // rank 4 or higher get the locked item. The list keeps the response order.
            if (characterLoveListResponse.UserCharacterLove.Rank >= loveBonus.Rank)
            {
                var scrollViewItem = this.CreateScrollViewItem(characterLoveListResponse.UserCharacterLove, loveBonus);
                scrollViewItems.Add(scrollViewItem);
            }
            else
            {
                // 絆Rankが足りない時のItem表示
                var scrollViewItem = this.CreateLockScrollViewItem(characterLoveListResponse.UserCharacterLove, loveBonus);
                scrollViewItems.Add(scrollViewItem);
            }
        }
        
        // 描画するviewをセットする
        scrollView.Initialize(scrollViewItems, 0);
    }

    /// <summary>
    /// 絆ボーナス一覧Viewの初期化時に、一覧表示用ViewのView生成処理
    /// </summary>
    private ScrollViewItem CreateScrollViewItem(UserCharacterLove characterLove, LoveBonus loveBonus)
    {
        // Normal items use the scroll view's own item prefab and locked items use
        // lockScrollViewItemPrefab. Both are created under this controller's GameObject and must
        // carry a LoveBonusScrollViewItem.
        GameObject prefabObject = scrollView.ScrollViewItemPrefab;
        GameObject obj = GameObjectUtil.CreateGameObject(prefabObject, gameObject);
        LoveBonusScrollViewItem scrollViewItem = obj.GetComponent<LoveBonusScrollViewItem>();
        scrollViewItem.SetCharacterLoveAndBonus(characterLove, loveBonus);
        scrollViewItem.ReceiveItem = (_item) =>
        {
            // Tap時のコールバック
            LoveBonus tappedLoveBonus = ComponentUtil.GetComponent<LoveBonusViewModel>(_item.gameObject).Entity;
            // The bonus is read from the tapped item's view model, and its character id and rank
            // identify the claim.
            CharacterLoveReceiveBonusRequest request = new CharacterLoveReceiveBonusRequest(tappedLoveBonus.CharacterId, tappedLoveBonus.Rank);
            CommunicateServer(request, (_response) =>
            {
                // The claim response carries the updated bond data.
                CharacterLoveReceiveBonusResponse response = _response as CharacterLoveReceiveBonusResponse;

                // 報酬受取後のCharacterLoveデータを渡す
                scrollViewItem.SetCharacterLoveAndBonus(response.CharacterLove, tappedLoveBonus);

                // ストーリー開放
                if (tappedLoveBonus.Content.ContentType == Content.Type.Story)
                {
                    // Only story rewards open the modal; other content types just refresh the
                    // item.
                    Story receivedStory = tappedLoveBonus.Content.Story;

                    // モーダルビューを表示する
                    UnlockStoryView unlockStoryView = this.PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
                    unlockStoryView.SetMainStory(receivedStory.Chapter, receivedStory, false);
                    unlockStoryView.PlayAnimation();
                }
            });
        };
        return scrollViewItem;
    }
    /// <summary>
    /// 絆ボーナス一覧Viewの初期化時に、ロック中表示用ViewのView生成処理
    /// </summary>
    private ScrollViewItem CreateLockScrollViewItem(UserCharacterLove characterLove, LoveBonus loveBonus)
    {
        GameObject prefabObject = lockScrollViewItemPrefab.gameObject;
        GameObject obj = GameObjectUtil.CreateGameObject(prefabObject, gameObject);
        LoveBonusScrollViewItem scrollViewItem = obj.GetComponent<LoveBonusScrollViewItem>();
        scrollViewItem.SetCharacterLoveAndBonus(characterLove, loveBonus);
        return scrollViewItem;
    }

    /// <summary>
    /// 6003xx 絆カードリスト表示を押下した時に、絆獲得可能なカードリストを表示する
    /// </summary>
    public void OnClickCharacterLoveDetail()
    {
        // The character id is taken from the stored response, so this must run after onWillAppear
        // has finished.
        CharacterLoveDetailRequest request = new CharacterLoveDetailRequest(characterLoveListResponse.Character.Id);
        CommunicateServer(request, (_response) =>
        {
            CharacterLoveDetailResponse response = _response as CharacterLoveDetailResponse;

            // The card list view is filled from this request's own response and asset map,
            // separate from the index response.
            CharacterLoveCardListView characterListView = this.PresentModalView<CharacterLoveCardListView>(CharacterLoveCardListView.Prefab, true, true);
            characterListView.Initialize(response.UserCards, response.AssetDictionary);
        });
    }
}
