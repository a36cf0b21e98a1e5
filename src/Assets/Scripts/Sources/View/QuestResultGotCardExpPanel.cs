/*
 * Writes the card experience gained in the quest into a single label.
 */
using UnityEngine;

public class QuestResultGotCardExpPanel : MonoBehaviour {
	[SerializeField]
	private UILabel gotCardExpLabel;

	public void Initialize(int gotCardExp)
	{
		gotCardExpLabel.SetText (gotCardExp);
	}
}
