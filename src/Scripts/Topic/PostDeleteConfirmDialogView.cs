/*
 * Confirmation dialog that shows a post and, on delete, calls OnDelete and then closes. OnDelete
 * is invoked without a null check, so it must be set before the button can be pressed.
 */
using UnityEngine;

public class PostDeleteConfirmDialogView : TweenView
{
    [SerializeField] private PostViewModel postViewModel;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Topic/PostDeleteConfirmDialogView"); }
    }

    public System.Action OnDelete { get; set; }

    public void SetPost(Post post)
    {
        postViewModel.BindEntityToView(post);
    }

    public void OnClickDelete()
    {
        OnDelete();
        Close();
    }
}
