/*
 * Row for one quest event with two buttons labeled by a 1-based row number, so index 0 shows 1-1
 * and 1-2; each button reports the event along with 1 or 2.
 */
using GameKit;
using UnityEngine;
using System;

public class QuestEventViewerCardEventScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private UIWidget widget;
	[SerializeField]
	private UILabel label1;
	[SerializeField]
	private UILabel label2;
	private QuestEvent questEvent;
	private Action<QuestEvent, Int32> onClickButton;

	public UIWidget Widget => this.widget;

	public void Initialize(QuestEvent questEvent, Int32 index, Action<QuestEvent, Int32> onClickButton)
	{
		this.questEvent = questEvent;
		this.onClickButton = onClickButton;
		this.label1.text = $"{index + 1}-1";
		this.label2.text = $"{index + 1}-2";
	}

	public void OnClickButton1()
	{
		this.onClickButton(this.questEvent, 1);
	}

	public void OnClickButton2()
	{
		this.onClickButton(this.questEvent, 2);
	}
}
