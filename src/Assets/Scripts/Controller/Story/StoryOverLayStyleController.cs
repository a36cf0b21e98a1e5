/*
 * Story player variant that adds only its prefab location to the inherited StoryController
 * behaviour.
 */
using GameKit;

using UnityEngine;
using Live2DViewerAction = GameKit.Live2DViewerAction;
public class StoryOverLayStyleController : StoryController
{
    public static string PrefabDirPath{ get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryOverLayStyleController"; } }
}
