/*
 * Shows a present point total in a label, formatted through TextUtil.NumberFormat.
 */
using UnityEngine;
using GameKit;

public class QuestBirthdayPresentCount : MonoBehaviour
{
	#region serialize

	[SerializeField]
	UILabel presentPointLabel;

	#endregion

	public void UpdateView(int presentPoint)
	{
		UIUtil.TrySetText(presentPointLabel, TextUtil.NumberFormat(presentPoint));
	}
}
