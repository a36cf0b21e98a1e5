/*
 * Plays the battle result animation. Initialize stores the animation asset, then
 * PlayResultAnimation creates one motion view above this view, plays a win or lose scene and calls
 * completion when it ends. On a win, animation events reveal the cards one by one with a sound
 * effect, then play a fanfare and the first card's win voice. On a loss, the first card's lose
 * voice plays at once and its texture is set a single time. close closes the motion view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleResultView : PlainView
{
    private SsAnimationAsset battleAnimationAsset;
    private SsMotionView ssMotionView;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Battle/BattleResultView"); } }

    private class PartsRootNames
    {
        public static readonly string ResultWinAnimation = "scene_04_resultWin";
        public static readonly string ResultLoseAnimation = "scene_04_resultLose";
    }

    private class AnimationKey
    {
        public static readonly string ShowCard1 = "show_card1";
        public static readonly string ShowCard2 = "show_card2";
        public static readonly string ShowCard3 = "show_card3";
        public static readonly string ShowCard4 = "show_card4";
        public static readonly string ShowCard5 = "show_card5";
        public static readonly string PlaySEWin = "play_se_win";
        public static readonly string PlayVoiceWin = "play_voice_win";
        public static readonly string EnableTouch = "enable_touch";
    }

    public void Initialize(SsAnimationAsset battleAnimationAsset)
    {
        this.battleAnimationAsset = battleAnimationAsset;
    }

    protected override void close()
    {
        if (ssMotionView != null)
        {
            ssMotionView.Close();
        }
    }

    /// <summary>
    /// A win needs at least five cards and a loss at least one; with fewer, reading the missing
    /// index throws ArgumentOutOfRangeException when that card is reached.
    /// </summary>
    public void PlayResultAnimation(bool isWin, List<UserCard> userCards, Dictionary<string, Asset> assetDictionary, Action completion)
    {
        ssMotionView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);
        if (isWin)
        {
            Script_SpriteStudio_Root resultWinAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.ResultWinAnimation);
            GameObject resultAnimationObject = ssMotionView.PlayOnce(resultWinAnimationPrefab, Vector3.zero, false, delegate
            {
                completion();
            });
            
            // テクスチャの貼り付けとアニメーションイベントの設定
            Script_SpriteStudio_Root winRoot = resultAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>();
            Dictionary<string, Action> callBacks = new Dictionary<string, Action>();
            // Cards are revealed in reverse: ShowCard1 uses userCards[4] and ShowCard5 uses
            // userCards[0], so the last card shown is the one whose win voice plays.
            callBacks.Add(AnimationKey.ShowCard1, delegate
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                SetCardTexture(winRoot, userCards[4], assetDictionary);
            });
            callBacks.Add(AnimationKey.ShowCard2, delegate
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                SetCardTexture(winRoot, userCards[3], assetDictionary);
            });
            callBacks.Add(AnimationKey.ShowCard3, delegate
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                SetCardTexture(winRoot, userCards[2], assetDictionary);
            });
            callBacks.Add(AnimationKey.ShowCard4, delegate
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                SetCardTexture(winRoot, userCards[1], assetDictionary);
            });
            callBacks.Add(AnimationKey.ShowCard5, delegate
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                SetCardTexture(winRoot, userCards[0], assetDictionary);
            });
            callBacks.Add(AnimationKey.PlaySEWin, delegate
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
            });
            callBacks.Add(AnimationKey.PlayVoiceWin, delegate
            {
                // The voice is skipped when the card has no win voice asset code.
                UserCard pickUpCard = userCards[0];

                if (pickUpCard.WinVoiceAssetCode != null)
                {
                    GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(
                        pickUpCard.CardId.ToString(), pickUpCard.WinVoiceAssetCode, AudioPlayService.AudioLayerType.Voice, false, 1f, 0f);
                }

            });

            SsMotionUtil.SetCallBack(resultAnimationObject, callBacks);
        }
        else // 負け
        {
            // ボイス再生
            UserCard pickUpCard = userCards[0];

            if (pickUpCard.LoseVoiceAssetCode != null)
            {
                GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(
                    pickUpCard.CardId.ToString(), pickUpCard.LoseVoiceAssetCode, AudioPlayService.AudioLayerType.Voice, false, 1f, 0f);
            }
            
            Script_SpriteStudio_Root resultLoseAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.ResultLoseAnimation);
            GameObject resultAnimationObject = ssMotionView.PlayOnce(resultLoseAnimationPrefab, Vector3.zero, false, delegate
            {
                completion();
            });

            // テクスチャの貼り付けとアニメーションイベントの設定
            Script_SpriteStudio_Root loseRoot = resultAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>();
            SetCardTexture(loseRoot, userCards[0], assetDictionary);
        }
    }

    /// <summary>
    /// Every card uses the same replace-attacker slot, so each call replaces the texture set by the
    /// previous one.
    /// </summary>
    private void SetCardTexture(Script_SpriteStudio_Root root, UserCard userCard, Dictionary<string, Asset> assetDictionary)
    {
        SsMotionUtil.SetMaterialTexture(root, "replace-attacker", assetDictionary, userCard.TransparentFullAssetCode);
    }
}
