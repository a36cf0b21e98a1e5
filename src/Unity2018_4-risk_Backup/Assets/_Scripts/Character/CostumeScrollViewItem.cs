/*
 * Scroll item for one costume. It binds the costume to its view model, passes taps to a callback
 * with that costume, and shows ownership through the lock sprite and the tap sound. SetVisible
 * loads or unloads the view model's lazy assets as the item enters or leaves view, but keeps them
 * while the item is marked as worn.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 衣装ScrollViewItem
/// </summary>
public class CostumeScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private CostumeViewModel costumeViewModel;
    [SerializeField]
    private UISprite nowWearing;
    [SerializeField]
    private UISprite lockSprite;

    public Costume Costume
    {
        get { return costumeViewModel.Entity; }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(
        Costume costume, UserCostume userCostume,
        Dictionary<string, Asset> assetMap, System.Action<Costume> onClick)
    {
        TouchEventListener listener = TouchEventListener.Get(gameObject);
        // The callback reads the view model's entity at tap time rather than the costume argument.
        listener.onClick += (_gameObject, _position) =>
        {
            if (onClick != null) onClick(costumeViewModel.Entity);
        };

        costumeViewModel.BindEntityToView(assetMap, costume);

        // Owned costumes hide the lock and ensure a tap sound. Unowned ones leave the lock as it
        // is and lose any PlayAudio, so their taps stay silent.
        if (userCostume != null)
        {
            lockSprite.gameObject.SetActive(false);
            PlayAudio playAudio = gameObject.AddMissingComponent<PlayAudio>();
            playAudio.Type = PlayAudio.AudioType.SmallTransition;
        }
        else
        {
            PlayAudio audio = gameObject.GetComponent<PlayAudio>();
            if (audio)
            {
                Destroy(audio);
            }
        }
    }

    /// <summary>
    /// 着用状態切り替え
    /// </summary>
    public void SetNowWearing(bool isNowWearing)
    {
        nowWearing.SetActive(isNowWearing);
    }

    /// <summary>
    /// 画面外に行った時UIを止める
    /// </summary>
    public void SetVisible(bool state)
    {
        if (state)
        {
            costumeViewModel.LoadLazyAssets();
        }
        else
        {
            // A worn item keeps its assets loaded even while off screen.
            if (nowWearing != null && nowWearing.gameObject.activeSelf)
            {
                return;
            }
            costumeViewModel.UnloadLazyAssets();
        }
    }
}
