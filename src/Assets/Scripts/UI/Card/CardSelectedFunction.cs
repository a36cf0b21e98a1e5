/*
 * Shows or hides a card item's selected mark by passing the flag of ChangeSelected straight to the
 * mark's active state.
 */
using UnityEngine;

/// <summary>
/// カードの項目に選択中の表示 (枠・チェック) を出し入れする
/// </summary>
public class CardSelectedFunction : MonoBehaviour
{
	[SerializeField]
	private GameObject selectedMark;

	public void ChangeSelected(bool isSelected)
	{
		GameKit.UIUtil.TrySetActive(selectedMark, isSelected);
	}
}
