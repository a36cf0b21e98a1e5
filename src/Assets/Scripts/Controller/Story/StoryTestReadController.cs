/*
 * Test screen that asks for a story id in a text input view and plays that story in the normal
 * story viewer, with IsFromLocal false or true depending on which button was pressed.
 */
using System;
using GameKit;

public class StoryTestReadController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryTestReadController"; } }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Nothing is loaded, so the transition completes at once.
        completion(ControllerTransitionStatus.Completed);
    }
        
    public void OnClickServerStory()
    {
        var view = PresentModalView<InputStringView>(InputStringView.Prefab);
        view.Initialize(string.Empty, _string =>
        {
            // The input view is closed before the story starts.
            view.Close();

            this.ReadStory(false, _string);
        });
    }

    public void OnClickLocalStory()
    {
        var view = PresentModalView<InputStringView>(InputStringView.Prefab);
        view.Initialize(string.Empty, _string =>
        {
            view.Close();

            this.ReadStory(true, _string);
        });
    }

    /// <summary>
    /// Builds a bare Story that holds only the id and the local flag, then passes it to StoryViewer
    /// with the Normal view type, removal on finish and the IsReaded flag set. Input that is not a
    /// number shows an error dialog and stops here, while "12" gives story.Id 12. The callback
    /// given to StoryViewer.View stops the BGM.
    /// </summary>
    private void ReadStory(bool isLocal, string storyIdStr)
    {
        var param = new ControllerParameter();

        Story story = new Story();

        int storyId;
        var isSuccess = int.TryParse(storyIdStr, out storyId);
        if (!isSuccess)
        {
            ShowDialogView("ストーリーIDが数値ではありません");
            return;
        }
            
        story.Id = storyId;
        story.IsFromLocal = isLocal;

        StoryViewer.StoryViewType storyViewType = StoryViewer.StoryViewType.Normal;

        param.Add(StoryViewer.ParameterKey.Story, story);
        param.Add(StoryViewer.ParameterKey.StoryViewType, storyViewType);
        param.Add(StoryViewer.ParameterKey.IsRemoveOnFinish, true);
        param.Add(StoryViewer.ParameterKey.IsReaded, true);

        StoryViewer.View(param, () => {
            CommonAudioPlayer.StopBGM();          
        });
    }
}
