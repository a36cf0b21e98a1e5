/*
 * Grows the BoxCollider to the UIWidget's size plus ExpandSize, at Start and whenever Expand is
 * called again after a resize.
 */
using UnityEngine;

/// <summary>
/// ボタンの当たり判定 (BoxCollider) をウィジェットの大きさより一回り広げて、押しやすくする
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ColiderExpander : MonoBehaviour
{
	/// <summary>ウィジェットの大きさに足す幅と高さ</summary>
	public Vector2 ExpandSize = new Vector2(20f, 20f);

	void Start()
	{
		Expand();
	}

	/// <summary>
	/// ウィジェットの今の大きさに合わせて当たり判定を広げ直す
	/// </summary>
	public void Expand()
	{
		var widget = GetComponent<UIWidget>();
		var box = GetComponent<BoxCollider>();
		if (widget == null || box == null)
		{
			return;
		}
		// For example, a 200x80 widget with the default (20, 20) gets a 220x100 box. The depth is
		// kept and the center is not changed.
		box.size = new Vector3(widget.width + ExpandSize.x, widget.height + ExpandSize.y, box.size.z);
	}
}
