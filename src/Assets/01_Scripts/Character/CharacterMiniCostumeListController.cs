/*
 * Lists a character's mini costumes and plays their animations. onWillAppear fetches the list for
 * the passed character id and adds the mini character view. onAppear sets the background and
 * title, and gives the list view the first costume whose asset code is in the released set as its
 * initial selection. Selecting a costume clears the one shown before, lazily loads the new asset,
 * readies it in the motion manager, then enables the effect, shows the costume and loops its wait
 * motion. currentMiniCostume links selection to PlayMotion, which plays a one-shot motion on the
 * current costume.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// キャラクタ ミニ着物 一覧(6004XX)
/// </summary>
public class CharacterMiniCostumeListController : AppPrefabController
{
    /// <summary>パラメータ キー定義</summary>
    public class ParameterKey
    {
        /// <summary>キャラクタID</summary>
        public static readonly string CharacterId = "CharacterId";
    }
    
    /// <summary>ヘッダー</summary>
    [SerializeField]
    private Header header;
    /// <summary>ミニ着物リスト</summary>
    [SerializeField]
    private MiniCostumeListView miniCostumeListView;
    /// <summary>モーション選択</summary>
    [SerializeField]
    private CharacterMiniCostumeSelectMotionView selectMotionView;
    /// <summary>ミニ着物配置先Transform</summary>
    [SerializeField]
    private Transform miniCostumeTransform;
    /// <summary>SafeAreaLayoutCoordinator</summary>
    [SerializeField]
    private SafeAreaLayoutCoordinator safeAreaLayoutCoordinator;
    
    /// <summary>応答</summary>
    private CharacterMiniCostumeListResponse response;
    /// <summary>現在選択中のミニ着物</summary>
    private MiniCostume currentMiniCostume;
    /// <summary>ミニキャラクタView</summary>
    private MiniCharacterView miniCharacterView;

    /// <summary>プレハブディレクトリパス</summary>
    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    /// <summary>Prefab名</summary>
    public static string PrefabName { get { return "CharacterMiniCostumeListController"; } }
    /// <summary>再生BGM名</summary>
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }
    
    //========================================
    // ライフサイクル
    //========================================

    /// <summary>
    /// 表示開始(WillAppear)処理
    /// </summary>
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // controllerParameter is used without a null check, so the caller must always supply the
        // character id under this key.
        int characterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);

        CharacterMiniCostumeListRequest request = new CharacterMiniCostumeListRequest(characterId);
        
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            response = _response as CharacterMiniCostumeListResponse;

            // ミニキャラクタViewの追加
            miniCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL2);

            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    /// <summary>
    /// 表示開始(Appear)処理
    /// </summary>
    public override void onAppear()
    {
        // 背景
        backgroundTexture.TrySetTexture(response.AssetDictionary, response.BackgroundTextureAssetCode);
        
        header.SetParentTitle(response.Character.Name);

        // 選択中のミニ着物の初期値
        MiniCostume miniCostume = null;
        // Walks the costumes in response order; if none has a released asset code, miniCostume
        // stays null.
        foreach (MiniCostume item in response.MiniCostumes)
        {
            // 最初の解放済み Sdアセットを選択
            if (response.ReleasedSdAssetCodes.Contains(item.AssetCode))
            {
                miniCostume = item;
                break;
            }
        }
        
        // 一覧画面
        miniCostumeListView.Initialize(
            response.MiniCostumes,
            miniCostume,
            response.ReleasedSdAssetCodes,
            response.FilteringTextTagsMap,
            response.FilteringTextTagGroupMap,
            response.AssetDictionary,
            (_miniCostume) =>
            {
                OnSelectMiniCostume(_miniCostume);
            }
        );
        selectMotionView.Initialize((_motionType, _motionNumber) =>
        {
            PlayMotion(_motionType, _motionNumber);
        });
        
        // SafeAreaの調整
        safeAreaLayoutCoordinator.Coordinate();
    }
    
    //========================================
    // イベント
    //========================================

    /// <summary>
    /// ミニ着物 選択時処理
    /// </summary>
    /// <param name="miniCostume"></param>
    private void OnSelectMiniCostume(MiniCostume miniCostume)
    {
        // A null selection is ignored and leaves the current costume shown.
        if (null == miniCostume)
        {
            return;
        }
        
        // There is nothing to clear before the first selection, so Clear runs only when a costume
        // was already chosen.
        if (null != currentMiniCostume)
        {
            // ミニ着物の生成済みリソースの破棄
            miniCharacterView.SsMotionManager.Clear();
        }
        // Set before loading, so a motion picked while the asset is still loading already targets
        // the new costume's asset code.
        currentMiniCostume = miniCostume;

        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        actionChain.Add((_completion) =>
        {
            // 画像のダウンロード
            string assetCode = miniCostume.AssetCode;
            // The selected costume's asset code must be a key in AssetDictionary; the Dictionary
            // indexer throws KeyNotFoundException otherwise.
            Asset asset = response.AssetDictionary[assetCode];
            asset.LazyLoad(() =>
            {
                Dictionary<string, Asset> assetDictionary = new Dictionary<string, Asset>();
                // A one-entry dictionary, so Ready prepares only the selected costume.
                assetDictionary.Add(assetCode, asset);

                // ミニ着物の事前ロード
                miniCharacterView.SsMotionManager.Ready(assetDictionary, _completion);
            });
        });
        // This step runs only after Ready calls _completion, so the costume is loaded before it is
        // shown.
        actionChain.Add(() =>
        {
            // エフェクト有効化
            miniCharacterView.EnableEffect(() =>
            {
                // ミニ着物表示
                miniCharacterView.SsMotionManager.Show(miniCostume.AssetCode, miniCostumeTransform.localPosition, miniCostumeTransform.localScale);

                // 待機モーション再生
                miniCharacterView.PlayLoop(miniCostume.AssetCode, MiniCharacterView.MotionType.Wait, 1);
            });
        });
        actionChain.Execute();
    }

    /// <summary>
    /// モーション選択時処理
    /// </summary>
    /// <param name="motionType"></param>
    /// <param name="motionNumber"></param>
    private void PlayMotion(MiniCharacterView.MotionType motionType, int motionNumber)
    {
        // Motion picks made before the view exists or before any costume is selected are ignored.
        if (null == miniCharacterView || null == currentMiniCostume)
        {
            return;
        }
        
        miniCharacterView.PlayOnce(currentMiniCostume.AssetCode, motionType, motionNumber);
    }
}
