using brameren;
using brameren.Context;
using brameren.Localization;
using brameren.Localization.Editor;
using brameren.Localization.Resources;
using miniikura.Schema.Server;
using UnityEngine;

public class StoryListLockedStoryHintDialog : DialogView {
	public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Story/StoryListLockedStoryHintDialog"); } }
}
