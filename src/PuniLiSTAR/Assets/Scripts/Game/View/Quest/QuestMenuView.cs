/*
 * Modal menu shown during a quest. Initialize fills one slot per party card across four parallel
 * lists (icon, heart, love gauge and ratio label), matched by index. The mission and event buttons
 * forward to actions the caller assigns. Stopping and retiring are allowed only after the
 * tutorial's Quest checkpoint; otherwise a dialog explains that the player can't leave. Retiring
 * confirms with a message that depends on active items, sends a retire request, and returns to My
 * Page after the response.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// クエスト中メニュービュー
/// </summary>
public class QuestMenuView : ModalView
{
    #region member property

    [SerializeField]
    private List<UITexture> cardIconTextures;

    [SerializeField]
    private List<UISprite> heartSprites;

    [SerializeField]
    private List<UISlider> loveGauges;

    [SerializeField]
    private List<UILabel> loveRatioLabels;

    /// <summary>
    /// Kept so the retire confirmation can check for effective items.
    /// </summary>
    private UserCurrentQuest userCurrentQuest;

    #endregion

    #region event callback

    /// <summary>
    /// Invoked without a null check, so it must be assigned before the button can be pressed.
    /// </summary>
    public Action OnClickMissionButtonAction { get; set; }

    public Action OnClickEventButtonAction { get; set; }

    #endregion

    #region static property

    public static GameObject Prefab
    {
        get
        {
            return (GameObject)Resources.Load("Prefabs/Quest/QuestMenuView");
        }
    }

    #endregion

    #region public method

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="userCurrentQuest">現在挑戦しているクエスト</param>
    /// <param name="userCards">編成中のカード</param>
    /// <param name="characterIdHeartsCountMap">キャラクターIDとハートの数のマップ</param>
    /// <param name="assetDictionary">アセット辞書</param>
    public void Initialize(UserCurrentQuest userCurrentQuest, List<UserCard> userCards, Dictionary<string, int> characterIdHeartsCountMap, Dictionary<string, Asset> assetDictionary)
    {
        this.userCurrentQuest = userCurrentQuest;
        // Shared index into the four slot lists; each list needs at least as many entries as
        // userCards.
        int i = 0;
        foreach (var userCard in userCards)
        {
            this.cardIconTextures[i].SetTextureFromAsset(assetDictionary, userCard.IconAssetCode);
            this.heartSprites[i].spriteName = this.GetHeartSpriteName(userCard, characterIdHeartsCountMap);
            // Fill ratio as a float; for example, 30 of 120 points gives a gauge of 0.25 and the
            // label "30/120pt".
            this.loveGauges[i].value = (float)userCard.LovePoint / (float)userCard.MaxLovePoint;
            this.loveRatioLabels[i].text = string.Format("{0}/{1}pt", userCard.LovePoint, userCard.MaxLovePoint);
            i++;
        }
    }

    /// <summary>
    /// Looks up the heart count by the card's character id as a string, so the map must contain
    /// that id. Counts 0 and 3 both give img_heartPart_03, 1 and 2 give parts _01 and _02, and any
    /// other count gives an empty name.
    /// </summary>
    private string GetHeartSpriteName(UserCard userCard, Dictionary<string, int> characterIdHeartsCountMap)
    {
        switch (characterIdHeartsCountMap[userCard.CharacterId.ToString()])
        {
            case 0:
                return "img_heartPart_03";
            case 1:
                return "img_heartPart_01";
            case 2:
                return "img_heartPart_02";
            case 3:
                return "img_heartPart_03";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// クエスト離脱ボタン押下
    /// </summary>
    public void OnClickStopQuestButton()
    {
        // Stopping only switches to My Page; unlike retiring, it sends no request.
        if( TutorialConductor.IsPassedCheckPoint( TutorialConductor.CheckPointType.Quest ) )
        {
            // マイページに戻る
            AppApplication.SwitchController<MyPageController>();
        }
        else
        {
            // チュートリアル中なので離脱できない
            this.ParentController().ShowDialogView(AppLocalization.Dictionary.QuestMenuInTutorialMessage);
        }
    }

    /// <summary>
    /// 指令書ボタン
    /// </summary>
    public void OnClickMissionButton()
    {
        this.OnClickMissionButtonAction();
    }

    /// <summary>
    /// クエストイベントボタン
    /// </summary>
    public void OnClickEventButton()
    {
        // Same precondition as the mission action: the handler must be assigned.
        this.OnClickEventButtonAction();
    }

    /// <summary>
    /// クエスト撤退ボタン
    /// </summary>
    public void OnClickRetireQuestButton()
    {
        if (TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Quest))
        {
            string message = string.Empty;
            // With no effective items (null or empty) the plain confirmation is used; otherwise a
            // warning that mentions items is shown.
            if (ListUtil.IsNullOrEmpty(this.userCurrentQuest.EffectiveItems))
            {
                message = AppLocalization.Dictionary.QuestRetireConfirmMessage;
            }
            else
            {
                message = AppLocalization.Dictionary.QuestRetireWithItemConfirmMessage;
            }
            this.ParentController().ShowDialogView(message, null, () =>
            {
                // 撤退通信
                var request = new QuestRetireRequest();
                // The screen switches only after the server answers the retire request.
                this.ParentController().CommunicateServer(request, (_res) =>
                {
                    // マイページに戻る
                    AppApplication.SwitchController<MyPageController>();
                });
            }, null, false, true, false);
        }
        else
        {
            // チュートリアル中なので離脱できない
            this.ParentController().ShowDialogView(AppLocalization.Dictionary.QuestMenuInTutorialMessage);
        }
    }

    #endregion

    #region views

    /// <summary>
    /// ビューが開かれた直後の初期化処理
    /// </summary>
    protected override void initialize()
    {
    }

    /// <summary>
    /// ビューが開いた後に呼び出される
    /// </summary>
    protected override void show()
    {
    }

    /// <summary>
    /// ビューが閉じる直前に呼び出される
    /// </summary>
    protected override void close()
    {
    }

    #endregion
}
