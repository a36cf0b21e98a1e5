/*
 * Drives one battle scene from start to finish by chaining views through completion callbacks.
 * Initialize wires the card selection view to DoTurn and creates the turn view; StartBattle plays
 * the title, then the opening, and shows card selection only if the battle has not already ended.
 * Each played card goes through DoTurn, which asks BattleProcess for the result, hides selection,
 * animates the turn, then returns to selection or finishes. FinishBattle closes the remaining
 * views and plays the result before raising OnFinishBatle. Initialize must run first, since every
 * later step reads the fields it sets.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class BattleSceneManager : MonoBehaviour
{
    /// <summary>
    /// Fallback SpriteStudio root names, used when no event grade is set or the grade's own
    /// animation name yields no root prefab.
    /// </summary>
    class PartsRootNames
    {
        public static readonly string Background = "misc-background";
        public static readonly string BackgroundSelectScene = "misc-background_selectScene";
    }

    [SerializeField] GKUILayer uiLayer = null;
    [SerializeField] SsMotionView backgroundView = null;
    [SerializeField] BattleSelectCardView selectCardView = null;
    [SerializeField] GameObject skipButton = null;
    [SerializeField] GameObject progressButton = null;
    Dictionary<string, Asset> assetDictionary;

    BattleProcess battleProcess;
    DrefesEventGrade drefesEventGrade;
    /// <summary>
    /// Holds the currently looping background; each swap destroys the previous object before
    /// starting the next one.
    /// </summary>
    GameObject backgroundAnimationObject;
    BattleTitleView titleView;
    BattleOpeningView openingView;
    BattleTurnView turnView;
    BattleResultView resultView;

    SsAnimationAsset battleAnimationAsset;

    public UIButton SkipButton
    {
        // Fetched from the skip button object on every access rather than cached.
        get { return skipButton.GetComponent<UIButton>(); }
    }

    /// <summary>
    /// Raised from the result animation's completion and invoked directly, so the owner assigns it
    /// before the battle can finish.
    /// </summary>
    public System.Action OnFinishBatle { get; set; }

    public void Initialize(BattleProcess battleProcess, DrefesEventGrade drefesEventGrade, Dictionary<string, Asset> assetDictionary, SsAnimationAsset battleAnimationAsset)
    {
        this.battleAnimationAsset = battleAnimationAsset;
        
        this.battleProcess = battleProcess;
        this.drefesEventGrade = drefesEventGrade;
        this.assetDictionary = assetDictionary;

        // DoTurn is passed as the callback the selection view calls with the chosen card, which is
        // how a tap on a card button reaches BattleProcess.
        selectCardView.Initialize(battleProcess, battleAnimationAsset, assetDictionary, DoTurn);
        // The turn view is created up front; DoTurn recreates it only after a previous turn has
        // closed and cleared it.
        turnView = this.ParentController().AddView<BattleTurnView>(BattleTurnView.Prefab, LayerDefine.LayerDepth.UILayerL7);
        turnView.Initialize(battleAnimationAsset, assetDictionary);
        GameKit.UIUtil.TrySetActive(progressButton, false);

        // Starts in the non-selection state, so the regular background plays and the card buttons
        // are slid away while the title and opening run.
        HideSelectCardUI();
    }

    public void StartBattle(System.Action completion = null)
    {
        titleView = this.ParentController().AddView<BattleTitleView>(BattleTitleView.Prefab, LayerDefine.LayerDepth.SecondUILayerL1);
        // The opening starts only from the title's completion, and selection only from the
        // opening's, so the three phases never overlap.
        titleView.StartTitle(drefesEventGrade, battleAnimationAsset, () =>
        {
            titleView.Close();
            titleView = null;

            openingView = this.ParentController().AddView<BattleOpeningView>(BattleOpeningView.Prefab, LayerDefine.LayerDepth.SecondUILayerL1);
            openingView.Initialize(battleProcess, assetDictionary, battleAnimationAsset);
            openingView.StartOpening(() =>
            {
                openingView.Close();
                openingView = null;

                // If the battle already ended during the opening, selection is not shown and
                // completion is never called.
                if (!battleProcess.IsBattleEnded())
                {
                    ShowSelectCardUI();

                    if (completion != null)
                    {
                        completion();
                    }
                }
            });
        });
    }

    void DoTurn(UserCard userCard)
    {
        // BattleProcess resolves the turn first; the result supplies both cards and the win flag
        // used by the callbacks below.
        var turnResult = battleProcess.DoTurn(userCard);
        // Disables the rival's icon for the card the rival played this turn.
        selectCardView.UseRivalUnitCard(turnResult.RivalUserCard.CardId);

        HideSelectCardUI();

        if (turnView == null)
        {
            turnView = this.ParentController().AddView<BattleTurnView>(BattleTurnView.Prefab, LayerDefine.LayerDepth.UILayerL7);
        }
        // Re-initialized every turn, including the first, when the view was created in Initialize.
        turnView.Initialize(battleAnimationAsset, assetDictionary);
        turnView.DoTurn(turnResult.UserCard, turnResult.RivalUserCard, assetDictionary, turnResult, () =>
        {
            selectCardView.UpdateWinLoseCounter(turnResult.Win);

            // When another turn can be played, the turn view is closed and cleared so the next
            // DoTurn builds a fresh one; otherwise it stays open until FinishBattle's CloseViews.
            if (battleProcess.CanDoTurn())
            {
                turnView.Close();
                turnView = null;

                ShowSelectCardUI();
            }
            else
            {
                FinishBattle();
            }
        });
    }

    void HideSelectCardUI()
    {
        GameKit.UIUtil.TrySetActive(progressButton, false);

        if (backgroundAnimationObject != null)
        {
            Destroy(backgroundAnimationObject);
        }
        // Uses the event grade's own background when a grade exists and its root resolves, else
        // falls back to the default; for example, a null grade goes straight to the
        // misc-background root.
        Script_SpriteStudio_Root root = null;
        if (drefesEventGrade != null)
        {
            root = battleAnimationAsset.GetRootPrefab(drefesEventGrade.BackgroundAnimationName);
        }
        if (root == null)
        {
            root = battleAnimationAsset.GetRootPrefab(PartsRootNames.Background);
        }
        backgroundAnimationObject = backgroundView.PlayLoop(root, Vector3.zero);

        selectCardView.Hide();
    }

    void ShowSelectCardUI()
    {
        GameKit.UIUtil.TrySetActive(progressButton, true);

        if (backgroundAnimationObject != null)
        {
            Destroy(backgroundAnimationObject);
        }
        // Same lookup as HideSelectCardUI, but with the selection-screen variants of the
        // background.
        Script_SpriteStudio_Root root = null;
        if (drefesEventGrade != null)
        {
            root = battleAnimationAsset.GetRootPrefab(drefesEventGrade.BackgroundSelectAnimationName);
        }
        if (root == null)
        {
            root = battleAnimationAsset.GetRootPrefab(PartsRootNames.BackgroundSelectScene);
        }
        backgroundAnimationObject = backgroundView.PlayLoop(root, Vector3.zero);

        selectCardView.Show();
    }

    void FinishBattle()
    {
        CloseViews();
        // The skip button is switched off before the result plays, so skip cannot be triggered
        // again while the battle is finishing.
        skipButton.gameObject.SetActive(false);

        resultView = this.ParentController().AddView<BattleResultView>(BattleResultView.Prefab, LayerDefine.LayerDepth.UILayerL4);
        resultView.Initialize(battleAnimationAsset);
        // The final win flag and the player's cards are read from BattleProcess after all turns
        // are resolved.
        resultView.PlayResultAnimation(battleProcess.IsWin(), battleProcess.Unit.UserCards, assetDictionary, () =>
        {
            OnFinishBatle();
        });
    }

    public void OnClickSkipButton()
    {
        // Skip acts only while the battle is still running: AutoPlay receives the selection
        // buttons, then the UI is hidden and the result plays at once without turn animations.
        if (!battleProcess.IsBattleEnded())
        {
            battleProcess.AutoPlay(selectCardView.SelectCardButtons);
            HideSelectCardUI();
            FinishBattle();
        }
    }

    void CloseViews()
    {
        if (titleView != null)
        {
            titleView.Close();
        }
        if (openingView != null)
        {
            openingView.Close();
        }
        if (turnView != null)
        {
            turnView.Close();
        }
    }

    /// <summary>
    /// Called from outside once the result has been shown; it also removes the looping background,
    /// which FinishBattle leaves running.
    /// </summary>
    public void CloseResultView()
    {
        if (resultView != null)
        {
            resultView.Close();
        }

        if (backgroundAnimationObject != null)
        {
            Destroy(backgroundAnimationObject);
        }
    }

    public void OnClickConfirmProgressButton()
    {
        // Presents a confirmation modal built from the current BattleProcess and asset table.
        var modalView =  this.ParentController().PresentModalView<BattleConfirmProgressView>(BattleConfirmProgressView.Prefab, LayerDefine.LayerDepth.ModalLayerL1, true, false);
        modalView.Initialize(battleProcess, assetDictionary);
    }
}
