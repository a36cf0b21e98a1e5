/*
 * Builds the StoryViewer parameter for a tutorial step: a story whose Id is the step's enum value,
 * shown with the tutorial view and removed on finish. OP1 uses the normal view with a fixed story
 * Id instead, and Gacha keeps its controller after the story ends.
 */
using UnityEngine;

public class TutorialParameterFactory : MonoBehaviour {
	public static GameKit.ControllerParameter Create(TutorialConductor.TutorialType tutorialType)
	{
		GameKit.ControllerParameter tutorialParameter = new GameKit.ControllerParameter();
		Story story = new Story();
		story.Id = (int)tutorialType;
		story.IsFromLocal = false;
		StoryViewer.StoryViewType viewType = StoryViewer.StoryViewType.Tutorial;
		bool isRemoveOnFinish = true;

		switch(tutorialType)
		{
			case TutorialConductor.TutorialType.OP1:
			viewType = StoryViewer.StoryViewType.Normal;
			story.Id = 4000001;
			story.IsFromLocal = false;
			break;
			case TutorialConductor.TutorialType.Gacha:
			isRemoveOnFinish = false;
			break;
		}

		tutorialParameter.Add(StoryViewer.ParameterKey.Story, story);
		tutorialParameter.Add(StoryViewer.ParameterKey.StoryViewType, viewType);
		tutorialParameter.Add(StoryViewer.ParameterKey.IsRemoveOnFinish, isRemoveOnFinish);

		return tutorialParameter;
	}
}
