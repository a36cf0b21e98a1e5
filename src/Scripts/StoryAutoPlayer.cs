/*
 * Advances a story automatically while Doing is true. Each frame, once the controller reports the
 * current paragraph complete, it schedules a single delayed OnClickNext through an
 * ActionChainManager on this object. If the paragraph stops being complete before the delay ends,
 * the pending advance is cancelled. GetWaitTime picks the delay. Initialize must supply the
 * controller before Update does anything.
 */
using UnityEngine;
using GameKit;

public class StoryAutoPlayer : MonoBehaviour
{
    private static readonly float DelayFirst = 0.5f;

    private static readonly float DelayNormal = 3.5f;
    /// <summary>
    /// This many seconds are added to DelayNormal for each character of the message text.
    /// </summary>
    private static readonly float DelayTextLengthRate = 0.06f;

    private static readonly float DelayNormalFullVoice = 0.5f;
    private static readonly float DelayStill = 2.5f;

    private StoryController controller;

    private bool doing;

    public bool Doing
    {
        get
        {
            return this.doing;
        }
        set
        {
            this.doing = value;
            // Turning auto play on marks the next scheduled wait as the first one, so it uses the
            // short DelayFirst.
            if (this.doing)
            {
                this.isFirstUpdateInAutoPlay = true;
            }
            else
            {
                // Turning auto play off cancels any advance that is still waiting.
                if (this.manager != null)
                {
                    this.manager.Disable();
                    Destroy(this.manager);
                    this.manager = null;
                }
            }
        }
    }

    private bool isFirstUpdateInAutoPlay;

    private ActionChainManager manager;

    public void Initialize(StoryController controller)
    {
        this.controller = controller;
        this.isFirstUpdateInAutoPlay = true;
    }

    void Update()
    {
        if (this.controller == null || !this.doing)
        {
            return;
        }

        // A pending advance is dropped when the paragraph is no longer complete, so a stale timer
        // cannot skip the new paragraph.
        if (this.manager != null && !this.controller.IsParagraphComplete())
        {
            this.manager.Disable();
            Destroy(this.manager);
            this.manager = null;
            return;
        }

        if (this.manager == null && this.controller.IsParagraphComplete())
        {
            this.manager = ActionChainManager.Create(this.gameObject);
            this.manager.Wait(this.GetWaitTime());
            // Doing is checked again because auto play may have been switched off during the wait.
            // Clearing manager lets the next completed paragraph schedule a fresh wait.
            this.manager.Add(() => {
                if (this.doing)
                {
                    this.controller.OnClickNext();
                }

                this.manager = null;
            });
            this.manager.Execute();
        }

        // The flag is cleared after the first auto play frame whether or not a wait was scheduled.
        // DelayFirst therefore applies only if the paragraph is already complete on that frame,
        // since GetWaitTime above reads the flag before it is cleared.
        if (this.isFirstUpdateInAutoPlay)
        {
            this.isFirstUpdateInAutoPlay = false;
        }
    }

    /// <summary>
    /// Checks run in priority order: the first wait gives 0.5s, a changed still image gives 2.5s, a
    /// story with full voice gives 0.5s, and otherwise the delay scales with text length.
    /// </summary>
    private float GetWaitTime()
    {
        if (this.isFirstUpdateInAutoPlay)
        {
            return DelayFirst;
        }

        if (this.controller.IsChangedStillCurrentParagraph())
        {
            return DelayStill;
        }

        if (this.controller.Story != null
            && this.controller.Story.SelectableDownloadVoice
            && !this.controller.IsWithoutVoice)
        {
            return DelayNormalFullVoice;
        }

        var paragraph = this.controller.GetCurrentParagraph();
        if (paragraph != null && paragraph.Message != null && paragraph.Message.Text != null)
        {
            // For example, a 50-character message gives 3.5 + 50 × 0.06 = 6.5 seconds.
            return DelayNormal + paragraph.Message.Text.Length * DelayTextLengthRate;
        }

        return DelayNormal;
    }
}
