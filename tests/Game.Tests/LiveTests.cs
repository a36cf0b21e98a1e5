using System;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Raid lives and the normal event as a user reaches them from the Map's live button: the screen after the taps shows
	/// what the server stand-in's data says.
	/// </summary>
	public class LiveTests
	{
		internal static readonly string[] ToLiveList =
		{
			"wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
			"tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickLive", "wait LiveListController",
		};

		/// <summary>
		/// The event is reached from the live list, so its path extends ToLiveList.
		/// </summary>
		internal static readonly string[] ToEvent = Then(ToLiveList, "tap LiveListController.OnClickEvent", "wait EventNormalController");

		/// <summary>
		/// This builds a new array, so the shared static paths are never changed by a test.
		/// </summary>
		internal static string[] Then(string[] path, params string[] more)
		{
			var all = new string[path.Length + more.Length];
			path.CopyTo(all, 0);
			more.CopyTo(all, path.Length);
			return all;
		}

		static JsonNode RaidLive(string id)
		{
			return GameRun.Answer("raid_lives/" + id + ".json")["raid_live"];
		}

		/// <summary>Taps the object until the screen shows the text (a scene that waits for a tap at a moment of its own).</summary>
		internal static string TapUntil(GameRun game, string tap, string text)
		{
			string screen = "";
			// The screen starts empty, so at least one tap is always made. After 40 taps (about 20
			// seconds of waits) the assertion fails and shows the last screen.
			for (int i = 0; i < 40 && !screen.Contains(text); i++)
				screen = game.Show("tap " + tap, "wait 0.5");
			Assert.Contains(text, screen);
			return screen;
		}

		// The list shows the lives on stage, and the ended ones under their tab. The ended live's detail: its gifts (event
		// points with the encore's share), the scout banner shown for a live not won, the OK button to the screen the server
		// names; the banner opens the scout its campaign names.
		[Fact]
		public void FinishedLiveShowsItsGiftsAndLeadsWhereTheServerAndItsBannerName()
		{
			JsonNode detail = GameRun.Answer("raid_lives/raid-2.json");
			JsonNode onStage = RaidLive("raid-1")["live"], ended = detail["raid_live"]["live"];
			using (var game = new GameRun())
			{
				string screen = game.Show(ToLiveList);
				Assert.Contains("nowPerformanceScrollView/scrollView/scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)onStage["name"], screen);
				// The ended live shows only under the finished tab.
				Assert.DoesNotContain((string)ended["name"], screen);
				Assert.Contains("eventViewModel/Name [UILabel] " + (string)GameRun.Answer("raid_lives.json")["event"]["name"], screen);

				screen = game.Show("tap navigationMenu/finished");
				Assert.Contains("endedScrollView/scrollView/scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)ended["name"], screen);
				Assert.DoesNotContain("nowPerformanceScrollView", screen);

				screen = game.Show("tap LiveScrollViewItem.OnClickButton", "wait LiveDetailController");

				Assert.Contains("header/title [UILabel] " + GameRun.Text("LiveResult"), screen);
				Assert.Contains("liveEventPoint [UILabel] " + string.Format(GameRun.Text("PresentEventPointTitle"), 420), screen);
				Assert.Contains("liveExtraGameEventPoint [UILabel] " + string.Format(GameRun.Text("PresentEventPointWithExtraGameTitle"), 120), screen);

				screen = game.Show("tap LiveDetailController.OnClickOkButton", "wait " + (string)detail["app_controller_name"]);
				// The detail's answer names LiveListController, the screen the OK button leads to.
				Assert.StartsWith("UI Root/LiveListController/", screen);

				// Back on the list, the finished tab must be chosen again before its live can be
				// opened.
				game.Show("tap navigationMenu/finished", "tap LiveScrollViewItem.OnClickButton", "wait LiveDetailController");
				screen = game.Show("tap LiveDetailController.OnClickGachaCampaignBanner", "wait " + (string)detail["gacha_campaign"]["controller_name"]);
				Assert.StartsWith("UI Root/GachaListController/", screen);
			}
		}

		// Two LP ask for two units: the second has two cards of five, so joining is refused before any request. Declining
		// the live asks first, then the refusal's answer sends the user where the detail's answer names.
		[Fact]
		public void JoiningWithAnIncompleteUnitIsRefusedAndTheLiveCanBeDeclined()
		{
			using (var game = new GameRun())
			{
				game.Show(Then(ToLiveList, "tap LiveScrollViewItem.OnClickButton", "wait LiveDetailController", "tap selectLPView/LP2Button",
					"tap LiveDetailController.OnClickJoinLive"));
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("LiveDetailCannotJoinMessage"));
				Assert.StartsWith("UI Root/LiveDetailController/", screen);
				// The detail's own name contains "LiveController", so it is removed first; what
				// remains checks that the live never started.
				Assert.DoesNotContain("LiveController", screen.Replace("LiveDetailController", ""));

				// The refusal dialog must be closed before the refuse button can be reached.
				game.Send("tap DialogView/okButton", "wait 0.5", "tap LiveDetailController.OnClickRefuseButton");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("LiveRefuseConfirmMessage"));
				screen = game.Show("tap DialogView/okButton", "wait " + (string)GameRun.Answer("raid_lives/raid-1.json")["app_controller_name"]);
				Assert.StartsWith("UI Root/LiveListController/", screen);
			}
		}

		// The on-stage live with one LP: the appeals play to the win, the encore opens, the roulette plays itself out
		// and its result adds the bonus points; then the live's detail again.
		[Fact]
		public void LivePlaysToItsWinAndTheEncoreRouletteToItsResult()
		{
			JsonNode live = RaidLive("raid-1")["live"];
			JsonNode result = GameRun.Answer("raid_lives/raid-1/extra_game_result.json");
			using (var game = new GameRun())
			{
				game.Show(Then(ToLiveList, "tap LiveScrollViewItem.OnClickButton", "wait LiveDetailController", "tap LiveDetailController.OnClickJoinLive",
					"wait LiveController"));
				string screen = game.ShowUntil("LiveTitleView/characterComment [UILabel] " + (string)live["comments_map"]["request"]);
				Assert.Contains("LiveTitleView/titleChars0 [UILabel] S", screen);

				TapUntil(game, "transitionAnimator/tapEventListener", "LiveWinTextView/characterComment [UILabel] " + (string)live["comments_map"]["success"]);
				screen = game.Show("wait 1");
				Assert.Contains("achievementRatio/percent [UILabel] 100%", screen);

				// the encore's appearance stops until a tap on the layer it puts over the live
				game.Show("tap transitionAnimator/tapEventListener", "wait 2");
				game.Show("tap PlainViewLayer[2]", "wait LiveExtraGameController");
				game.ShowUntil("LiveExtraGameBonusView/thresholdLabel [UILabel] " + (int)RaidLive("raid-1/appeal")["extra_game_bonus_threshold"]);
				game.Show("wait 1", "tap LiveExtraGameBonusView/eventListener");
				game.ShowUntil("timer/countLabel");
				// the auto button plays the five turns (no sign on the screen but the characters), then a tap sends the result
				game.Show("tap LiveExtraGameAutoButton.OnClickButton", "wait 10", "tap PlainViewLayer");
				// The total is the base points plus the bonus: 300 and 60 would show 360.
				screen = game.ShowUntil("LiveExtraGameResultView/eventPointLabel [UILabel] " + ((int)result["event_point"] + (int)result["bonus_event_point"]));
				Assert.Contains("LiveExtraGameResultView/resultText1/eventPoint [UILabel] " + (int)result["bonus_event_point"], screen);

				// The result waits for taps at moments of its own, so this taps until the detail
				// is the root screen again.
				TapUntil(game, "LiveExtraGameResultView/eventListener", "UI Root/LiveDetailController/");
			}
		}

		[Fact]
		public void EventTopShowsTheEventAndTheUserAndItsRulesPageByPage()
		{
			JsonNode answer = GameRun.Answer("event/normal/1.json");
			using (var game = new GameRun())
			{
				string screen = game.Show(ToEvent);

				Assert.Contains("eventInfoViewModel/Name [UILabel] " + (string)answer["event"]["name"], screen);
				Assert.Contains("eventUserViewModel/rank [UILabel] " + (int)answer["event_user"]["rank"], screen);
				Assert.Contains("eventUserViewModel/point [UILabel] 5,400", screen);
				Assert.Contains("pointBonusIconBadge/badgeLabel [UILabel] 1", screen);
				Assert.Contains("questButton [UIButton] button enabled", screen);

				screen = game.Show("tap EventNormalController.OnClickEventRule", "wait 1");
				// The rules have two pages; the next-page button moves to the second.
				Assert.Contains("EventRulePopupView/currentPageInTotalLabel [UILabel] 1/2", screen);
				screen = game.Show("tap EventRuleView.OnClickNextPage");
				Assert.Contains("EventRulePopupView/currentPageInTotalLabel [UILabel] 2/2", screen);
			}
		}

		// The point bonuses: two received, one to receive, two not reached; receiving one, then all.
		[Fact]
		public void EventPointBonusesAreReceivedOneByOneOrAll()
		{
			const string item = "pointBonusScrollViewItemPrefab(Clone)";
			using (var game = new GameRun())
			{
				string screen = game.Show(Then(ToEvent, "tap EventNormalController.OnClickPointBonus", "wait EventNormalMenuController"));

				Assert.Equal(2, Count(screen, item + "/navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle")));
				Assert.Equal(1, Count(screen, item + "/navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle")));
				Assert.Contains("receiveAllPointBonusesButton [UISprite] sprite:btn_basicyellow", screen);

				// Item [3] is the one bonus still to receive. Once it is received, nothing is left
				// and the receive-all button turns gray.
				game.Send("tap " + item + "[3]/PointBonusScrollViewItem.OnClickReceive");
				screen = game.ShowUntil("receiveAllPointBonusesButton [UISprite] sprite:btn_basicgray");
				Assert.Equal(3, Count(screen, item + "/navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle")));

				screen = game.Show("tap PointBonusView.OnReceiveAllItems", "wait 1");
				// Receiving all changes nothing now: the two bonuses not reached stay unreceived.
				Assert.Equal(3, Count(screen, item + "/navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle")));
			}
		}

		// The ranking bonuses are received once the event has ended (the menu's answer says it has): the user's rank is in the
		// third range; the ranking lists the top users.
		[Fact]
		public void RankingBonusIsReceivedOnceTheEventHasEnded()
		{
			JsonNode ranking = GameRun.Answer("event/normal/1/ranking.json")["ranking"];
			const string item = "rankingBonusScrollViewItemPrefab(Clone)";
			// Only the menu's answer is changed. An end time marks the event ended, so the ranking
			// bonus can be received.
			Action<JsonObject> ended = _json => _json["event"]["ended_at"] = "2025-03-31 14:59:59";
			using (var game = new GameRun(answer: "event/normal/1/ranking_bonuses.json", change: ended))
			{
				string screen = game.Show(Then(ToEvent, "tap EventNormalController.OnClickRankingBonus", "wait EventNormalMenuController"));
				Assert.Contains(item + "/rankRangeEnd [UILabel] 1,000", screen);
				Assert.Contains(item + "/navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle"), screen);

				// Item [3] is the third range, the one holding the user's rank.
				game.Send("tap " + item + "[3]/RankingBonusScrollViewItem.OnClickReceive");
				screen = game.ShowUntil(item + "/navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle"));
				// No receive button remains once the user's range is received.
				Assert.Equal(0, Count(screen, item + "/navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle")));

				screen = game.Show("tap bonusMenu/rankingButton", "wait 1");
				Assert.Contains("rankingScrollViewItemPrefab(Clone)/nameLabel [UILabel] " + (string)ranking[0]["user"]["name"], screen);
			}
		}

		internal static int Count(string screen, string line)
		{
			int count = 0;
			// Lines are matched at their end, so the path before the text does not matter. The
			// trailing '\r' is trimmed, so screens with CRLF line ends count the same.
			foreach (string shown in screen.Split('\n'))
				count += shown.TrimEnd('\r').EndsWith(line) ? 1 : 0;
			return count;
		}
	}
}
