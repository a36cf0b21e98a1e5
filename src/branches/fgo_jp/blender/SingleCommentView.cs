/// <summary>
/// View that writes one comment string into its label and is loaded from a fixed Resources prefab
/// path.
/// </summary>
public class SingleCommentView : PlainView
{
	[UnityEngine.SerializeField] private UILabel comment;

	public UnityEngine.GameObject Comment;

	public static UnityEngine.GameObject Prefab => UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/SingleCommentView");

	public void Initialize(string comment)
	{
		GameKit.UIUtil.TrySetText(this.comment, comment);
	}
}
