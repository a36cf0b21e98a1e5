/*
 * Draws an integer as a row of digit sprites, adding a comma sprite before every third digit
 * counting from the right. Widgets are built in order from the least significant digit and laid
 * out right to left. For example, 1234 becomes digits 4, 3, 2, a comma, then 1, which reads as
 * "1,234".
 */
using System.Collections.Generic;
using UnityEngine;

public class ImageNumber : MonoBehaviour
{
	public enum PivotType
	{
		Left,
		Center,
		Right
	}

	[SerializeField]
	private List<UIWidget> digitPrefabs = null;
	[SerializeField]
	private UIWidget commaPrefab = null;
	private List<UIWidget> widgets = new List<UIWidget>();

	public PivotType Pivot = PivotType.Center;

	public void SetNumber(int number)
	{
		// Clears the previous number's sprites before building new ones.
		if (widgets.Count > 0)
		{
			foreach (UIWidget widget in widgets)
			{
				Object.Destroy(widget.gameObject);
			}
			widgets.Clear();
		}
		List<int> list = CalcDigits(number);
		for (int i = 0; i < list.Count; i++)
		{
			// The comma is inserted before digits 3, 6 and so on, counting from zero.
			if (i != 0 && i % 3 == 0)
			{
				widgets.Add(GameKit.GameObjectUtil.CreateGameObject(commaPrefab.gameObject, base.gameObject).GetComponent<UIWidget>());
			}
			widgets.Add(GameKit.GameObjectUtil.CreateGameObject(digitPrefabs[list[i]].gameObject, base.gameObject).GetComponent<UIWidget>());
		}
		if (widgets.Count > 0)
		{
			Reposition();
		}
	}

	private List<int> CalcDigits(int number)
	{
		List<int> list = new List<int>();
		while (true)
		{
			list.Add(number % 10);
			if (number < 10)
			{
				break;
			}
			number /= 10;
		}
		return list;
	}

	private void Reposition()
	{
		for (int i = 0; i < widgets.Count; i++)
		{
			if (i == 0)
			{
				widgets[i].transform.localPosition = new Vector3(widgets[i].width / 2, 0f, 0f);
			}
			else
			{
				// Each widget is placed left of the previous one by half of each width, so
				// neighbours touch.
				Vector3 vector = new Vector3(widgets[i - 1].width / 2 + widgets[i].width / 2, 0f, 0f);
				widgets[i].transform.localPosition = widgets[i - 1].transform.localPosition - vector;
			}
		}
		// Offset derived from the first and last widgets: Left adds all of it, Center adds half,
		// and Right has no case, so the right-to-left layout stays as built.
		Vector3 vector2 = new Vector3(widgets[0].width + widgets[widgets.Count - 1].width, 0f, 0f) / 2f - widgets[widgets.Count - 1].transform.localPosition;
		switch (Pivot)
		{
		case PivotType.Center:
			{
				foreach (UIWidget widget in widgets)
				{
					widget.transform.localPosition += vector2 / 2f;
				}
				break;
			}
		case PivotType.Left:
			{
				foreach (UIWidget widget in widgets)
				{
					widget.transform.localPosition += vector2;
				}
				break;
			}
		}
	}
}
