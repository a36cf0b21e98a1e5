/*
 * Shows the produce points gained. Initialize displays the base value and stores both numbers, and
 * StartAnimations then counts the label from base to gained over one second.
 */
using UnityEngine;

public class QuestResultGotProducePointPanel : MonoBehaviour {
	[SerializeField]
	private UILabel gotProducePointLabel;
	private int baseProducePoint;
	private int gotProducePoint;

	public void Initialize(int baseProducePoint, int gotProducePoint)
	{
		gotProducePointLabel.text = baseProducePoint.ToString ();
		this.baseProducePoint = baseProducePoint;
		this.gotProducePoint = gotProducePoint;
	}

	public void StartAnimations()
	{
		GameKit.TweenLabelIntValue.Add (gotProducePointLabel.gameObject, 1.0f, gotProducePoint)
			.From (baseProducePoint)
			.Then (delegate() {
			// The final text is rewritten with number formatting once the count ends.
			gotProducePointLabel.text = TextUtil.NumberFormat(gotProducePoint);
        });
	}
}
