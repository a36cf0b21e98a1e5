/*
 * Asks whether to download voice data. The two buttons route through Select, which reports true or
 * false via onSelect and closes through base.Close. Because base.Close skips the Close override,
 * onClose fires only when the dialog is closed some other way.
 */
using UnityEngine;

public class StorySelectDownloadVoiceView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Story/StorySelectDownloadVoiceView"); }
    }

    private System.Action<bool> onSelect;
    private System.Action onClose;

    public void Initialize(System.Action<bool> onSelect, System.Action onClose)
    {
        this.onSelect = onSelect;
        this.onClose = onClose;
    }

    void Select(bool value)
    {
        if (onSelect != null)
        {
            onSelect(value);
        }
        base.Close();
    }

    public override void Close()
    {
        if (onClose != null)
        {
            onClose();
        }
        base.Close();
    }

    public void OnClickDownload()
    {
        Select(true);
    }

    public void OnClickNoDownload()
    {
        Select(false);
    }
}
