using System;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Quests as a user reaches them from the normal event's quest button (the current quest names the screen it stands
	/// at), and the unlock-condition dialogs of a locked voice: the screen after the taps shows what the server stand-in's
	/// data says.
	/// </summary>
	public class QuestTests
	{
		/// <summary>
		/// The taps that reach the event screen, followed by the event's quest button.
		/// </summary>
		static readonly string[] ToQuest = LiveTests.Then(LiveTests.ToEvent, "tap EventNormalController.OnClickQuest");

		static JsonNode Quest(int id)
		{
			return GameRun.Answer("quests/" + id + ".json")["quest"];
		}

		/// <summary>The program with the current quest standing at the named screen (status 2000 redirects there instead).</summary>
		static GameRun StandingAt(string controller, int status = 0, JsonObject parameters = null)
		{
			// Every redirect test rewrites the same current-quest answer. The default status of 0
			// and null parameters leave only the controller name to steer the screen.
			return new GameRun(answer: "quests/current.json", change: _json =>
			{
				_json["app_status_code"] = status;
				_json["app_controller_name"] = controller;
				// A null here is written into the answer as a JSON null, not left out.
				_json["app_controller_params"] = parameters;
			});
		}

		/// <summary>The program whose lesson answer is changed (what follows the lesson).</summary>
		static GameRun WithLesson(Action<JsonObject> change)
		{
			return new GameRun(answer: "quest/areas/_/select.json", change: change);
		}

		/// <summary>From the hint loading (tapped once it has loaded) to the board.</summary>
		static string ThroughTheHint(GameRun game)
		{
			// The hint loading only takes a tap once it has loaded, so the wait comes before the
			// first tap.
			game.Show("wait 2");
			return LiveTests.TapUntil(game, "HintLoadingView/touchEventListener", "UI Root/QuestController/");
		}

		/// <summary>The first lesson chosen and started; its messages read to the end.</summary>
		static string Lesson(GameRun game)
		{
			game.Show("wait 1", "tap lessonButtonTouchHandler", "wait 0.5", "tap lessonButtonTouchHandler", "wait 1");
			// There is one message tap per lesson action in the answer, so the taps follow the
			// data if the lesson grows or shrinks.
			foreach (JsonNode action in GameRun.Answer("quest/areas/_/select.json")["user_current_quest"]["lesson_actions"].AsArray())
				game.Send("tap QuestMessagePanel.OnClickButton", "wait 0.4");
			return game.Show("wait 1");
		}

		// The quest list of the event's category (where the current quest names the category list): a cleared quest and a
		// new one; the new one's detail with its units starts the quest, through the hint loading to the board with the
		// quest's opening, and a lesson plays its messages and jewels back to the board a day later.
		[Fact]
		public void QuestFromTheListStartsThroughTheHintLoadingAndALessonPlays()
		{
			JsonNode quest = Quest(32);
			JsonNode areas = GameRun.Answer("quest/areas.json");
			using (var game = StandingAt("QuestCategoryListController"))
			{
				string screen = game.Show(LiveTests.Then(ToQuest, "wait QuestListController"));
				Assert.Contains("scrollViewItemPrefab(Clone)/name [UILabel] " + (string)Quest(31)["name"], screen);
				Assert.Contains("scrollViewItemPrefab(Clone)/clearMark [UISprite] sprite:icon_clear", screen);
				Assert.Contains("scrollViewItemPrefab(Clone)/newMark [UISprite] sprite:icon_new", screen);

				// This item is expected to open quest 32: the detail below is checked against its
				// name and AP.
				screen = game.Show("tap scrollViewItemPrefab(Clone)[2]", "wait QuestDetailController");
				Assert.Contains("userQuestDetailViewModel/Name [UILabel] " + (string)quest["name"], screen);
				Assert.Contains("userQuestDetailViewModel/AP [UILabel] -" + (int)quest["ap"], screen);
				Assert.Contains("questUnitScrollViewItemPrefab(Clone)/totalPoint [UILabel] 56,400", screen);

				// the quest's idol is in the first unit: the user confirms
				game.Send("tap QuestDetailController.OnClickStartQuest");
				// The start stops on this confirmation while the event's idol is in the unit, and
				// the hint loading comes only after OK.
				game.ShowUntil("DialogView/Message [UILabel] " + string.Format(GameRun.Text("QuestDetailUnitContainsEventCharacterMessageFormat"), "Hokuto Hidaka"));
				game.Send("tap DialogView/okButton");
				screen = game.ShowUntil("HintLoadingView/hintMessage");
				screen = ThroughTheHint(game);
				Assert.Contains("startView/questName [UILabel] " + (string)quest["name"], screen);
				foreach (JsonNode area in areas["areas"].AsArray())
					Assert.Contains("lessonButtonPrefab(Clone)/title [UILabel] " + (string)area["name"], screen);
				Assert.Contains("timeTable/remainingDaysLabel [UILabel] 12", screen);

				// The first tap chooses the lesson and the second starts it.
				game.Show("wait 2", "tap lessonButtonTouchHandler", "wait 0.5", "tap lessonButtonTouchHandler");
				screen = game.ShowUntil("messagePanel/window/messageLabelPrefab(Clone) [UILabel] The step practice begins!");
				// The five taps match the messages this lesson's answer plays.
				for (int i = 0; i < 5; i++)
					game.Send("tap QuestMessagePanel.OnClickButton", "wait 0.4");
				// The day count falls from 12 to 11 once the lesson has run to its end.
				screen = game.ShowUntil("timeTable/remainingDaysLabel [UILabel] 11");
				Assert.DoesNotContain("messageLabelPrefab(Clone)", screen);
			}
		}

		// A quest that asks more AP than the user has opens the recovery items instead of starting.
		[Fact]
		public void QuestWithoutEnoughApOffersTheRecoveryItems()
		{
			// Two answers are changed at once, which the single answer-and-change form of GameRun
			// cannot do, so a changed copy of the data is used.
			using (var data = new DataCopy(("quests/current.json", _json => _json["app_controller_name"] = "QuestCategoryListController"),
				("quests/32.json", _json => _json["quest"]["ap"] = 99)))
			using (var game = new GameRun(data.Folder))
			{
				game.Show(LiveTests.Then(ToQuest, "wait QuestListController", "tap scrollViewItemPrefab(Clone)[2]", "wait QuestDetailController",
					"tap QuestDetailController.OnClickStartQuest"));
				string screen = game.ShowUntil("ItemDialogView/title");

				Assert.Contains("itemViewModel/Name [UILabel] Stamina Drink", screen);
				// The recovery dialog replaces the whole start: there is neither the unit
				// confirmation nor the hint loading.
				Assert.DoesNotContain("DialogView/Message", screen);
				Assert.DoesNotContain("HintLoadingView", screen);
			}
		}

		// Where the server redirects to the category list: the open normal category and a locked one (no progress of the
		// user's); the side menu's event categories; the open category's quests, a locked one disabled: it opens nothing.
		[Fact]
		public void CategoryListOpensTheUsersCategoriesOnly()
		{
			JsonNode normal = GameRun.Answer("quest/categories/type_id=1.json")["quest_categories"];
			using (var game = StandingAt("QuestCategoryListController", 2000))
			{
				string screen = game.Show(LiveTests.Then(ToQuest, "wait QuestCategoryListController"));
				Assert.Contains("itemPrefab(Clone)/viewModel/name [UILabel] " + (string)normal[0]["name"], screen);
				Assert.Contains("itemPrefab(Clone)/viewModel/name [UILabel] " + (string)normal[1]["name"], screen);
				Assert.Contains("sideMenu/normalButton [UIButton] button disabled", screen);
				// Only the open category shows progress. The locked one has none, so exactly one
				// label reads 50%.
				Assert.Equal(1, LiveTests.Count(screen, "itemPrefab(Clone)/viewModel/questsCompletionRate [UILabel] 50%"));

				screen = game.Show("wait 1", "tap itemPrefab(Clone)[1]", "wait QuestListController");
				// The disabled button must be the line right before quest 13's name, which ties
				// the disabled state to that item. The name is escaped because it may hold regex
				// characters.
				Assert.Matches(@"scrollViewItemPrefab\(Clone\) \[UIButton\] button disabled\n[^\n]*scrollViewItemPrefab\(Clone\)/name \[UILabel\] " + Regex.Escape((string)Quest(13)["name"]), screen);
				// Tapping a disabled item must leave the quest list on screen.
				Assert.StartsWith("UI Root/QuestListController/", game.Show("tap scrollViewItemPrefab(Clone)[3]", "wait 1"));

				screen = game.Show("back", "wait QuestCategoryListController", "tap QuestCategoryListController.OnClickSideMenuEvent", "wait 1");
				Assert.Contains("itemPrefab(Clone)/viewModel/name [UILabel] " + (string)GameRun.Answer("quest/categories/type_id=3.json")["quest_categories"][0]["name"], screen);
				Assert.Contains("sideMenu/eventButton [UIButton] button disabled", screen);
			}
		}

		// The current quest stands at the board: the hint loading leads there without the opening. Its menu shows the
		// unit's hearts, the missions and the events found; retiring asks, then leaves for My Page.
		[Fact]
		public void QuestMenuShowsMissionsAndEventsAndRetiresToMyPage()
		{
			JsonNode quest = Quest(32);
			using (var game = new GameRun())
			{
				game.Show(ToQuest);
				string screen = ThroughTheHint(game);
				Assert.DoesNotContain("startView/questName", screen);

				screen = game.Show("wait 1", "tap QuestController.OnClickMenuButton", "wait 1");
				Assert.Contains("QuestMenuView/heartSprites0 [UISprite] sprite:img_heartPart_03", screen);
				Assert.Contains("QuestMenuView/loveRatioLabels0 [UILabel] 30/100pt", screen);

				screen = game.Show("tap QuestMenuView.OnClickMissionButton", "wait 1");
				Assert.Contains("MissionNames0 [UILabel] " + (string)quest["missions"][0]["name"], screen);
				screen = game.Show("back", "wait 0.5", "tap QuestMenuView.OnClickEventButton", "wait 1");
				Assert.Contains("EventSummaryNames0 [UILabel] A talk after the lesson (1/2)", screen);

				game.Send("back", "wait 0.5", "tap QuestMenuView.OnClickRetireQuestButton");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("QuestRetireConfirmMessage"));
				screen = game.Show("tap DialogView/okButton", "wait MyPageController");
				Assert.StartsWith("UI Root/MyPageController/", screen);
			}
		}

		// A lesson after which Hokuto has something to say and a live appears: the event hands on to the character talk, the
		// answer chosen plays its result, the board comes back and shows the live, which is declined.
		[Fact]
		public void LessonEventHandsOnToTheTalkAndTheLiveFoundIsDeclined()
		{
			JsonNode questEvent = GameRun.Answer("quest/events/show.json")["quest_event"];
			JsonNode result = GameRun.Answer("quest/events/choose_answer.json")["quest_event_result"];
			JsonNode live = GameRun.Answer("raid_lives/raid-1.json")["raid_live"];
			using (var game = WithLesson(_json =>
			{
				// A JsonNode can have only one parent, and these nodes still belong to their own
				// answers. Assigning them without a clone would throw.
				_json["quest_event"] = questEvent.DeepClone();
				_json["raid_live"] = live.DeepClone();
			}))
			{
				game.Show(ToQuest);
				ThroughTheHint(game);
				Lesson(game);
				string screen = game.ShowUntil("QuestEventTransitionView/nameLabel [UILabel] " + (string)questEvent["name"]);

				screen = game.ShowUntil("messageLabel [UILabel] " + (string)questEvent["paragraphs"][0]["message"]["text"]);
				screen = LiveTests.TapUntil(game, "StoryController.OnClickNext", "QuestSelectOneView/title");
				Assert.Contains("scrollViewItemPrefab(Clone)/label [UILabel] " + (string)questEvent["choices_map"]["1"], screen);
				Assert.Contains("scrollViewItemPrefab(Clone)/label [UILabel] " + (string)questEvent["choices_map"]["2"], screen);

				game.Send("tap QuestSelectOneView/scrollView/scrollView/scrollViewItemPrefab(Clone)");
				game.ShowUntil("messageLabel [UILabel] " + (string)result["paragraphs"][0]["message"]["text"]);
				game.Send("tap StoryController.OnClickNext");
				screen = game.ShowUntil("QuestLiveView/title [UILabel] " + (string)live["live"]["name"]);
				Assert.Contains("QuestLiveView/comment [UILabel] " + (string)live["live"]["comments_map"]["request"], screen);

				game.Send("tap QuestLiveView.OnClickRejectButton");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("LiveRefuseConfirmMessage"));
				screen = game.Show("tap DialogView/okButton");
				screen = game.ShowUntil("footerMessage/messageLabel [UILabel] " + GameRun.Text("QuestSelectCategoryMessage"));
				Assert.DoesNotContain("QuestLiveView", screen);
			}
		}

		// The current quest stands at a battle day: its rival appears, the battle plays (skipped to its end) and the finish
		// names the transition, which leads back to the board.
		[Fact]
		public void BattleDayPlaysAndTheTransitionLeadsBackToTheBoard()
		{
			JsonNode rival = GameRun.Answer("quest/battles/show.json")["rival_unit"];
			using (var game = StandingAt("QuestBattleAreaController"))
			{
				game.Show(LiveTests.Then(ToQuest, "wait QuestBattleAreaController"));
				string screen = game.ShowUntil("QuestDrefesAppearView/enemyText [UILabel] " + string.Format(GameRun.Text("QuestBattleAppearMessageFormat"), (string)rival["user_cards"][0]["name"]));

				game.Show("tap QuestDrefesAppearView/touchEventListener", "wait 1", "tap QuestBattleAreaController.OnClickBattleExecuteButton", "wait QuestBattleController");
				game.Show("wait 2", "tap BattleSelectCardButton.OnClickButton", "tap BattleSelectCardButton.OnClickButton", "wait 1", "tap BattleSceneManager.OnClickSkipButton", "wait 2");
				// the transition shows nothing but passes on: the waits fail if a screen does not come
				game.Show("tap QuestBattleController.OnFinishBattle", "wait QuestTransitionController");
				// After the transition, the extra wait lets the board draw its lesson buttons
				// before the screen is read.
				screen = game.Show("wait QuestController", "wait 2");
				Assert.Contains("lessonButtonPrefab(Clone)/title", screen);
			}
		}

		// The current quest stands at its result: the exp and produce points, the unit's growth, the event rewards, then the
		// screen the result's answer names (the event's top).
		[Fact]
		public void QuestResultShowsItsPagesAndLeadsWhereTheServerNames()
		{
			JsonNode result = GameRun.Answer("quests/result.json");
			using (var game = StandingAt("QuestResultController"))
			{
				game.Show(LiveTests.Then(ToQuest, "wait QuestResultController"));
				// The first result page shows the user's exp against the next level, here 3640 of
				// 4000.
				string screen = game.ShowUntil("resultPanel/expRatio [UILabel] 3640/4000");
				Assert.Contains("resultPanel/gotExp [UILabel] +" + (int)result["got_user_exp"], screen);

				screen = LiveTests.TapUntil(game, "QuestResultController.OnTouchScreen", "cardPanel/cardGrid/cardViewPrefab(Clone)/Name [UILabel] Hokuto Hidaka");
				// These two taps pass the unit's growth, and the event rewards come next.
				game.Send("tap QuestResultController.OnTouchScreen", "wait 0.5", "tap QuestResultController.OnTouchScreen");
				screen = game.ShowUntil("PresentListNoticeView/title [UILabel] " + GameRun.Text("QuestEventPresentTitle"));
				Assert.Contains("PresentListNoticeView/listScrollView/scrollViewItemPrefab(Clone)/Description [UILabel] " + (string)result["event_presents"][0]["description"], screen);

				// The last wait uses the controller the result answer names, so it follows the
				// data. The StartsWith then pins that name to the event's top.
				screen = game.Show("tap PresentListNoticeView.OnClickClose", "wait 1", "tap QuestResultController.OnTouchScreen", "wait " + (string)result["app_controller_name"]);
				Assert.StartsWith("UI Root/EventNormalController/", screen);
			}
		}

		// Where the server names the produce card picker with the category: the user's cards; the card chosen is sent, then
		// the category's quests.
		[Fact]
		public void ProduceCardPickerSendsTheCardChosenAndOpensTheCategory()
		{
			// These parameters take the shape the picker reads for its category. Id 3 matches the
			// quest category answer checked below.
			var category = new JsonObject { ["QuestCategory"] = new JsonObject { ["id"] = 3 } };
			using (var game = StandingAt("QuestSelectCardController", 2000, category))
			{
				string screen = game.Show(LiveTests.Then(ToQuest, "wait QuestSelectCardController"));
				Assert.Contains("scrollViewItemPrefab(Clone)/FullName [UILabel] [Starry Night]Hokuto Hidaka", screen);

				screen = game.Show("tap scrollView/scrollViewItemPrefab(Clone)[2]", "wait QuestListController");
				Assert.Contains("questCategoryViewModel/name [UILabel] " + (string)GameRun.Answer("quests/quest_category_id=3.json")["quest_category"]["name"], screen);
			}
		}

		// Locked voices tell how they unlock, asking the server what the condition names: a quest (its category and name,
		// the jump to the quests), an event no longer held (a caution instead of a jump), a scout, a card's road (the
		// jump to the card); the quests' jump opens the category list.
		[Fact]
		public void UnlockConditionDialogsSayWhyAndJumpToTheScreenTheyName()
		{
			const string dialog = "UnlockConditionDialogView/";
			using (var game = new GameRun(answer: "voices/top.json", change: _json =>
			{
				// Each pair is a type_id and a value. They go to voices 1 to 4, and voice 0 keeps
				// its own condition.
				var conditions = new[] { (4, 13), (5, 102), (6, 1), (2, 101) };
				for (int i = 0; i < conditions.Length; i++)
					_json["voices"][i + 1]["unlock_condition_hash"] = new JsonObject { ["type_id"] = conditions[i].Item1, ["value"] = conditions[i].Item2, ["value2"] = 0 };
				// The user's voices are cut down to a clone of the first one. The clone is needed
				// because that node still belongs to the old array.
				_json["user_voices"] = new JsonArray(_json["user_voices"][0].DeepClone());
			}))
			{
				game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController", "tap MyPageController.OnClickGround", "wait MapController",
					"tap MapController.OnClickCharacter", "wait CharacterListController", "tap CharacterButton.OnClickCharacter", "wait CharacterDetailController",
					"tap CharacterDetailController.OnClickVoice", "wait CharacterVoiceListController");
				string[] expected =
				{
					string.Format(GameRun.Text("UnlockConditionEventPointFormat"), (string)GameRun.Answer("event/normal/102/info.json")["event"]["name"]),
					string.Format(GameRun.Text("UnlockConditionScoutFormat"), (string)GameRun.Answer("gachas/1/info.json")["gacha"]["name"]),
					string.Format(GameRun.Text("UnlockConditionRoadFormat"), "[Starry Night]Hokuto Hidaka"),
				};
				for (int i = 0; i < expected.Length; i++)
				{
					// Item [k] shows voices[k - 1], so items 3 to 5 carry the event, scout and
					// road conditions in that order.
					game.Send("tap voiceScrollViewItemPrefab(Clone)[" + (i + 3) + "]");
					string shown = game.ShowUntil(dialog + "Message [UILabel] " + expected[i]);
					// Event 102 is no longer held, so its dialog cautions instead of offering a
					// jump.
					if (i == 0)
						Assert.Contains(dialog + "caution [UILabel] " + GameRun.Text("UnlockConditionNoEvent"), shown);
					// Only the road's jump is taken here. Going back returns to the voice list so
					// the loop can go on.
					if (i == 2)
					{
						Assert.Contains(dialog + "okButtonLabel [UILabel] " + GameRun.Text("UnlockConditionToCard"), shown);
						game.Show("tap " + dialog + "okButton", "wait CardDetailController", "back", "wait CharacterVoiceListController");
					}
					else
						game.Send("tap " + dialog + "cancelButton", "wait 0.5");
				}

				// The quest condition is tapped last because its jump leaves the voice list for
				// good.
				game.Send("tap voiceScrollViewItemPrefab(Clone)[2]");
				// The message names the quest as its category's name, a space, then the quest's
				// name.
				string quest = (string)GameRun.Answer("quests/13.json")["quest_category"]["name"] + " " + (string)Quest(13)["name"];
				string screen = game.ShowUntil(dialog + "Message [UILabel] " + string.Format(GameRun.Text("UnlockConditionQuestFormat"), quest));
				Assert.Contains(dialog + "okButtonLabel [UILabel] " + GameRun.Text("UnlockConditionToQuest"), screen);
				screen = game.Show("tap " + dialog + "okButton", "wait QuestCategoryListController");
				Assert.StartsWith("UI Root/QuestCategoryListController/", screen);
			}
		}

		/// <summary>A copy of the returning user's data with some answers changed; deleted on Dispose.</summary>
		sealed class DataCopy : IDisposable
		{
			/// <summary>
			/// Each copy gets its own folder, so tests running side by side never share or delete
			/// each other's data.
			/// </summary>
			public readonly string Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "quest-data-" + Guid.NewGuid().ToString("N"));

			public DataCopy(params (string file, Action<JsonObject> change)[] answers)
			{
				foreach (string file in System.IO.Directory.GetFiles(GameRun.ReturningUser, "*", System.IO.SearchOption.AllDirectories))
				{
					// Relative paths are kept, so every answer file sits where GameRun expects it
					// under the copy.
					string target = System.IO.Path.Combine(Folder, System.IO.Path.GetRelativePath(GameRun.ReturningUser, file));
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
					System.IO.File.Copy(file, target);
				}
				foreach (var (file, change) in answers)
				{
					// The answer is read from the copy and written back there, so the returning
					// user's data is never changed.
					JsonObject json = GameRun.Answer(file, Folder).AsObject();
					change(json);
					System.IO.File.WriteAllText(System.IO.Path.Combine(Folder, file), json.ToJsonString());
				}
			}

			public void Dispose()
			{
				// An IOException while deleting, such as a file still held open, must not fail the
				// test. Other exceptions still propagate.
				try { System.IO.Directory.Delete(Folder, true); } catch (System.IO.IOException) { }
			}
		}
	}
}
