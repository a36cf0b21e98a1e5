/*
 * Runs the story player's style controllers in-process on the engine with the returning user's
 * story 5 and checks that each one shows the story's messages in order and then ends. The
 * constructor builds the start scene, waits for the first controller, sets the user from
 * mypage.json and keeps the raw read.json of story 5. DataSet turns that data into a controller
 * parameter. ReadUntil taps through the story while reading the screen dump, and Messages gives
 * the expected texts from the same data. Some styles are opened directly, with reflection reaching
 * their style-specific members, and the overlay style is opened through StoryViewer.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameKit;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The story player's styles that other screens start over themselves (login bonus, login attention, quest events,
	/// the debug communication), handed a story of the data world with its assets the way those screens hand it.
	/// </summary>
	public class StoryStyleTests : EngineTest
	{
		/// <summary>
		/// Raw dictionary of story 5's read.json, parsed once per test instance; Read builds a new
		/// StoryReadResponse from it on each call.
		/// </summary>
		readonly Dictionary<string, object> read;

		public StoryStyleTests()
		{
			var activator = BuildStartScene();
			AppApplication.SwitchController<TestFirstController>();
			RunUntil(() => activator.CurrentRootController is TestFirstController);
			var myPage = (IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(GameRun.ReturningUser, "mypage.json")));
			Service<UserService>.SharedInstance.User = myPage.ConvertToEntity<User>("user");
			read = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(GameRun.ReturningUser, "stories", "5", "read.json")));
		}

		StoryReadResponse Read()
		{
			var response = new StoryReadResponse();
			response.Initialize(read);
			return response;
		}

		// the story and its assets with the preloaded motions, as the screens merge them
		ControllerParameter DataSet()
		{
			var response = Read();
			// The preloaded main motions code goes in with a null value, next to the story's own
			// assets.
			response.AssetDictionary.Add(PreloadAssetCodes.Live2DMainmotions, null);
			return new ControllerParameter
			{
				{ StoryController.ParameterKey.Story, response.Story },
				{ StoryController.ParameterKey.Assets, response.AssetDictionary },
				{ StoryController.ParameterKey.IsDataSet, true },
			};
		}

		// Taps next until the condition holds, noting each new message shown; the messages in order.
		static List<string> ReadUntil(StoryController controller, System.Func<bool> condition)
		{
			var shown = new List<string>();
			// At most 40 rounds; the condition is checked before each round, so a condition
			// already true gives an empty list.
			for (int i = 0; i < 40 && !condition(); i++)
			{
				RunFrames(10);
				// Each round waits 10 frames, shows the whole message, runs one more frame so the
				// label is updated, and only then reads the dump.
				controller.ShowAllMessage();
				RunFrames(1);
				foreach (string line in EngineScreen.Dump().Split('\n'))
				{
					// Keeps what follows the first "] ", for example "x/messageLabel [UILabel]
					// Hello" gives "Hello"; only messageLabel lines are kept, and a text seen on
					// several rounds is listed once.
					string text = line.Substring(line.IndexOf("] ") + 2);
					if (line.Contains("messageLabel [UILabel] ") && !shown.Contains(text))
						shown.Add(text);
				}
				controller.OnClickNext();
			}
			return shown;
		}

		List<string> Messages()
		{
			var messages = new List<string>();
			foreach (StoryParagraph paragraph in Read().Story.Paragraphs)
				messages.Add(paragraph.Message.Text);
			return messages;
		}

		[Theory]
		[InlineData(typeof(StoryLoginStyleController))]
		[InlineData(typeof(StoryTVStyleController))]
		public void LoginAndTvStylesPlayTheStoryWhenTheirScreenIsReady(System.Type style)
		{
			StoryController controller = null;
			bool ended = false;
			AppApplication.AddController(style, DataSet(), _controller =>
			{
				controller = (StoryController)_controller;
				// The style's PlayStory method and OnReadyToPlayStory property are reached by
				// reflection, so the style starts the story only when it reports that it is ready.
				System.Action play = () => style.GetMethod("PlayStory").Invoke(controller, null);
				style.GetProperty("OnReadyToPlayStory").SetValue(controller, play);
				controller.completion = () => ended = true;
			}, false, Loading.LoadingViewType.None);
			RunUntil(() => controller != null);

			// The texts shown must equal the paragraph texts, in order.
			Assert.Equal(Messages(), ReadUntil(controller, () => ended));
			Assert.True(ended);
		}

		// No screen picks the overlay style yet; StoryViewer plays it for the view type and removes it at the end.
		[Fact]
		public void StoryViewerPlaysTheOverlayStyleAndRemovesItAtTheEnd()
		{
			bool ended = false;
			var parameter = DataSet();
			parameter.Add(StoryViewer.ParameterKey.StoryViewType, StoryViewer.StoryViewType.Overlay);
			parameter.Add(StoryViewer.ParameterKey.IsRemoveOnFinish, true);
			StoryViewer.View(parameter, () => ended = true);
			// StoryViewer creates the controller itself, so it is found in the scene rather than
			// from a callback.
			RunUntil(() => UnityEngine.Object.FindObjectOfType<StoryOverLayStyleController>() != null);

			Assert.Equal(Messages(), ReadUntil(UnityEngine.Object.FindObjectOfType<StoryOverLayStyleController>(), () => ended));
			RunFrames(2);
			// Two frames after the end, the overlay controller must no longer be in the scene.
			Assert.True(UnityEngine.Object.FindObjectOfType<StoryOverLayStyleController>() == null);
		}

		// A quest event's communication (and the debug communication) ends with a choice: the key of the chosen answer.
		[Theory]
		[InlineData(typeof(StoryCharacterCommunicationController), "QuestSelectOneView")]
		[InlineData(typeof(StoryCommunicationStyleController), "SelectOneView")]
		public void CommunicationEndsWithTheKeyOfTheChosenAnswer(System.Type style, string choiceView)
		{
			var choices = new Dictionary<string, object> { { "1", "Let's go together!" }, { "2", "Maybe later." } };
			var questEvent = new QuestEvent();
			// The quest event reuses story 5's paragraphs and gets two choices keyed "1" and "2".
			questEvent.Initialize(new Dictionary<string, object> { { "type_id", 1L }, { "character_id", 1L },
				{ "paragraphs", ((IDictionary)read["story"])["paragraphs"] }, { "choices_map", choices } });
			var parameter = DataSet();
			// The story handed over is rebuilt from the quest event's paragraphs.
			parameter[StoryController.ParameterKey.Story] = new Story { Paragraphs = questEvent.Paragraphs };
			parameter.Add(StoryCharacterCommunicationController.ParameterKey.QuestEvent, questEvent);
			parameter.Add(StoryCommunicationStyleController.ParameterKey.EventType, QuestEvent.EventType.Normal);
			parameter.Add(StoryCommunicationStyleController.ParameterKey.ChoicesMap, questEvent.ChoicesMap);
			StoryController controller = null;
			bool ended = false;
			AppApplication.AddController(style, parameter, _controller =>
			{
				controller = (StoryController)_controller;
				controller.completion = () => ended = true;
			}, false, Loading.LoadingViewType.None);
			RunUntil(() => controller != null);

			// Reading stops once the choice view appears, and the completion must not have run yet
			// because it waits for an answer.
			Assert.Equal(Messages(), ReadUntil(controller, () => EngineScreen.Dump().Contains(choiceView + "/")));
			Assert.False(ended);
			Assert.Contains("] Maybe later.", EngineScreen.Dump());
			// Clicks the item whose text is "Maybe later.", which is the answer under key "2".
			foreach (var item in UnityEngine.Object.FindObjectsOfType<ButtonScrollViewItem>())
			{
				if (item.GetComponent<TextViewModel>().Text == "Maybe later.")
					item.OnClick();
			}
			RunFrames(2);

			Assert.True(ended);
			Assert.Equal("2", (string)style.GetProperty("SelectedKey").GetValue(controller));
		}
	}
}
