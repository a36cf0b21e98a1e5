/*
 * Instantiates the debug-info prefab from Resources under the given parent at construction, then
 * passes text to its label on each ShowDebugInfo call.
 */
using UnityEngine;
using GameKit;

public class DebugInfoHelper
{
	PlainView view;
	DebugInfoView debugInfoView;

	public DebugInfoHelper(GameObject parent)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Common/DebugInfoView");
		debugInfoView = GameObjectUtil.CreateGameObject(prefab, parent).GetComponent<DebugInfoView>();
	}

	public void Dealloc()
	{
		if (this.view != null)
		{
			this.view.Close();
		}
	}

	public void ShowDebugInfo(string text)
	{
		this.debugInfoView.UpdateLable(text);
	}
}
