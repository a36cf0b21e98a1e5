/*
 * Scrolls a label leftward across the span between two edge objects when the label is wider than
 * that span, then waits and restarts from the right edge. Initialize stores the edges and parks
 * the label at the left edge. Update moves the label by speed times the span width per second.
 * When the label's right end passes the left edge, it counts waitTime down and then jumps the
 * label back to the right. Edge positions are read every frame, so moving the edges takes effect
 * at once.
 */
using UnityEngine;

/// <summary>
/// 左右の端の間に収まらない長いラベルを、右から左へ流して表示する
/// 流し終えたら少し待って、また右端から流す
/// </summary>
public class ScrollLabelFunction : MonoBehaviour
{
	private GameObject leftEdge;
	private GameObject rightEdge;
	private UILabel label;

	/// <summary>1秒に流す距離 (左右の端の間の幅に対する割合)</summary>
	private float speed;

	/// <summary>流し終えてから次に流し始めるまでの時間</summary>
	private float waitTime;

	private float waitingTime;
	private bool isInitialized;

	/// <summary>
	/// leftEdge と rightEdge の間 (ラベルと同じ親の座標) でラベルを流す
	/// </summary>
	public void Initialize(GameObject leftEdge, GameObject rightEdge, UILabel label, float speed, float waitTime)
	{
		this.leftEdge = leftEdge;
		this.rightEdge = rightEdge;
		this.label = label;
		this.speed = speed;
		this.waitTime = waitTime;
		// With any reference missing, Update does nothing.
		isInitialized = leftEdge != null && rightEdge != null && label != null;
		waitingTime = 0f;
		if (isInitialized)
		{
			MoveLabelTo(LeftX);
		}
	}

	private float LeftX
	{
		get { return leftEdge.transform.localPosition.x; }
	}

	private float RightX
	{
		get { return rightEdge.transform.localPosition.x; }
	}

	void Update()
	{
		if (!isInitialized || label == null)
		{
			return;
		}
		var areaWidth = RightX - LeftX;
		// A label that fits, or a span of zero or negative width, keeps the label pinned at the
		// left edge.
		if (areaWidth <= 0f || label.width <= areaWidth)
		{
			// 収まるなら流さない
			MoveLabelTo(LeftX);
			return;
		}

		if (waitingTime > 0f)
		{
			waitingTime -= Time.deltaTime;
			if (waitingTime <= 0f)
			{
				// When the wait runs out, the label restarts with its left end at the right edge.
				MoveLabelTo(RightX);
			}
			return;
		}

		// Example: span 300 and speed 0.5 at 60 fps move the label 2.5 units per frame.
		var x = label.transform.localPosition.x - areaWidth * speed * Time.deltaTime;
		// Treats x as the label's left end. Once the right end would pass the left edge, the label
		// stays where it is this frame and the wait begins.
		if (x + label.width < LeftX)
		{
			// 流し終えた
			waitingTime = waitTime;
			return;
		}
		MoveLabelTo(x);
	}

	private void MoveLabelTo(float x)
	{
		var position = label.transform.localPosition;
		label.transform.localPosition = new Vector3(x, position.y, position.z);
	}
}
