/*
 * Supplies the Resources prefab for this SelectOneView dialog, loading it on each access.
 */
using UnityEngine;

public class InquirySelectOneView : SelectOneView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Setting/InquirySelectOneView");
		}
	}
}
