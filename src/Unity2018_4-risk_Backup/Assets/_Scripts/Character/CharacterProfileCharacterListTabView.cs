/*
 * Slides a panel up and down by its own height when this tab is clicked, and swaps the tab sprite
 * and click sound to match the new state. Initialize must run first because it records the closed
 * and open Y positions.
 */
using UnityEngine;

public class CharacterProfileCharacterListTabView : MonoBehaviour
{
    // セーフエリア端末に対応する為の微調整。
    static readonly float diffSafeAreaHeight = 26f;

    [SerializeField]
    UIWidget tweenTarget;
    [SerializeField]
    float moveDuration;

    float closedY;
    float openedY;
    bool isOpen;

    public void Initialize(bool isOpen = false)
    {
        // The current Y is taken as the closed position, so Initialize must be called while the
        // panel sits closed. For example, closed -400 with height 300 gives opened -100, or -74 on
        // a safe-area device.
        closedY = tweenTarget.transform.localPosition.y;
        openedY = closedY + tweenTarget.localSize.y;

        if (DeviceUtil.IsSafeAreaDevice())
        {
            openedY += diffSafeAreaHeight;
        }

        this.isOpen = isOpen;
        // A zero-duration tween snaps straight to the open position.
        if (isOpen) TweenY.Add(tweenTarget.gameObject, 0, openedY);
        NGUITools.AddMissingComponent<PlayAudio>(gameObject);
        UpdateSpriteAndAudio();
    }

    void OnClick()
    {
        if (isOpen)
        {
            Cubic.EaseOutCubic(TweenY.Add(tweenTarget.gameObject, moveDuration, closedY));
        }
        else
        {
            Cubic.EaseOutCubic(TweenY.Add(tweenTarget.gameObject, moveDuration, openedY));
        }

        // The flag flips after the tween starts, so the sprite and sound set next describe the
        // state just reached.
        isOpen = !isOpen;
        UpdateSpriteAndAudio();
    }

    void UpdateSpriteAndAudio()
    {
        if (isOpen)
        {
            GetComponent<UISprite>().spriteName = "tab_profilebottom_close";
            GetComponent<PlayAudio>().Type = PlayAudio.AudioType.OpenModal;
        }
        else
        {
            GetComponent<UISprite>().spriteName = "tab_profilebottom_open";
            GetComponent<PlayAudio>().Type = PlayAudio.AudioType.CloseModal;
        }

    }
}
