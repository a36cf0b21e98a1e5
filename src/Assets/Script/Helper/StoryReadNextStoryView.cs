/*
 * Asks whether to read the next story straight away. Read, cancel and closing all go through
 * Select, which closes the view once and calls the callback with true only for read.
 */
using System;
using UnityEngine;

/// <summary>
/// ストーリーを読み終えた時に、続けて次のストーリーを読むかを選ぶ
/// </summary>
public class StoryReadNextStoryView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Story/StoryReadNextStoryView"); }
    }

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel subTitle;

    private Action<bool> onSelect;
    /// <summary>
    /// Set by the first Select so later clicks or closes do nothing.
    /// </summary>
    private bool isClosed;

    /// <summary>
    /// 次のストーリーを表示し、選択結果 (読む: true / 読まない: false) を受け取る
    /// </summary>
    public void Initialize(Story nextStory, Action<bool> onSelect)
    {
        this.onSelect = onSelect;
        // With a null story the labels keep their prefab text.
        if (nextStory != null)
        {
            title.TrySetText(nextStory.Title);
            subTitle.TrySetText(nextStory.SubTitle);
        }
    }

    public void OnClickRead()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
        Select(true);
    }

    public void OnClickCancel()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
        Select(false);
    }

    /// <summary>
    /// 選ばずに閉じた時は読まない扱い
    /// </summary>
    public override void Close()
    {
        // Overriding Close routes external or back-button closes through Select, so the callback
        // still gets false.
        Select(false);
    }

    private void Select(bool isReadNextStory)
    {
        // The callback is taken and cleared before the closed check, so it runs at most once.
        var action = onSelect;
        onSelect = null;
        if (isClosed)
        {
            return;
        }
        isClosed = true;
        // base.Close is used here because this class's own Close would re-enter Select.
        base.Close();
        if (action != null)
        {
            action(isReadNextStory);
        }
    }
}
