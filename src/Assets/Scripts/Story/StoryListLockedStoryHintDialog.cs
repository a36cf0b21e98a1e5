/*
 * A DialogView that only adds a Prefab accessor for loading its layout from Resources.
 */
using UnityEngine;

public class StoryListLockedStoryHintDialog : DialogView {
	public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Story/StoryListLockedStoryHintDialog"); } }
}
