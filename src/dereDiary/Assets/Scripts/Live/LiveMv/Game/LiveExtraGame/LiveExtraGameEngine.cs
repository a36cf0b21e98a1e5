/*
 * Runs the extra mini-game. Initialize wires the roulette, timer, bonus gauge, stage and auto
 * button, and routes screen presses to DoTurn. PlayOpening chains an optional bonus view and a
 * start view, and StartGame begins the turn loop. Each turn spins the roulette until a press
 * (DoTurn) or the timer (OnTimeUp) stops it. A card not hit before counts as a success and shows
 * its character, while a repeat or a timeout shows a miss. After one turn per card, FinishGame
 * shows the results and waits for a tap before passing the hit card ids to onFinishGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;


public class LiveExtraGameEngine : MonoBehaviour
{
    [SerializeField]
    TouchEventListener touchEventListener;
    [SerializeField]
    LiveExtraGameStage gameStage;
    [SerializeField]
    LiveExtraGameTimer timer;
    [SerializeField]
    LiveExtraGameRoulette roulette;
    [SerializeField]
    LiveExtraGameBonusGauge bonusGauge;
    [SerializeField]
    LiveExtraGameAutoButton autoButton;
    [SerializeField]
    UITexture characterTexture;
    [SerializeField]
    UITexture screenPlaceHolder;
    [SerializeField]
    UITexture perfectTexture;

    private List<UserCard> userCards;
    private bool bonusAppeared;
    private int bonusThreshold;
    private Dictionary<string, Asset> assetDictionary;
    private Action<List<int>> onFinishGame;

    /// <summary>
    /// 0 before StartGame, then the current turn number; it reaches userCards.Count + 1 when the
    /// game ends, and IsStarted and IsFinished are both derived from it.
    /// </summary>
    private int turnCount;
    /// <summary>
    /// Card ids hit so far, passed to the roulette each turn and handed to onFinishGame; DoTurn
    /// adds only ids not already present, so it holds no duplicates.
    /// </summary>
    private List<int> successedCardIds;
    private SsAnimationAsset liveExtraGameAnimationAsset;

    private PlainView autoModeView;
    private ActionChainManager openingActionChain;
    private FocusGrayView openingGrayView;
    private LiveExtraGameBonusView bonusView;
    private LiveExtraGameStartView startView;

    public void Initialize
        (
            List<UserCard> userCards,
            bool bonusAppeared,
            int bonusThreshold,
            Dictionary<string, Asset> assetDictionary,
            SsAnimationAsset liveExtraGameAnimationAsset,
            Action<List<int>> onFinishGame,
            Action completion
        )
    {
        this.userCards = userCards;
        this.bonusAppeared = bonusAppeared;
        this.bonusThreshold = bonusThreshold;
        this.assetDictionary = assetDictionary;
        this.successedCardIds = new List<int>();
        this.liveExtraGameAnimationAsset = liveExtraGameAnimationAsset;
        this.onFinishGame = onFinishGame;

        roulette.Initialize(userCards, assetDictionary);
        timer.Initialize(4, OnTimeUp);
        bonusGauge.Initialize(userCards, assetDictionary, liveExtraGameAnimationAsset, bonusAppeared, bonusThreshold);
        gameStage.Initialize(userCards, assetDictionary, liveExtraGameAnimationAsset, completion);
        autoButton.Initialize(liveExtraGameAnimationAsset);
        autoButton.OnClickAutoButton += PlayAuto;
        // The first-play pref defaults to true, so until it is cleared the auto button is
        // disabled.
        var firtPlay = PrefUtil.GetBool(LiveExtraGameController.FirstPlayPrefKey, true);
        if (firtPlay)
        {
            autoButton.Disable();
        }

        // The timer stays hidden until StartGame shows it.
        GameKit.UIUtil.TrySetActive(timer, false);
        // Only the press-down edge (state true) starts a turn; DoTurn itself ignores presses while
        // the roulette is not rolling.
        touchEventListener.onPress = (_go, _position, _state) =>
        {
            if (_state)
            {
                DoTurn();
            }
        };
    }

    public void PlayOpening(Action completion)
    {
        openingActionChain = ActionChainManager.Create(gameObject);
        openingGrayView = this.ParentController().AddView<FocusGrayView>(FocusGrayView.Prefab, LayerDefine.LayerDepth.GameLayerL10);

        // The bonus step uses the completion form of Add, so the chain waits until the bonus view
        // closes; the null check stops a second close or completion if PlayAuto already closed it.
        if (bonusAppeared)
        {
            openingActionChain.Add(_completion =>
            {
                bonusView = this.ParentController().PresentModalView<LiveExtraGameBonusView>(LiveExtraGameBonusView.Prefab, LayerDefine.LayerDepth.UILayerL8);
                bonusView.Initialize(bonusGauge, bonusThreshold, liveExtraGameAnimationAsset, assetDictionary, () =>
                {
                    if (bonusView != null)
                    {
                        bonusView.Close();
                        bonusView = null;
                        _completion();
                    }
                });
            });
        }

        openingActionChain.Add(() =>
        {
            // The first callback closes the gray overlay; the second closes the start view and
            // reports the opening as done.
            startView = this.ParentController().PresentModalView<LiveExtraGameStartView>(PlainView.Prefab, LayerDefine.LayerDepth.UILayerL8);
            startView.Initialize(liveExtraGameAnimationAsset, assetDictionary, () =>
            {
                if (openingGrayView != null)
                {
                    openingGrayView.Close();
                    openingGrayView = null;
                }
            }, () =>
            {
                if (startView != null)
                {
                    startView.Close();
                    startView = null;
                    completion();
                }
            });
        }
        );

        openingActionChain.Execute();
    }

    public void StartGame()
    {
        // A second call after turns began would otherwise advance turnCount again.
        if (IsStarted()) return;

        GameKit.UIUtil.TrySetActive(timer, true);
        GameKit.UIUtil.TrySetActive(characterTexture, true);
        GameKit.UIUtil.TrySetActive(screenPlaceHolder, false);
        GameKit.UIUtil.TrySetActive(perfectTexture, false);
        StartNextTurn();
    }

    private void StartNextTurn()
    {
        // Once finished, later calls (for example a delayed Invoke) must not push turnCount
        // further.
        if (IsFinished()) return;
        turnCount++;

        // With 3 cards, turns 1 to 3 are played; the call that moves turnCount from 3 to 4
        // finishes the game instead of rolling.
        if (IsFinished())
        {
            FinishGame();
        }
        else
        {
            var actionchain = ActionChainManager.Create(gameObject);
            var firstPlay = PrefUtil.GetBool(LiveExtraGameController.FirstPlayPrefKey, true);
            // On first play, tutorial popups are chained in before the roulette starts on turns 2
            // and 3.
            if (firstPlay)
            {
                switch (turnCount)
                {
                    case 2:
                        actionchain.Add(_completion =>
                        {
                            TutorialConductor.ViewPopup(this.ParentController(), TutorialPopupTaskHolder.TaskType.LiveExtraGame1_3, assetDictionary, _completion);
                        });
                        break;
                    case 3:
                        actionchain.Add(_completion =>
                        {
                            TutorialConductor.ViewPopup(this.ParentController(), TutorialPopupTaskHolder.TaskType.LiveExtraGame1_4, assetDictionary, _completion);
                        });
                        break;
                }
            }
            actionchain.Add(() =>
            {
                roulette.StartRoll(successedCardIds);
                timer.StartTimer();
            });
            actionchain.Execute();
        }
    }

    public void DoTurn()
    {
        if (!IsInTurn()) return;

        // Stopping the roulette first fixes CurrentCardId on the landed card and clears Rolling,
        // so further presses are ignored until the next turn.
        roulette.StopRoll();
        timer.StopTimer();

        var cardId = roulette.CurrentCardId;

        var actionChain = ActionChainManager.Create(gameObject);

        // Landing on an already-hit card is a miss; the 0.5 wait matches the delay OnTimeUp uses
        // before the next turn.
        if (successedCardIds.Contains(cardId))
        {
            actionChain.Add(() =>
            {
                gameStage.ShowMissEffect(turnCount);
            });
            actionChain.Wait(0.5f); ;
        }
        else
        {
            // On a new hit, the next turn waits until the stage finishes showing the character.
            actionChain.Add(_completion =>
            {
                successedCardIds.Add(cardId);
                bonusGauge.AddSuccess(cardId);
                gameStage.ShowSdCharacter(cardId, turnCount, _completion);
            });
        }

        actionChain.Add(() =>
        {
            StartNextTurn();
        });

        actionChain.Execute();
    }

    private void FinishGame()
    {
        if (!IsFinished()) return;

        GameKit.UIUtil.TrySetActive(characterTexture, false);
        GameKit.UIUtil.TrySetActive(screenPlaceHolder, true);
        HideUI();
        gameStage.PlayResultMotions();
        // A perfect result is shown when the number of hits equals the number of cards.
        if (successedCardIds.Count == userCards.Count)
        {
            GameKit.UIUtil.TrySetActive(perfectTexture, true);
            gameStage.ShowConfettiEffect();
        }

        if (autoModeView != null)
        {
            autoModeView.Close();
        }

        // The modal acts as a full-screen tap target; the tap stops sound effects and reports the
        // hit ids.
        var view = this.ParentController().PresentModalView<PlainView>(PlainView.Prefab);
        var touchEventListener = ComponentUtil.GetComponent<TouchEventListener>(view.Layer.gameObject);
        touchEventListener.onClick = (_go, _position) =>
        {
            view.Close();
            Service<AudioPlayService>.SharedInstance.Stop(AudioPlayService.AudioLayerType.SE);
            onFinishGame(successedCardIds);
        };
    }

    public bool IsStarted()
    {
        return turnCount > 0;
    }

    public bool IsFinished()
    {
        // With 5 cards, the game counts as finished only at turnCount 6, after all five turns.
        return turnCount > userCards.Count;
    }

    public bool IsInTurn()
    {
        return roulette.Rolling;
    }

    public void PlayAuto()
    {
        if (IsFinished()) return;

        // Auto mode cancels the opening chain and closes any opening views, so play can start at
        // once from any point in the opening.
        if (openingActionChain != null)
        {
            openingActionChain.Disable();
            openingActionChain = null;
        }
        if (openingGrayView != null)
        {
            openingGrayView.Close();
            openingGrayView = null;
        }
        if (bonusView != null)
        {
            bonusView.Close();
            bonusView = null;
        }
        if (startView != null)
        {
            startView.Close();
            startView = null;
        }

        GameKit.UIUtil.TrySetActive(timer, false);

        // autoModeView is kept so FinishGame can close it when the game ends.
        autoModeView = this.ParentController().PresentModalView<PlainView>(PlainView.Prefab);
        var touchEventListener = ComponentUtil.GetComponent<TouchEventListener>(autoModeView.Layer.gameObject);

        // Once the gauge icons are shown, the game starts if needed and the auto player takes over
        // turns on a roulette running at doubled speed.
        bonusGauge.ShowIcons(() =>
        {
            if (!IsStarted())
            {
                StartGame();
            }

            var autoPlayer = NGUITools.AddMissingComponent<LiveExtraGameAutoPlayer>(gameObject);
            autoPlayer.StartAutoPlay(this, roulette);
            roulette.Speed = 2f;
        });
    }

    private void OnTimeUp()
    {
        // A timeout is scored like a miss, and no card is recorded.
        roulette.StopRoll();
        gameStage.ShowMissEffect(turnCount);
        // Invoke looks the method up by name, so this string must match the method name
        // StartNextTurn.
        Invoke("StartNextTurn", 0.5f);
    }

    private void HideUI()
    {
        GameKit.UIUtil.TrySetActive(timer, false);
        autoButton.Hide();
        bonusGauge.Hide();
    }
}
