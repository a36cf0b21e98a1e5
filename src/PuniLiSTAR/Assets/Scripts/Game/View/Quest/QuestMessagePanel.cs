/*
 * Plays a list of lesson actions as scrolling messages in a window. StartActions opens the window,
 * runs the first action and arms a tap listener that calls OnClickButton to advance. Each DoAction
 * step fires caller-supplied callbacks for fever, trust or character motion, then queues its
 * message on a short delayed chain, so the label appears slightly after the tap. At most three
 * labels are kept, the oldest dropped as new ones slide in. Once every message has been shown, the
 * next tap closes the window and calls completion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// クエスト画面でのアクション時メッセージパネル
/// </summary>
public class QuestMessagePanel : MonoBehaviour
{
    #region member

    [SerializeField]
    private GameObject window;

    [SerializeField]
    private GameObject tapEventListener;

    [SerializeField]
    private UILabel messageLabelPrefab;

    [SerializeField]
    private UISprite feverMessagePrefab;

    /// <summary>
    /// Position of the first label; each later slot sits messageLabelPostionDiff lower.
    /// </summary>
    private Vector3 topMessageLabelPosition = new Vector3(-285, 59, 0);

    private Vector3 messageLabelPostionDiff = new Vector3(0, 36, 0);

    /// <summary>
    /// Position of the fever icon relative to the label it is attached to.
    /// </summary>
    private Vector3 feverMessagePositionDiff = new Vector3(-120, 5, 0);

    /// <summary>
    /// Index of the next action to run; it advances as soon as the step starts, unlike
    /// shownMessageCount.
    /// </summary>
    private int currentActionIndex = 0;

    private List<QuestLessonAction> lessonActions;

    private TouchEventListenerPerInterval fastForward;

    private Action completion;

    /// <summary>
    /// メッセージウィンドウのアニメーション時間
    /// </summary>
    private static readonly float messageWindowAnimationDuration = 0.1667f;

    /// <summary>
    /// メッセージを自動でスキップする間隔
    /// </summary>
    private static readonly float messageWindowAutoSkipInterval = 0.1f;

    /// <summary>
    /// メッセージウィンドウの自動スキップを開始するまでの時間
    /// </summary>
    private static readonly float messageWindowAutoSkipStartInterval = 0.15f;

    private List<UILabel> messageLabels;

    private int maxMessageLabelsCount = 3;

    /// <summary>
    /// Counts labels actually created; the chain creates them 0.1 s after the step, so this can lag
    /// behind currentActionIndex.
    /// </summary>
    private int shownMessageCount = 0;

    #endregion

    #region property

    /// <summary>
    /// スタートキャラクターモーション
    /// </summary>
    public Action StartCharacterMotion { get; set; }

    /// <summary>
    /// フィーバー開始
    /// </summary>
    /// <returns>The fever.</returns>
    public Action<Action> StartFever { get; set; }

    /// <summary>
    /// フィーバーポイント更新
    /// </summary>
    /// <returns>The fever point.</returns>
    public Action UpdateFeverPoint { get; set; }

    /// <summary>
    /// フィーバー終了
    /// </summary>
    /// <returns>The fever.</returns>
    public Action<Action> FinishFever { get; set; }

    /// <summary>
    /// 絆ポイント更新
    /// </summary>
    /// <returns>The trust.</returns>
    public Action UpdateTrust { get; set; }

    #endregion

    #region public method

    public void StartActions(List<QuestLessonAction> lessonActions, Action completion)
    {
        // An empty list completes at once without opening the window or arming the listener.
        if (lessonActions.Count == 0)
        {
            completion();
            return;
        }

        this.shownMessageCount = 0;

        this.lessonActions = lessonActions;
        this.completion = completion;

        this.messageLabels = new List<UILabel>();
        this.currentActionIndex = 0;

        fastForward = ComponentUtil.GetComponent<TouchEventListenerPerInterval>(tapEventListener);
        // The tap listener is set up with the auto-skip start delay and repeat interval, and it
        // calls OnClickButton to advance.
        fastForward.Initialize(messageWindowAutoSkipStartInterval, messageWindowAutoSkipInterval, OnClickButton);

        window.SetActive(true);
        // The first action runs immediately; later ones run on taps.
        this.DoAction();
        this.tapEventListener.GetComponent<Collider>().enabled = true;
        // Animates the window from 0 to 1 over the open duration.
        TweenSY
            .Add(window.gameObject, messageWindowAnimationDuration, 1f)
            .From(0f).Then(() => { });
    }

    /// <summary>
    /// クリック時のコールバック
    /// </summary>
    public void OnClickButton()
    {
        this.DoAction();
    }

    /// <summary>
    /// 現在のアクションに従って処理を行う
    /// </summary>
    private void DoAction()
    {
        // When every message is on screen, this tap closes the panel instead of advancing.
        if (this.shownMessageCount >= this.lessonActions.Count)
        {
            this.FinishActions();
            return;
        }
        // Taps made after the last step started but before its message appeared do nothing.
        if (this.currentActionIndex >= this.lessonActions.Count)
        {
            return;
        }

        var action = this.lessonActions[this.currentActionIndex];

        // The action at index 1 triggers the character motion instead of its type effects; its
        // message is still shown below.
        if(currentActionIndex == 1)
        {
            StartCharacterMotion();
        }
        // 先に画面更新を行ってからメッセージ出力
        else
        {
            switch (action.Type)
            {
                case QuestLessonAction.LessonActionType.FeverStart:
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                    this.UpdateFeverPoint();
                    this.DisableButtons();
                    // Buttons and the tap listener stay disabled until the fever animation reports
                    // completion, so taps can't advance past it.
                    this.StartFever(() =>
                    {
                        this.EnableButtons();
                    });
                    break;
                case QuestLessonAction.LessonActionType.FeverPoint:
                    this.UpdateFeverPoint();
                    break;
                case QuestLessonAction.LessonActionType.FeverFinish:
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                    this.UpdateFeverPoint();
                    this.DisableButtons();
                    this.FinishFever(() =>
                    {
                        this.EnableButtons();
                    });
                    break;
                case QuestLessonAction.LessonActionType.Trust:
                    this.UpdateTrust();
                    break;
                default:
                    break;
            }
        }

        // A FeverJewel message gets a fever sprite attached as a child of its label.
        if (action.Type == QuestLessonAction.LessonActionType.FeverJewel)
        {
            // フィーバー要素消滅

            this.ShowMessage(action, (_go) =>
            {
                var feverMessage = GameObjectUtil.CreateGameObject(this.feverMessagePrefab.gameObject, _go);
                feverMessage.transform.localPosition = feverMessagePositionDiff;
            });
        }
        else
        {
            this.ShowMessage(action);
        }

        currentActionIndex++;
    }

    /// <summary>
    /// Disables the tap listener and every UIButton under this panel.
    /// </summary>
    private void DisableButtons()
    {
        fastForward.Disable();
        foreach (var button in this.transform.GetComponentsInChildren<UIButton>())
        {
            button.isEnabled = false;
        }
    }

    private void EnableButtons()
    {
        fastForward.Enable();
        foreach (var button in this.transform.GetComponentsInChildren<UIButton>())
        {
            button.isEnabled = true;
        }
    }

    /// <summary>
    /// Disables input, destroys the labels and fades the window out; completion runs only after the
    /// fade ends and the window is hidden.
    /// </summary>
    private void FinishActions()
    {
        this.DisableButtons();
        foreach (var label in this.messageLabels)
        {
            Destroy(label.gameObject);
        }
        this.tapEventListener.GetComponent<Collider>().enabled = false;
        TweenSY
            .Add(window.gameObject, messageWindowAnimationDuration, 0f)
            .From(1f).Then(() =>
        {
            window.SetActive(false);
            this.completion();
        });
    }

    private void ShowMessage(QuestLessonAction action, Action<GameObject> onShownMessage = null)
    {
        // A new chain is made for each message: shift existing labels, wait 0.1 s, then add the
        // new label.
        var actionChainManager = ActionChainManager.Create(gameObject);
        actionChainManager.Add(() =>
        {
            this.MoveLabels();
        });
        actionChainManager.Wait(0.1f);
        actionChainManager.Add(() =>
        {
            var messageObject = GameObjectUtil.CreateGameObject(this.messageLabelPrefab.gameObject, this.window);
            var messageLabel = messageObject.GetComponent<UILabel>();
            // The new label goes to the slot after the existing ones; with two labels left after
            // the shift, it lands at y = 59 − 36 × 2 = −13.
            messageLabel.transform.localPosition = this.topMessageLabelPosition - this.messageLabelPostionDiff * this.messageLabels.Count;
            messageLabel.text = action.Message;
            this.messageLabels.Add(messageLabel);

            if (onShownMessage != null)
            {
                onShownMessage(messageLabel.gameObject);
            }

            // Counted only once the label exists, which is what the finish check in DoAction
            // relies on.
            this.shownMessageCount++;
        });
        actionChainManager.Execute();
    }

    private void MoveLabels()
    {
        // When three labels are already shown, the oldest (top) one is destroyed first; for
        // example, labels at y 59, 23 and −13 become two labels tweened to 59 and 23.
        if (this.messageLabels.Count >= this.maxMessageLabelsCount)
        {
            Destroy(this.messageLabels[0].gameObject);
            this.messageLabels.RemoveAt(0);
        }
        int index = 0;
        foreach (var messageLabel in this.messageLabels)
        {
            // Each remaining label slides over 0.1 s to the slot for its new index.
            TweenXYZ.Add(messageLabel.gameObject, 0.1f, this.topMessageLabelPosition - this.messageLabelPostionDiff * index);
            index++;
        }
    }

    #endregion
}
