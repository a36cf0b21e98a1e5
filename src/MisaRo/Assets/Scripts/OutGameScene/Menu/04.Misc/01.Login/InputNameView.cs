/*
 * Text input view that adds only a prefab lookup from Resources.
 */
using UnityEngine;

public class InputNameView : InputStringView {
	public static GameObject Prefab {
		get { return Resources.Load<GameObject>("Prefabs/Menu/InputNameView"); }
	}
}
