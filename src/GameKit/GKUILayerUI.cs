/*
 * Creates a dedicated GKUILayer named after the prefab with "Layer" appended and instantiates the
 * prefab inside it. It then returns the instance's component of type T, adding one if the prefab
 * lacks it, after binding that view to its layer.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// レイヤー上に表示するUI
	/// </summary>
	public class GKUILayerUI : MonoBehaviour
	{
		/// <summary>
		/// parent の下にレイヤーを作り、その中に prefab を生成する(表示は呼び出し側が Show する)
		/// </summary>
		public static T Create<T>(GameObject parent, GameObject prefab, int layerDepth, bool isModal = false) where T : UILayerView
		{
			var layer = GKUILayer.Create(parent, prefab.name + "Layer", layerDepth, isModal);

			var instance = (GameObject)Instantiate(prefab);
			instance.name = prefab.name;
			instance.transform.parent = layer.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;

			var view = instance.GetComponent<T>();
			if (view == null)
			{
				view = instance.AddComponent<T>();
			}
			view.InitializeOnLayer(layer);
			return view;
		}
	}
}
