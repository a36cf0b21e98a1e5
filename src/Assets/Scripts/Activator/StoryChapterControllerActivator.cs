/*
 * Supplies the parameter for activating the story chapter list screen; it returns a new
 * ControllerParameter with no values added.
 */
using GameKit;
using UnityEngine;

public class StoryChapterListControllerActivator : PreloadAssetsControllerActivator
{
    [SerializeField] private Story.SearchType searchType;

    public override ControllerParameter CreateControllerParameter()
    {
        var controllerParameter = new ControllerParameter();

        return controllerParameter;
    }
}
