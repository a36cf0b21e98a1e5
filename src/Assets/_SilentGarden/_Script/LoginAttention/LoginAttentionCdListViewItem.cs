/*
 * Fills a fixed set of serialized slots with login attentions by matching index. Every slot is
 * hidden first, and only slots with a matching attention are bound and shown; attentions beyond
 * the slot count are not displayed. Published attentions become clickable buttons that report
 * themselves through the callback. Unpublished ones stay unclickable, and their click sound is
 * turned off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginAttentionCdListViewItem : MonoBehaviour
{
    [SerializeField]
    private List<LoginAttentionViewModel> loginAttentionViewModels;

    private List<LoginAttention> loginAttentions;

    private Action<LoginAttention> onClickLoginAttention;

    public void Initialize(List<LoginAttention> loginAttentions, Dictionary<string, Asset> assetDictionary, Action<LoginAttention> onClickLoginAttention)
    {
        this.loginAttentions = loginAttentions;
        this.onClickLoginAttention = onClickLoginAttention;

        foreach (var loginAttentionViewModel in loginAttentionViewModels)
        {
            GameKit.UIUtil.TrySetActive(loginAttentionViewModel, false);
        }

        var index = 0;
        foreach (var loginAttentionViewModel in loginAttentionViewModels)
        {
            if (loginAttentions.IsIndexInside(index))
            {
                var loginAttention = loginAttentions[index];
                loginAttentionViewModel.BindEntityToView(assetDictionary, loginAttention);
                GameKit.UIUtil.TrySetActive(loginAttentionViewModel, true);

                if (loginAttention.IsPublished)
                {
                    var clickEvent = ComponentUtil.GetComponent<TouchEventListener>(loginAttentionViewModel.gameObject);
                    // The handler is added with +=, so every Initialize call on the same slot adds
                    // another handler.
                    clickEvent.onClick += (_go, _pos) =>
                    {
                        OnClickLoginAttention(loginAttention);
                    };

                    loginAttentionViewModel.gameObject.AddComponent<ButtonEffectFunction>();
                }
                else
                {
                    loginAttentionViewModel.GetComponent<PlayAudio>().Type = PlayAudio.AudioType.None;
                }
            }
            ++index;
        }
    }

    private void OnClickLoginAttention(LoginAttention loginAttention)
    {
        if(loginAttention == null) { return; }

        if (onClickLoginAttention != null)
        {
            onClickLoginAttention(loginAttention);
        }
    }
}
