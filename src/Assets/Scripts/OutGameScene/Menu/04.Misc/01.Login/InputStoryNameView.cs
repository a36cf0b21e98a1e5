/*
 * Text input view whose only addition is loading its own prefab.
 */
using UnityEngine;

public class InputStoryNameView : InputStringView {
	public static GameObject Prefab {
		get { return Resources.Load<GameObject>("Prefabs/Menu/InputStoryNameView"); }
	}
}
