/*
 * Runs the card-selection screen for one battle: the player's card buttons, the rival's icons and
 * large card art, a win/lose counter, card and skill info panels, and per-turn animations for the
 * bonus type and turn number. Initialize fills the rival icons and binds each button to three
 * handlers. A first tap selects a button and shows its card; a second tap on the selected button
 * plays the card through the doTurn callback; a long press shows skill details until release.
 * BattleSceneManager calls Show and Hide around each turn, and Show reads the current turn from
 * BattleProcess.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class BattleSelectCardView : MonoBehaviour
{
    class PartsRootNames
    {
        public static readonly string TurnTypeAnimation = "misc-turn_s3_attr";
        public static readonly string TurnNumberAnimation = "misc-turn_s3_txt";
    }

    [SerializeField] SsMotionView turnTypeMotionView = null;
    [SerializeField] SsMotionView turnNumberMotionView = null;
    [SerializeField] GameObject selectCardUI;
    [SerializeField] UILabel userName = null;
    [SerializeField] UILabel rivalUserName = null;
    [SerializeField] List<BattleSelectCardButton> selectCardButtons = null;
    [SerializeField] List<UITexture> rivalCardIcons = null;
    [SerializeField] UITexture cardFullTexture1 = null;
    [SerializeField] UITexture cardFullTexture2 = null;
    [SerializeField] UITexture rivalCardFullTextureDance = null;
    [SerializeField] UITexture rivalCardFullTextureVocal = null;
    [SerializeField] UITexture rivalCardFullTexturePerf = null;
    [SerializeField] Transform cardFullTextureHidePosition = null;
    [SerializeField] Transform cardFullTextureShowPosition = null;
    [SerializeField] Transform rivalCardFullTextureHidePosition = null;
    [SerializeField] Transform rivalCardFullTextureShowPosition = null;
    [SerializeField] BattleWinLoseCounter winLoseCounter = null;
    [SerializeField] BattleCardInfo cardInfo = null;
    [SerializeField] BattleSkillInfo skillInfo = null;
    Dictionary<string, Asset> assetDictionary;

    BattleProcess battleProcess;
    /// <summary>
    /// Whichever of the two player full-art textures is currently showing; ShowCardFullTexture
    /// flips it on each selection.
    /// </summary>
    UITexture currentCardFullTexture;
    GameObject turnTypeAnimationObject;
    GameObject turnNumberAnimationObject;
    /// <summary>
    /// Supplied by BattleSceneManager and called with the card whose already selected button is
    /// tapped again.
    /// </summary>
    System.Action<UserCard> doTurn;

    SsAnimationAsset battleAnimationAsset;

    public List<BattleSelectCardButton> SelectCardButtons 
    {
        get
        {
            return selectCardButtons;
        }
    }

    public void Initialize(BattleProcess battleProcess, SsAnimationAsset battleAnimationAsset, Dictionary<string, Asset> assetDictionary, System.Action<UserCard> doTurn)
    {
        this.battleProcess = battleProcess;
        this.battleAnimationAsset = battleAnimationAsset;
        this.assetDictionary = assetDictionary;
        this.doTurn = doTurn;
        userName.text = Service<UserService>.SharedInstance.User.Name;
        rivalUserName.text = battleProcess.RivalUserName;

        // Starts on the first texture, so the first selection fades it out and shows the card on
        // the second.
        currentCardFullTexture = cardFullTexture1;

        cardInfo.gameObject.SetActive(false);
        skillInfo.gameObject.SetActive(false);

        // セット済みの相手カードの設定
        SetRivalUnitCards(battleProcess.RivalUnit, assetDictionary);
        // カードのボタンの初期化
        InitializeButtons(battleProcess.Unit, assetDictionary);
    }

    /// <summary>
    /// Buttons are paired with cards by position: button i gets unit.UserCards[i], so the unit
    /// needs at least as many cards as there are buttons.
    /// </summary>
    public void InitializeButtons(Unit unit, Dictionary<string, Asset> assetDictionary)
    {
        var index = 0;
        foreach (var selectCardButton in selectCardButtons)
        {
            // ボタンの初期化
            selectCardButton.Initialize(unit.UserCards[index], assetDictionary, (selectButton) =>
            {
                // Tapping the button that is already selected plays the card; it is marked used
                // first, so it stays disabled when the buttons are shown again.
                if (selectButton.IsSelected())
                {
                    // アピールボタンを押した時
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
                    selectButton.UseCard();

                    doTurn(selectButton.UserCard);
                }
                else
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slide);
                    SelectCard(selectButton);
                }
            }, (selectButton) =>
               {
                   // A long press shows the skill panel for this button's card, and releasing
                   // hides it again.
                   skillInfo.gameObject.SetActive(true);
                   skillInfo.Initialize(selectButton.UserCard);
               }, (selectButton) =>
                  {
                      skillInfo.gameObject.SetActive(false);
                  });
            index++;
        }
    }

    public void UseRivalUnitCard(int cardId)
    {
        // Looks up the played card's position in the rival unit and disables the icon at that same
        // position, so the icons must follow the order of RivalUnit.UserCards.
        var useCardIndex = UnitUtil.CardIndex(battleProcess.RivalUnit, cardId);
        rivalCardIcons[useCardIndex].gameObject.GetComponent<UIButton>().isEnabled = false;
    }

    public void Hide()
    {
        HideCardFullTexture();
        HideRivalCardFullTexture();
        HideButtons();
        selectCardUI.gameObject.SetActive(false);
        cardInfo.gameObject.SetActive(false);

        // Turn animations are destroyed here so Show can create new ones for the next turn.
        if (turnTypeAnimationObject != null)
        {
            Destroy(turnTypeAnimationObject);
        }
        if (turnNumberAnimationObject != null)
        {
            Destroy(turnNumberAnimationObject);
        }
    }

    public void Show()
    {
        // Clears any selection from the last turn, so the next tap only selects.
        foreach (var selectCardButton in selectCardButtons)
        {
            selectCardButton.UnSelect();
        }

        // Turn is a zero-based index into BonusIdolTypes and is shown as Turn + 1; for example,
        // Turn 0 plays the animation named 1 with the first turn's bonus type.
        var idolType = battleProcess.BonusIdolTypes[battleProcess.Turn];
        ShowRivalCardFullTexture(idolType);
        ShowButtons();
        selectCardUI.gameObject.SetActive(true);

        var rootPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.TurnTypeAnimation);
        var rootPrefab2 = battleAnimationAsset.GetRootPrefab(PartsRootNames.TurnNumberAnimation);

        // Both turn animations are played once at the same offset with empty completion handlers
        // and kept so that Hide can destroy them.
        turnTypeAnimationObject = turnTypeMotionView.PlayOnce(rootPrefab, GetTurnTypeAnimationName(idolType), new Vector3(0f, 50f, 0f), false, (go) =>
        {
            
        });

        turnNumberAnimationObject = turnNumberMotionView.PlayOnce(rootPrefab2, GetTurnNumberAnimationName(battleProcess.Turn + 1), new Vector3(0f, 50f, 0f), false, (go) =>
        {

        });
    }

    public void UpdateWinLoseCounter(bool win)
    {
        if (win)
        {
            winLoseCounter.Win();
        }
        else
        {
            winLoseCounter.Lose();
        }
    }

    void SetRivalUnitCards(Unit rivalUnit, Dictionary<string, Asset> assetDictionary)
    {
        var index = 0;
        foreach (var userCard in rivalUnit.UserCards)
        {
            // Each rival card's icon asset code must be present in the dictionary, because it is
            // indexed directly.
            rivalCardIcons[index].SetTexture(assetDictionary[userCard.IconAssetCode].MainAsset as Texture2D);
            index++;
        }
    }

    void HideButtons()
    {
        foreach (var button in selectCardButtons)
        {
            button.Hide();
        }
    }

    void ShowButtons()
    {
        foreach (var button in selectCardButtons)
        {
            button.Show();
        }
    }

    void SelectCard(BattleSelectCardButton button)
    {
        foreach (var selectCardButton in selectCardButtons)
        {
            selectCardButton.UnSelect();
        }
        // Only one button stays raised, because all are lowered before the chosen one is selected.
        button.Select();
        cardInfo.gameObject.SetActive(true);
        cardInfo.Initialize(button.UserCard);
        ShowCardFullTexture(button.UserCard);
    }

    void ShowCardFullTexture(UserCard userCard)
    {
        // Fades the current texture out over 0.2 s, switches to the other one and fades it in with
        // the new card art, so changing selection cross-fades.
        TweenAlpha.Begin(currentCardFullTexture.gameObject, 0.2f, 0f);

        if (currentCardFullTexture == cardFullTexture1)
        {
            currentCardFullTexture = cardFullTexture2;
        }
        else
        {
            currentCardFullTexture = cardFullTexture1;
        }

        currentCardFullTexture.SetTexture(assetDictionary[userCard.TransparentFullAssetCode].MainAsset as Texture2D);
        currentCardFullTexture.gameObject.SetActive(true);

        TweenAlpha.Begin(currentCardFullTexture.gameObject, 0.2f, 1f);
    }

    void ShowRivalCardFullTexture(IdolType bonusIdolType)
    {
        // Dance is the default for any type not listed below.
        UITexture cardFullTexture = rivalCardFullTextureDance;
        switch (bonusIdolType)
        {
            case IdolType.Dance:
                cardFullTexture = rivalCardFullTextureDance;
                break;
            case IdolType.Vocal:
                cardFullTexture = rivalCardFullTextureVocal;
                break;
            case IdolType.Perf:
                cardFullTexture = rivalCardFullTexturePerf;
                break;
        }

        cardFullTexture.gameObject.SetActive(true);

        TweenAlpha.Begin(cardFullTexture.gameObject, 0.2f, 1f);
    }

    void HideCardFullTexture()
    {
        cardFullTexture1.gameObject.SetActive(false);
        cardFullTexture2.gameObject.SetActive(false);
    }

    void HideRivalCardFullTexture()
    {
        rivalCardFullTextureDance.gameObject.SetActive(false);
        rivalCardFullTextureVocal.gameObject.SetActive(false);
        rivalCardFullTexturePerf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps the bonus type to the animation name inside the turn-type root, falling back to da.
    /// </summary>
    string GetTurnTypeAnimationName(IdolType idolType)
    {
        switch (idolType)
        {
            case IdolType.Dance:
                return "da";
            case IdolType.Vocal:
                return "vo";
            case IdolType.Perf:
                return "pf";
        }
        return "da";
    }

    /// <summary>
    /// The turn-number animation is named by the number itself.
    /// </summary>
    string GetTurnNumberAnimationName(int turnCount)
    {
        return turnCount.ToString();
    }
}
