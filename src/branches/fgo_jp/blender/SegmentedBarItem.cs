/*
 * One segment of a segmented bar, exposing its button and label. Initialize sets the label text
 * and picks normal and disabled sprites for a left, centre or right position. It shifts the label
 * 5 units inward for end segments and can apply a given width to both the button sprite and the
 * label.
 */
using GameKit;
using UnityEngine;

public class SegmentedBarItem : MonoBehaviour
{
	[SerializeField] private UIButton button;
	[SerializeField] private UILabel label;

	public UIButton Button => button;
	public UILabel Label => label;

	public static GameObject Prefab => UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/SegmentedBarItem");

	public enum PositionType
	{
		Left,
		Center,
		Right,
	}

	public void Initialize(string text, PositionType positionType = PositionType.Center, int? width = null)
	{
		UIUtil.TrySetText(label, text);
		button.normalSprite = NormalSpriteName(positionType);
		// SegmentedBar disables the selected segment, so the "on" disabled sprite is what marks
		// the chosen segment.
		button.disabledSprite = DisabledSpriteName(positionType);
		// The offset is added to the label's current position rather than set, so each call shifts
		// it again.
		label.gameObject.AddLocalPositionX(LabelOffsetX(positionType));

		if (width.HasValue)
		{
			button.GetComponent<UISprite>().width = width.Value;
			label.width = width.Value;
		}
	}

	private string NormalSpriteName(PositionType positionType)
	{
		return positionType switch
		{
			PositionType.Left => "9s_seg_left_of",
			PositionType.Right => "9s_seg_right_of",
			_ => "9s_seg_center_of",
		};
	}

	private string DisabledSpriteName(PositionType positionType)
	{
		return positionType switch
		{
			PositionType.Left => "9s_seg_left_on",
			PositionType.Right => "9s_seg_right_on",
			_ => "9s_seg_center_on",
		};
	}

	private float LabelOffsetX(PositionType positionType)
	{
		return positionType switch
		{
			PositionType.Left => 5,
			PositionType.Right => -5,
			_ => 0,
		};
	}
}
