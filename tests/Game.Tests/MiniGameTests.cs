/*
 * Drives the game with GameRun's scripted steps (taps, waits, back, input) and checks the screen
 * text each step returns against the JSON answers the same run serves, so expected values mostly
 * come from GameRun.Answer rather than literals. Each test reaches its screen from the title
 * through SpecialTests.ToCampaign, which finds the banner's place in mypage.json's campaign list.
 * ToRoadMap builds on that for the road map tests, and ReadStory steps through a story in the
 * order its read.json lists the paragraphs. Each test owns its GameRun inside a using block, so no
 * run state passes from one test to another.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The mini-games as a user reaches them from My Page's campaign banners: the Yowapeda collaboration (its top, the road
	/// map and what it opens, the ride after a quest) and the shooting game (its stage list and a stage played).
	/// </summary>
	public class MiniGameTests
	{
		/// <summary>
		/// Read once and shared by the tests of this class, which only read it; the area number the
		/// road map shows is formatted from its current_area_number.
		/// </summary>
		static readonly JsonNode RoadMap = GameRun.Answer("collabo_event_yowapeda/road_map.json");

		/// <summary>
		/// Returns the road map's screen; the wait step holds the script until
		/// YowapedaRoadMapController is reached, so callers can check the road map's labels at
		/// once.
		/// </summary>
		static string ToRoadMap(GameRun game)
		{
			SpecialTests.ToCampaign(game, "YowapedaTopController");
			return game.Show("tap YowapedaTopController.OnClickRoadMap", "wait YowapedaRoadMapController");
		}

		// The distance a quest rode, its jewels turned to distance, to My Page; the top's reached mission gives its reward,
		// the road of a card not owned is refused; with no quest under way, "To the quests" opens the collaboration's quests.
		[Fact]
		public void QuestRideAndYowapedaTopMissions()
		{
			JsonNode top = GameRun.Answer("collabo_event_yowapeda/top.json");
			// The quest result banner carries the ride's figures in its controller_params; First
			// throws if mypage.json has no banner for that controller.
			JsonNode campaign = GameRun.Answer("mypage.json")["campaigns"].AsArray().First(_campaign => (string)_campaign["controller_name"] == "YowapedaQuestResultController");
			JsonNode ride = campaign["controller_params"];
			// The total label shows the distance before the quest plus both added distances, e.g.
			// 10,000 + 2,000 + 500 gives 12500, which "#,0" writes with thousands grouping as
			// 12,500.
			int total = (int)ride["before_cycling_distance"] + (int)ride["base_added_distance"] + (int)ride["additional_added_distanse"];
			// The quest list checked at the end is the answer for the top's quest_category_id, so
			// its names follow whatever id top.json holds.
			JsonNode quests = GameRun.Answer("quests/quest_category_id=" + (int)top["quest_category_id"] + ".json");
			// The change rewrites the quests/current.json answer so its app_controller_name is
			// QuestCategoryListController; the last steps of the test rely on it to reach
			// QuestListController.
			using (var game = new GameRun(answer: "quests/current.json", change: _json => _json["app_controller_name"] = "QuestCategoryListController"))
			{
				SpecialTests.ToCampaign(game, "YowapedaQuestResultController");
				// ShowUntil waits for the total, then the added distances are checked through the
				// same format texts the labels use, so a changed format text changes both sides
				// alike.
				string screen = game.ShowUntil("totalDistanceLabel [UILabel] " + total.ToString("#,0"));
				Assert.Contains("baseAddedDistanceLabel [UILabel] " + SpecialTests.Text("AddValueFormat", (int)ride["base_added_distance"]), screen);
				Assert.Contains("additionalAddedDistanceLabel [UILabel] " + SpecialTests.Text("AddValueFormatWithParenthesis", (int)ride["additional_added_distanse"]), screen);

				// A half-second wait comes before the tap on TouchScreenView, which takes the
				// result screen back to My Page.
				screen = game.Show("wait 0.5", "tap TouchScreenView", "wait MyPageController");
				Assert.StartsWith("UI Root/MyPageController/", screen);

				// Already on My Page, so only OpenCampaign's steps are needed, not the route from
				// the title.
				screen = game.Show(SpecialTests.OpenCampaign("YowapedaTopController"));
				Assert.Contains("YowapedaTopController/viewModel/Name [UILabel] " + (string)top["collabo_event"]["name"], screen);
				// The badge counts one mission ready to receive; once it is received the badge no
				// longer reads 1.
				Assert.Contains("YowapedaTopController/missionBadge/badgeLabel [UILabel] 1", screen);

				screen = game.Show("tap YowapedaTopController.OnClickMission", "wait 0.5");
				foreach (JsonNode mission in top["collabo_event_missions"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/viewModel/Name [UILabel] " + (string)mission["name"], screen);
				// Item indices in brackets are 1-based, as OpenCampaign's FindIndex + 1 shows:
				// item [1] is the reached mission, item [2] the one refused below.
				screen = game.Show("tap scrollViewItemPrefab(Clone)[1]/CollaboEventMissionScrollViewItem.OnClickReceive", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("RookieMissionSendPresentListMessage"), screen);
				// The server log shows the receive request was answered with 200, which the dialog
				// text alone would not prove.
				Assert.Contains("POST /collabo_events/7/receive_mission_bonus -> 200", game.ServerLog);
				Assert.DoesNotContain("YowapedaTopController/missionBadge/badgeLabel [UILabel] 1", screen);

				screen = game.Show("tap DialogView/okButton", "tap scrollViewItemPrefab(Clone)[2]/CollaboEventMissionScrollViewItem.OnClickReceive", "wait 0.5");
				// The second mission is refused with UnlockConditionNoCard, the case of a card the
				// user does not own.
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("UnlockConditionNoCard"), screen);

				screen = game.Show("tap DialogView/okButton", "tap QuestConductor.OnClickQuest", "wait QuestListController");
				// The category name and every quest name come from the answer picked by
				// quest_category_id above.
				Assert.Contains("questCategoryViewModel/name [UILabel] " + (string)quests["quest_category"]["name"], screen);
				foreach (JsonNode quest in quests["quests"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/name [UILabel] " + (string)quest["name"], screen);
			}
		}

		// The partner is chosen among the idols but the current and the refused ones; an area's live stage opens, a locked one does not.
		[Fact]
		public void RoadMapChangesThePartnerAndOpensAnAreasLiveStage()
		{
			using (var game = new GameRun())
			{
				string screen = ToRoadMap(game);
				Assert.Contains("YowapedaRoadMapController/areaLabel [UILabel] " + SpecialTests.Text("CollaboEventYowapedaRoadMapAreaFormat", (int)RoadMap["current_area_number"]), screen);
				// These distances are literals, not read from RoadMap, and are written with
				// thousands grouping.
				Assert.Contains("YowapedaRoadMapController/cyclingDistanceLabel [UILabel] 12,500", screen);
				Assert.Contains("YowapedaRoadMapController/nextBonusDistanceLabel [UILabel] 15,000", screen);

				screen = game.Show("tap YowapedaRoadMapController.OnClickChangePartner", "wait 0.5");
				Assert.Contains("SelectCharacterView/title [UILabel] " + GameRun.Text("CollaboEventYowapedaChangePartner"), screen);
				Assert.Contains("SelectCharacterView/scrollView/scrollViewItemPrefab(Clone)/Name [UILabel] Subaru Akehoshi", screen);
				// Only the absence of these two names is checked, so any other idol in the list
				// passes.
				Assert.DoesNotContain("scrollViewItemPrefab(Clone)/Name [UILabel] Hokuto Hidaka", screen);
				Assert.DoesNotContain("scrollViewItemPrefab(Clone)/Name [UILabel] Leo Tsukinaga", screen);
				// A tap with no index takes the first item, and choosing it closes
				// SelectCharacterView.
				screen = game.Show("tap SelectCharacterView/scrollView/scrollViewItemPrefab(Clone)", "wait 0.5");
				Assert.DoesNotContain("SelectCharacterView", screen);

				screen = game.Show("tap YowapedaRoadMapController.OnClickLiveStage", "wait 0.5");
				Assert.Contains("YowapedaLiveStageCharacterScrollViewItem(Clone)/selectButtonLabel [UILabel] " + GameRun.Text("FindConditionNotReleased"), screen);
				// Lines counts screen lines ending in the disabled button text, so exactly one
				// live stage is locked; item [2], tapped next, opens its stage.
				Assert.Equal(1, SpecialTests.Lines(screen, "YowapedaLiveStageCharacterScrollViewItem(Clone)/selectButton [UIButton] button disabled"));
				screen = game.Show("tap YowapedaLiveStageCharacterScrollViewItem(Clone)[2]/YowapedaLiveStageCharacterScrollViewItem.OnClickSelect", "wait YowapedaLiveStageController",
					"back", "wait YowapedaRoadMapController");
				Assert.StartsWith("UI Root/YowapedaRoadMapController/", screen);
			}
		}

		// Receiving a bonus that is a story unlocks it; receiving all leaves none to receive.
		[Fact]
		public void DistanceBonusesAreReceivedOneByOneOrAll()
		{
			// The receive label is counted rather than searched for, since each bonus ready to
			// receive shows one.
			string receive = "navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle");
			using (var game = new GameRun())
			{
				ToRoadMap(game);
				string screen = game.Show("tap YowapedaRoadMapController.OnClickDistanceBonusList", "wait YowapedaDistanceBonusListController");
				Assert.Contains("pointBonusView/pointBonusTitle [UILabel] " + (string)GameRun.Answer("collabo_event_yowapeda/distance_bonuses.json")["page_title"], screen);
				Assert.Contains("pointBonusScrollViewItemPrefab(Clone)/point [UILabel] 15,000", screen);
				// One bonus is ready at first.
				Assert.Equal(1, SpecialTests.Lines(screen, receive));

				// Item [3] is a story bonus, so receiving it shows UnlockStoryView; ShowUntil
				// waits for that view's read button.
				game.Send("tap pointBonusScrollViewItemPrefab(Clone)[3]/PointBonusScrollViewItem.OnClickReceive");
				screen = game.ShowUntil("UnlockStoryView/readNowButton");
				Assert.Equal(0, SpecialTests.Lines(screen, receive));
				// With nothing left to receive, the receive-all button turns gray.
				Assert.Contains("receiveAllPointBonusesButton [UISprite] sprite:btn_basicgray", screen);

				// The list is reopened from the road map before receive all is tapped, and the
				// count is checked again after it.
				screen = game.Show("tap UnlockStoryView.Close", "back", "wait YowapedaRoadMapController", "tap YowapedaRoadMapController.OnClickDistanceBonusList",
					"wait YowapedaDistanceBonusListController", "tap PointBonusView.OnReceiveAllItems", "wait 0.5");
				Assert.Equal(0, SpecialTests.Lines(screen, receive));
			}
		}

		// The taps of the timed game count; its result shows the distance ridden, and a tap returns to the road map.
		[Fact]
		public void TrainingGameRidesToItsResult()
		{
			// The finish answer gives both the total and the ride with item that the result screen
			// must show.
			JsonNode finish = GameRun.Answer("collabo_event_yowapeda/training_game_finish.json");
			using (var game = new GameRun())
			{
				ToRoadMap(game);
				string screen = game.Show("tap YowapedaRoadMapController.OnClickTrainingGame", "wait 0.5");
				// The item view opens with a use count of 1, in its unit format.
				Assert.Contains("YowapedaTrainingGameUseItemView/useCountLabel [UILabel] " + SpecialTests.Text("CollaboEventYowapedaTrainingGameUseItemCountWithUnit", 1), screen);

				// After the 1.5-second wait and before any tap, the cadence shows its first level.
				screen = game.Show("tap YowapedaTrainingGameUseItemView.OnClickStart", "wait YowapedaTrainingGameController", "wait 1.5");
				Assert.Contains("YowapedaTrainingGameController/cadenceLv [UISprite] sprite:img_cadence1", screen);
				// Twelve taps, six pairs alternating left and right widget, sent as one batch.
				game.Send(Enumerable.Range(0, 6).SelectMany(_i => new[] { "tap YowapedaTrainingGameTouchView/leftWidget", "tap YowapedaTrainingGameTouchView/rightWidget" }).ToArray());
				// ShowUntil gets a limit of 15 here so it can keep waiting while the timed game
				// runs down.
				screen = game.ShowUntil("totalDistanceLabel [UILabel] " + ((int)finish["total_cycling_distance"]).ToString("#,0"), 15);
				// The result label puts + before the distance and has no thousands grouping,
				// unlike the total.
				Assert.Contains("resultDistanceLabel [UILabel] +" + (int)finish["result_cycling_distance_with_item"], screen);
				// The first time digit reads sec0 once the game has ended.
				Assert.Contains("YowapedaTrainingGameController/timeFirstDigit [UISprite] sprite:sec0", screen);

				// As after the quest, a short wait and a tap on TouchScreenView leave the result,
				// here for the road map.
				screen = game.Show("wait 0.5", "tap TouchScreenView", "wait YowapedaRoadMapController");
				Assert.StartsWith("UI Root/YowapedaRoadMapController/", screen);
			}
		}

		// The next stage plays after its story: the chosen ship against the enemies to the boss, the score to the result, the
		// story after it, and the list with the stage cleared.
		[Fact]
		public void ShootingStagePlaysToItsResult()
		{
			using (var game = new GameRun())
			{
				// At first one stage is marked next and two main road pieces show.
				string screen = SpecialTests.ToCampaign(game, "ShootingGameStageListController");
				Assert.Contains("stageScrollViewItemPrefab(Clone)/nextStage [UISprite] sprite:img_next_stage", screen);
				Assert.Equal(2, SpecialTests.Lines(screen, "storyScrollViewItemPrefab(Clone)/road [UISprite] sprite:img_road_main"));

				// The title layer is tapped and half a second passes before icon [2], the next
				// stage, is tapped; its story 252 plays before the stage start view.
				game.Send("tap ShootingGameTitleViewLayer", "wait 0.5", "tap scrollView/stageScrollViewItemPrefab(Clone)/icon[2]");
				ReadStory(game, 252);
				screen = game.ShowUntil("ShootingGameStageStartView/selectShipItemRootObject");
				Assert.Contains("ShootingGameStageSelectShipItem(Clone)/shipViewModel/Name [UILabel] Hokuto's Polaris", screen);

				// Ship item [2] is picked, and the checks after the stage confirm that ship was
				// the one playing.
				game.Send("tap ShootingGameStageSelectShipItem(Clone)[2]/ShootingGameStageSelectShipItem.OnClickSelect", "tap ShootingGameStageStartView.OnClickStart");
				// No taps are sent during the stage; ShowUntil waits, with a limit of 20, for the
				// clear view's third score digit to show 2.
				screen = game.ShowUntil("ShootingGameStageClearView/totalScoreView/digits3 [UISprite] sprite:img_num_2", 20);
				Assert.Contains("ShootingGamePlayerStatusView/shootingGameShipViewModel/Name [UILabel] Hokuto's Polaris", screen);
				// An item dropped during play is on the screen captured at the clear.
				Assert.Contains("ShootingGameItemObject(Clone)/shootingGameItemViewModel/Name [UILabel] Power Star", screen);

				game.Send("tap ShootingGameStageClearView/touchScreen");
				// Story 253 plays after the clear view is tapped.
				ReadStory(game, 253);
				// the list is made again: the stories around the cleared stage are read
				for (int i = 0; i < 20 && SpecialTests.Lines(screen, "road [UISprite] sprite:img_road_main_active") < 3; i++)
					screen = game.Show("wait 0.5");
				// The loop above polls up to 20 times, half a second apart, and stops at three
				// active road pieces; if the limit runs out first, this assertion fails.
				Assert.Equal(3, SpecialTests.Lines(screen, "road [UISprite] sprite:img_road_main_active"));
				// No story screen is left once the list is back.
				Assert.DoesNotContain("StoryLoginStyleController", screen);
			}
		}

		// Taps next at each message of the story once it is shown.
		static void ReadStory(GameRun game, int storyId)
		{
			// Each paragraph's text must show before next is tapped, so taps never run ahead of
			// the story; the story id must have a read.json answer.
			foreach (JsonNode paragraph in GameRun.Answer("stories/" + storyId + "/read.json")["story"]["paragraphs"].AsArray())
			{
				game.ShowUntil("messageLabel [UILabel] " + (string)paragraph["message"]["text"]);
				game.Send("tap StoryController.OnClickNext");
			}
		}
	}
}
