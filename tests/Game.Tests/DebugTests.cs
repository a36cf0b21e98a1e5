/*
 * Starts the game on development scenes by passing "--scene" and an activator with its field
 * settings as GameRun arguments, then drives the debug menu and its viewers, the dev cheats screen
 * and each activator's screen. Expected labels are built from the /dev and other answers that
 * GameRun.Answer reads, so every check follows those answer files. Scene builds the arguments for
 * the preload activator with a first controller name. Name and Message pull label texts out of
 * answer JSON, and AnswerLast reads a story communication through to its choice. Screens that fill
 * in late are read with ShowUntil, which is given the text it must reach, instead of with a fixed
 * wait.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The development scenes: the debug menu and the viewers it opens, the dev cheats, and the activators that start a
	/// screen with the parameters they build, on the server stand-in's /dev data and the data of each area.
	/// </summary>
	public class DebugTests
	{
		/// <summary>
		/// The activator is one argument and its setting the next, in the same "name=value" form
		/// the activator rows further down use.
		/// </summary>
		static string[] Scene(string controller)
		{
			return new[] { "--scene", "PreloadAssetsControllerActivator", "firstControllerName=" + controller };
		}

		/// <summary>
		/// Casting a missing key's null node to string gives null, and concatenating null adds
		/// nothing, so a missing value leaves the expected text as the bare label prefix.
		/// </summary>
		static string Name(JsonNode node, string key = "name")
		{
			return (string)node[key];
		}

		// The first message of each paragraph list.
		static string Message(JsonNode paragraphs)
		{
			// Only the first paragraph's text is used, which is enough to show that the story has
			// begun; the list must hold at least one paragraph.
			return "messageLabel [UILabel] " + Name(paragraphs[0]["message"], "text");
		}

		// Reads each message of a communication once it is shown in full, then answers with the last of its choices.
		static void AnswerLast(GameRun game, JsonNode paragraphs)
		{
			foreach (JsonNode paragraph in paragraphs.AsArray())
			{
				// Each tap is sent only after that paragraph's message is on screen, which keeps
				// the taps in step with the paragraphs.
				game.ShowUntil("messageLabel [UILabel] " + Name(paragraph["message"], "text"));
				game.Send("tap StoryController.OnClickNext");
			}
			// After the last paragraph, the choice view must appear before the choice button is
			// tapped.
			game.ShowUntil("QuestSelectOneView/");
			game.Send("tap ButtonScrollViewItem.OnClick");
		}

		// From the debug menu, each viewer it opens: its requests answered from the /dev data, and back to the menu.
		[Fact]
		public void DebugMenuOpensEachViewerOnTheDevData()
		{
			// The normal and evolved card answers; the comment label is read from comment_map's
			// "n" key for the normal card and its "e" key for the evolved one.
			JsonNode card = GameRun.Answer("dev/card_image.json")["card"], evolved = GameRun.Answer("dev/card_image/evolution=true.json")["card"];
			JsonNode greeting = GameRun.Answer("dev/greeting_character_event/greeting_character_event_id=1.json")["greeting_character_event"];
			JsonNode greetingResult = GameRun.Answer("dev/greeting_result/unique_id=Hokuto_morning_2.json")["greeting_result"];
			JsonNode cardEvents = GameRun.Answer("dev/quest_card_events/1.json")["quest_card_events"];
			JsonNode cardEventResult = GameRun.Answer("dev/quest_card_event_result.json")["quest_event_result"];
			using (var game = new GameRun(null, null, null, Scene("DebugMenuController")))
			{
				// The id typed in is the id of the dev card_image answer, so the viewer is
				// expected to load that card.
				string screen = game.Show("wait DebugMenuController", "tap DebugMenuController.OnClickCardImageButton", "wait DebugCardImageController",
					"input cardIdInputField " + (int)card["id"], "tap DebugCardImageController.OnClickNormalButton");
				// Route.FullName builds the expected full-name label from the card JSON, as the
				// viewer is expected to show it.
				screen = game.ShowUntil("cardViewModel/FullName [UILabel] " + Route.FullName(card));
				Assert.Contains("cardViewModel/Comment [UILabel] " + Name(card["comment_map"], "n"), screen);
				game.Send("tap DebugCardImageController.OnClickEvolutionButton");
				game.ShowUntil("cardViewModel/Comment [UILabel] " + Name(evolved["comment_map"], "e"));

				// The greeting viewer plays a character event by id. After AnswerLast makes its
				// choice, the first message of the greeting_result answer is expected next.
				game.Show("back", "wait DebugMenuController", "tap DebugMenuController.OnClickGreetingButton", "wait DebugGreetingViewerController",
					"input greetingCharacterEventId " + (int)greeting["id"], "tap DebugGreetingViewerController.OnClickGreetingCharacterEventPlayButton");
				AnswerLast(game, greeting["paragraphs"]);
				game.ShowUntil(Message(greetingResult["paragraphs"]));

				// Live2D: a character's costumes, one of them shown
				screen = game.Show("back", "wait DebugMenuController", "tap DebugMenuController.OnClickLive2DButton", "wait Live2DViewerController",
					"tap characterSelector/PopupTextSelector.ShowSelectList", "wait 0.5");
				// Every first name in the dev list must appear among the selector's items.
				foreach (JsonNode firstName in GameRun.Answer("dev/character_first_names.json")["character_first_names"].AsArray())
					Assert.Contains("itemPrefabTextType(Clone)/label [UILabel] " + (string)firstName, screen);
				// Items are picked by their bracketed index; the character chosen with [1] decides
				// which asset list the next selector shows.
				screen = game.Show("tap itemPrefabTextType(Clone)[1]", "wait 0.5", "tap assetCodeSelector/PopupTextSelector.ShowSelectList", "wait 0.5");
				foreach (JsonNode assetCode in GameRun.Answer("dev/live2d_asset_list/character_first_name=Hokuto.json")["asset_codes"].AsArray())
					Assert.Contains("itemPrefabTextType(Clone)/label [UILabel] " + (string)assetCode + "\n", screen);
				game.Send("tap itemPrefabTextType(Clone)[2]", "wait 0.5", "tap Live2DViewerController.OnClickPlayButton2");
				// Play button 2 is expected to load the model named costume_11, the item picked at
				// [2].
				game.ShowUntil("Live2DViewerController/modelNameLabel [UILabel] costume_11");
				screen = game.Show("tap Live2DViewerController.OnClickMotionListButton");
				foreach (string motion in new[] { "idle", "smile" })
					Assert.Contains("scrollViewItemPrefab(Clone)/text [UILabel] " + motion, screen);

				// SS: a character's mini characters, one of them shown, and back to the input
				screen = game.Show("back", "wait 0.5", "back", "wait 0.5", "back", "wait DebugMenuController", "tap DebugMenuController.OnClickSSButton",
					"wait DebugCardSSController", "tap characterSelector/PopupTextSelector.ShowSelectList", "wait 0.5", "tap itemPrefabTextType(Clone)[1]",
					"wait 0.5", "tap assetCodeSelector/PopupTextSelector.ShowSelectList", "wait 0.5");
				// Only the first SS asset code is checked: it must be listed, and it is the model
				// name expected after play.
				string ssAssetCode = (string)GameRun.Answer("dev/ss_asset_list/character_first_name=Hokuto.json")["asset_codes"][0];
				Assert.Contains("itemPrefabTextType(Clone)/label [UILabel] " + ssAssetCode, screen);
				game.Send("tap itemPrefabTextType(Clone)[1]", "wait 0.5", "tap DebugCardSSController.OnClickPlayButton2");
				game.ShowUntil("DebugCardSSController/modelNameLabel [UILabel] " + ssAssetCode);

				screen = game.Show("back", "wait 0.5", "back", "wait DebugMenuController", "tap DebugMenuController.OnClickQuestEventButton",
					"wait QuestEventViewerController", "tap QuestEventViewerController.OnClickCardEventPlayButton");
				// One event button is expected to carry "2-2" on its second label; this is read
				// from the screen once the first event's story has started.
				Assert.Contains("cardEventButtonScrollViewItemPrefab(Clone)/label2 [UILabel] 2-2", game.ShowUntil(Message(cardEvents[0]["paragraphs"])));
				AnswerLast(game, cardEvents[0]["paragraphs"]);
				// The first event's result is expected from the type "1" paragraph list of the
				// result answer.
				game.ShowUntil(Message(cardEventResult["type_id_paragraphs_map"]["1"]));
				// the second button of an event plays it with the result of type 2
				game.Send("tap QuestEventViewerCardEventScrollViewItem.OnClickButton2");
				AnswerLast(game, cardEvents[1]["paragraphs"]);
				game.ShowUntil(Message(cardEventResult["type_id_paragraphs_map"]["2"]));

				// management activities of a character, the next one, and another character's
				JsonNode activities = GameRun.Answer("dev/management_activities.json"), characters = activities["characters"];
				// The activity viewer must open on the first character and the first activity; the
				// right arrow then moves to the second activity, whose normal status text is
				// awaited.
				screen = game.Show("tap QuestEventViewerController.OnClickBack", "back", "wait DebugMenuController",
					"tap DebugMenuController.OnClickManagementActivityListButton", "wait ManagementActivityViewerController");
				Assert.Contains("characterForListViewModel/Name [UILabel] " + Name(characters[0]), screen);
				Assert.Contains("popupSelector/currentLabel [UILabel] " + Name(activities["management_activities"][0]), screen);
				game.Send("tap ArrowButton.OnClickRight");
				game.ShowUntil("managementActivityViewModel/status [UILabel] " + Name(activities["management_activities"][1]["text_map"], "normal_status"));
				// Item [2] of the character view is expected to switch the viewer to the second
				// character of the answer.
				game.Send("tap ManagementActivityViewerController.OnClickCharacter", "wait 0.5", "tap SelectCharacterView/scrollView/scrollViewItemPrefab(Clone)[2]");
				game.ShowUntil("characterForListViewModel/Name [UILabel] " + Name(characters[1]));

				// These last steps only open the story, card list and title screens from the menu
				// and check that each controller is reached.
				game.Show("back", "wait DebugMenuController", "tap DebugMenuController.OnClickStoryButton",
					"wait StoryTestReadController", "back", "wait DebugMenuController", "tap DebugMenuController.OnClickCardListButton", "wait CardMenuController",
					"back", "wait DebugMenuController", "tap DebugMenuController.OnClickTitleButton", "wait TitleController");
			}
		}

		// A greeting's unique id or event id that the server does not know is answered with a message, which the viewer
		// shows; an SS asset that the answer does not hold is refused by the viewer.
		[Fact]
		public void ViewersRefuseWhatTheServerDoesNotHave()
		{
			using (var game = new GameRun(null, null, null, Scene("DebugMenuController")))
			{
				// The unique id typed here and the event id 9 are expected to be answered with the
				// app_message of the plain greeting_result and greeting_character_event answers,
				// shown in a dialog.
				game.Show("wait DebugMenuController", "tap DebugMenuController.OnClickGreetingButton", "wait DebugGreetingViewerController",
					"input greetingResultUniqueId Mao_night_1", "tap DebugGreetingViewerController.OnClickGreetingResultPlayButton");
				game.ShowUntil("DialogView/Message [UILabel] " + Name(GameRun.Answer("dev/greeting_result.json"), "app_message"));
				game.Show("tap DialogView/okButton", "wait 0.5", "input greetingCharacterEventId 9",
					"tap DebugGreetingViewerController.OnClickGreetingCharacterEventPlayButton");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + Name(GameRun.Answer("dev/greeting_character_event.json"), "app_message"));

				// No story screen may open after the refused event.
				Assert.DoesNotContain("StoryCharacterCommunicationController", screen);

				screen = game.Show("tap DialogView/okButton", "back", "wait DebugMenuController", "tap DebugMenuController.OnClickSSButton",
					"wait DebugCardSSController", "input assetCodeInputField card_sd_999", "tap DebugCardSSController.OnClickPlayButton");
				// This text is a literal in the test, not read from an answer file or from
				// GameRun.Text.
				game.ShowUntil("DialogView/Message [UILabel] アセットが見つかりません");
				// Show with no steps reads the current screen; the absent model label shows that
				// nothing was loaded.
				Assert.DoesNotContain("DebugCardSSController/modelNameLabel", game.Show());
			}
		}

		// The dev cheats: the user's produce points and coins, healing AP and LP, and saving new amounts.
		[Fact]
		public void DevCheatsHealAndSaveTheProducePointsAndCoins()
		{
			// dev/index gives the amounts shown on opening; dev/update_money gives the amounts
			// that are typed and then expected in the confirmation.
			JsonNode user = GameRun.Answer("dev/index.json")["user"], saved = GameRun.Answer("dev/update_money.json")["user"];
			using (var game = new GameRun(null, null, null, Scene("DevController")))
			{
				string screen = game.Show("wait DevController");
				Assert.Contains("devViewModel/pointInput [UIInput] input:" + (int)user["produce_point"], screen);
				Assert.Contains("devViewModel/coinInput [UIInput] input:" + (int)user["coin"], screen);
				// Healing AP and then LP, each followed by a one-second wait, must raise no
				// dialog.
				screen = game.Show("tap DevController.OnClickHealAp", "wait 1", "tap DevController.OnClickHealLp", "wait 1");
				Assert.DoesNotContain("DialogView", screen);

				game.Send("input pointInput " + (int)saved["produce_point"], "input coinInput " + (int)saved["coin"], "tap DevController.OnClickSaveButton");
				// The confirmation joins the two formatted localized messages with a literal
				// backslash and n, as the dialog label is expected to hold them.
				game.ShowUntil("DialogView/Message [UILabel] " + string.Format(GameRun.Text("DevProducePointConfirmMessage"), (int)saved["produce_point"])
					+ "\\n" + string.Format(GameRun.Text("DevCoinConfirmMessage"), (int)saved["coin"]));
			}
		}

		// Each development scene: its activator starts its screen with the parameters it builds from the scene's fields,
		// and the screen opens on the server stand-in's data. (StoryChapterListControllerActivator names no screen.)
		[Fact]
		public void EachActivatorStartsItsScreenWithItsParameters()
		{
			// Each row holds the scene arguments (the activator, then its fields), the controller
			// to wait for, and a text the screen must come to show. Most texts are built from the
			// answer that screen is expected to fetch. The two rows with empty text rely only on
			// the controller being reached.
			var scenes = new[]
			{
				new[] { "AnniversarieControllerActivator anniversarieId=1", "AnniversarieController", "viewModel/Name [UILabel] " + Name(GameRun.Answer("anniversaries/1.json")["anniversary"]) },
				new[] { "BonusCodeCampaignControllerActivator bonusCode=SPRING2025", "BonusCodeCampaignController", "PresentListNoticeView/title [UILabel] " + Name(GameRun.Answer("bonus_code_campaigns/receive.json"), "campaign_title") },
				new[] { "CardDetailControllerActivator cardId=101", "CardDetailController", "cardDetailTitle/fullName [UILabel] " + Route.FullName(GameRun.Answer("user/cards/show/card_id=101.json")["user_card"]) },
				new[] { "CharacterBirthdayControllerActivator characterBirthdayId=7", "CharacterBirthdayController", "viewModel/Name [UILabel] " + Name(GameRun.Answer("characters/7/birthday.json")["character_birthday"]) },
				new[] { "CharacterBirthday3rdControllerActivator characterBirthdayId=7", "CharacterBirthday3rdController", "viewModel/Name [UILabel] " + Name(GameRun.Answer("character/birthdays/7/3rd_detail.json")["character_birthday"]) },
				new[] { "CharacterBirthdayCakeRoomControllerActivator characterBirthdayId=7", "CharacterBirthdayCakeRoomController", "viewModel/Name [UILabel] " + Name(GameRun.Answer("character/birthdays/7/cake_room.json")["character_birthday"]) },
				new[] { "CharacterCardListControllerActivator characterId=4", "CharacterCardListController", "characterCardButtons1/name [UILabel] " + Name(GameRun.Answer("characters/4/profile.json")["character"]) },
				new[] { "CharacterLoveControllerActivator characterId=4", "CharacterLoveController", "characterLoveViewModel/currentPoint [UILabel] " + (int)GameRun.Answer("user/character_loves.json")["character_love"]["current_rank_point_info_map"]["current"] },
				new[] { "CharacterMiniCostumeListControllerActivator characterId=7", "CharacterMiniCostumeListController", "header/parentTitle [UILabel] " + Name(GameRun.Answer("user/mini_costumes.json")["character"]) },
				new[] { "CharacterPhotoStudioControllerActivator firstCharacterId=7 secondCharacterId=4", "CharacterPhotoStudioController", "CharacterPhotoStudioController/webCamManager/screenTexture [UITexture]" },
				new[] { "CharacterPortraitControllerActivator characterId=7", "CharacterPortraitController", "characterHelper/characterName [UILabel] " + Name(GameRun.Answer("user/character_rooms/top.json")["character"], "first_name") },
				new[] { "CharacterProfileControllerActivator characterId=7", "CharacterProfileController", "characterViewModels0/Name [UILabel] " + Name(GameRun.Answer("characters/7/profile.json")["character"]) },
				new[] { "CharacterStillListControllerActivator characterId=7", "CharacterStillListController", "viewModels0/Id [UILabel] " + (int)GameRun.Answer("stills.json")["stills"][0]["id"] },
				new[] { "CollaboCampaignControllerActivator collaboCampaignId=1", "CollaboCampaignController", "viewModel/Name [UILabel] " + Name(GameRun.Answer("collabo_campaigns/1.json")["collabo_campaign"]) },
				new[] { "CollaboEventControllerActivator collaboEventId=1 firstControllerName=CollaboEventTopController", "CollaboEventTopController", "viewModel/Name [UILabel] " + Name(GameRun.Answer("collabo_events/1.json")["collabo_event"]) },
				new[] { "DevCharacterDetailActivator characterId=7 firstControllerName=CharacterDetailController", "CharacterDetailController", "characterViewModel/Name [UILabel] " + Name(GameRun.Answer("characters/7.json")["character"]) },
				new[] { "DrefesEventBattleExecuteControllerActivator drefesEventId=1 rivalUserId=100000002", "DrefesEventBattleExecuteController", "selectCardView/rivalUserName [UILabel] " + Name(GameRun.Answer("drefes/events/1/battle_execute.json")["rival_drefes_event_user"]) },
				new[] { "DrefesEventDetailControllerActivator drefesEventId=1", "DrefesEventDetailController", "drefesEventViewModel/Name [UILabel] " + Name(GameRun.Answer("drefes/events/1.json")["drefes_event"]) },
				new[] { "DrefesEventRivalsControllerActivator drefesEventId=1", "DrefesEventRivalsController", "drefesUserViewModel/UserId [UILabel] " + Name(GameRun.Answer("drefes/events/1/rivals.json")["rival_drefes_event_users"][0], "user_id") },
				new[] { "DrefesLeagueRivalsControllerActivator drefesLeagueId=1", "DrefesLeagueRivalsController", "drefesUserViewModel/UserId [UILabel] " + Name(GameRun.Answer("drefes/leagues/1/rivals.json")["rival_drefes_league_users"][0], "user_id") },
				new[] { "ElectionControllerActivator electionId=1", "ElectionController", "electionViewModel/Name [UILabel] " + Name(GameRun.Answer("elections/1.json")["election"]) },
				new[] { "EventAnnounceControllerActivator id=1", "EventAnnounceController", "eventTitle [UILabel] " + Name(GameRun.Answer("event_announces/1.json")["event_announce"]) },
				new[] { "EventNormalControllerActivator eventId=1", "EventNormalController", "eventInfoViewModel/Name [UILabel] " + Name(GameRun.Answer("event/normal/1.json")["event"]) },
				new[] { "EventNormalMenuControllerActivator eventId=1", "EventNormalMenuController", "pointBonusView/pointBonusTitle [UILabel] " },
				new[] { "GachaDetailControllerActivator gachaId=1", "GachaDetailController", "gachaViewModel/Name [UILabel] " + Name(GameRun.Answer("gachas/1.json")["gacha"]) },
				new[] { "GachaExecuteControllerActivator gachaId=1", "GachaExecuteController", "GachaExecuteController/skipButton [UIButton] button enabled" },
				new[] { "GachaGroupDetailControllerActivator gachaGroupId=1", "GachaGroupDetailController", "gachaGroupViewModel/Name [UILabel] " + Name(GameRun.Answer("gacha_groups/1.json")["gacha_group"]) },
				new[] { "Live2DViewerControllerActivator assetCode=costume_11", "Live2DViewerController", "assetCodeInputField [UIInput] input:costume_11" },
				new[] { "LiveControllerActivator raidLiveId=raid-1", "LiveController", "LiveTitleView/raidLiveViewModel/Name [UILabel] " + Name(GameRun.Answer("raid_lives/raid-1.json")["raid_live"]) },
				new[] { "LiveExtraGameControllerActivator raidLiveId=raid-1", "LiveExtraGameController", "LiveExtraGameBonusView/thresholdLabel [UILabel] " + (int)GameRun.Answer("raid_lives/raid-1/extra_game.json")["raid_live"]["extra_game_bonus_threshold"] },
				new[] { "LoginAttentionCdCountdownControllerActivator loginAttentionId=1", "LoginAttentionCdCountdownController", "loginAttentionViewModel/Id [UILabel] " + (int)GameRun.Answer("login_attentions/1.json")["login_attention"]["id"] },
				new[] { "LoginAttentionGroupCdCountdownControllerActivator loginAttentionGroupId=1 loginAttentionId=1", "LoginAttentionGroupCdCountdownController", "loginAttentionGroupViewModel/Name [UILabel] " + Name(GameRun.Answer("login_attention_groups/1.json")["login_attention_group"]) },
				new[] { "LoginAttentionPlayListControllerActivator loginAttentionId=1", "LoginAttentionPlayListController", "header/title [UILabel] " + Name(GameRun.Answer("login_attentions/1.json")["login_attention"]) },
				new[] { "LoginBonusDetailControllerActivator loginBonusId=1", "LoginBonusDetailController", "header/title [UILabel] " + Name(GameRun.Answer("login_bonuses/1.json")["login_bonus"]) },
				// the test screens of the development scenes, which show nothing of their own
				new[] { "PreloadAssetsControllerActivator firstControllerName=EffectsController", "EffectsController", "" },
				new[] { "PreloadAssetsControllerActivator firstControllerName=UnitTestDriverController", "UnitTestDriverController", "" },
			};
			foreach (string[] scene in scenes)
			{
				// Each scene runs in its own GameRun, disposed before the next one starts. The
				// row's first string is split on spaces into the activator name and its field
				// settings after "--scene".
				using (var game = new GameRun(null, null, null, new[] { "--scene" }.Concat(scene[0].Split(' ')).ToArray()))
				{
					// Waiting for the controller first and then for the row's text lets a screen
					// fill in after it has opened.
					game.Show("wait " + scene[1]);
					game.ShowUntil(scene[2]);
				}
			}
		}
	}
}
