/*
 * A list row for a post that binds the post, its user and a card icon. Rows flagged isMyPost in
 * the inspector have an edit mode: the body shifts 48 units left and a delete button appears,
 * which passes the row's post to onDelete. Initialize applies the mode instantly, while
 * SetEditMode animates it. Rows not flagged isMyPost ignore edit mode entirely.
 */
using System.Collections.Generic;
using UnityEngine;
using Uween;

public class PostScrollViewItem : ButtonScrollViewItem
{
    [SerializeField] private PostViewModel postViewModel;
    [SerializeField] private UserViewModel userViewModel;
    [SerializeField] private UITexture cardIcon;
    [SerializeField] private bool isMyPost;
    [SerializeField] private GameObject postBody;
    [SerializeField] private UIButton deleteButton;
    private Post post = null;

    private Dictionary<string, Asset> assetMap;

    private System.Action<Post> onDelete;

    /// <summary>
    /// The slide takes 0.3 seconds between body X positions 0 (normal) and -48 (edit).
    /// </summary>
    private static readonly float easingDuration = 0.3f;
    private static readonly float postBodyNormalModePositionX = 0.0f;
    private static readonly float postBodyEditModePositionX = -48f;

    /// <summary>
    /// editMode defaults to false. onDelete is optional, and the delete button then does nothing.
    /// </summary>
    public void Initialize(Post post, User user, Card card, Dictionary<string, Asset> assetMap, System.Action<Post> onDelete = null, bool editMode = false)
    {
        this.post = post;
        this.onDelete = onDelete;
        postViewModel.BindEntityToView(assetMap, post);
        userViewModel.BindEntityToView(user);
        cardIcon.SetTextureFromAsset(assetMap, card.IconAssetCode);

        if (this.isMyPost)
        {
            if (editMode)
            {
                // The two-argument Vector3 sets Z to 0 and keeps the current Y.
                this.postBody.transform.localPosition = new Vector3(postBodyEditModePositionX, this.postBody.transform.localPosition.y);
                deleteButton.gameObject.SetActive(true);
            }
            else
            {
                this.postBody.transform.localPosition = new Vector3(postBodyNormalModePositionX, this.postBody.transform.localPosition.y);
                deleteButton.gameObject.SetActive(false);
            }
        }
    }

    public void SetEditMode(bool editMode)
    {
        if (isMyPost)
        {
            if (editMode)
            {
                // Entering edit mode shows the delete button only after the slide completes.
                // Leaving it hides the button before the slide starts.
                TweenX.Add(this.postBody, easingDuration, postBodyEditModePositionX).EaseOutSine().Then(() =>
                {
                    deleteButton.gameObject.SetActive(true);
                });
            }
            else
            {
                deleteButton.gameObject.SetActive(false);
                TweenX.Add(this.postBody, easingDuration, postBodyNormalModePositionX).EaseOutSine();
            }
        }
    }

    public void OnClickDeleteButton()
    {
        if (onDelete != null)
        {
            onDelete(post);
        }
    }
}
