using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The Drefes league and the Drefes event as a user goes through them: from My Page over the Map to the Drefes top,
	/// with the server stand-in's answers.
	/// </summary>
	public class DrefesTests
	{
		static readonly string[] ToTheTop =
		{
			"wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
			"tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickDrefes", "wait DrefesLeagueTopController",
		};

		static string[] Then(params string[] commands)
		{
			var all = new string[ToTheTop.Length + commands.Length];
			ToTheTop.CopyTo(all, 0);
			commands.CopyTo(all, ToTheTop.Length);
			return all;
		}

		[Fact]
		public void LeagueTopShowsTheLeagueAndTheEventOpenForApplication()
		{
			JsonNode top = GameRun.Answer("drefes/leagues/top.json");
			JsonNode user = top["drefes_league_user"];
			using (var game = new GameRun())
			{
				string screen = game.Show(ToTheTop);

				Assert.Contains("drefesLeagueDetailView/drefesLeagueUserViewModel/Name [UILabel] " + (string)user["name"], screen);
				Assert.Contains("drefesLeagueDetailView/drefesLeagueUserViewModel/point [UILabel] " + (int)user["point"], screen);
				Assert.Contains("drefesLeagueDetailView/nextLeaguePoint [UILabel] " + (int)user["max_point"] + GameRun.Text("DrefesLeaguePointSuffix"), screen);
				Assert.Contains("drefesLeagueFreeBattleCountView/count [UISprite] sprite:text_lpnum" + (int)top["remaining_free_battle_count"], screen);
				Assert.Contains("DrefesLeagueTopController/drefesEventApplicationPeriodButton [UIButton]", screen);
				Assert.DoesNotContain("drefesEventAppliedButton", screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + GameRun.Text("DrefesLeagueTopLeagueHeldMessage"), screen);
			}
		}

		[Fact]
		public void AboutTheEventShowsTheRulePages()
		{
			using (var game = new GameRun())
			{
				game.Show(Then("tap DrefesLeagueTopController.OnClickAboutDrefesEvent"));
				Assert.Contains("EventRulePopupView/currentPageInTotalLabel [UILabel] 1/2", game.ShowUntil("EventRulePopupView"));
				string screen = game.Show("tap EventRuleView.OnClickNextPage");

				Assert.Contains("EventRulePopupView/currentPageInTotalLabel [UILabel] 2/2", screen);
			}
		}

		[Fact]
		public void LeagueDetailShowsTheNextBonusAndTheBonusOfEachLeague()
		{
			JsonNode detail = GameRun.Answer("drefes/leagues/1.json");
			using (var game = new GameRun())
			{
				string screen = game.Show(Then("tap DrefesLeagueTopController.OnClickLeagueDetailButton", "wait DrefesLeagueDetailController"));
				Assert.Contains("drefesLeagueDetailView/drefesLeagueBonusViewModel/LeagueRank [UILabel] " + (int)detail["next_league_bonus"]["league_rank"], screen);
				Assert.DoesNotContain("bonusListScrollViewItemPrefab(Clone)", screen);

				screen = game.Show("tap drefesLeagueMenu/leagueBonusButton", "wait 0.5");
				Assert.DoesNotContain("drefesLeagueDetailView", screen);
				// ranks 1 and 2 are received (received_bonus_map), the higher ones not yet reached
				Assert.Equal(2, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle")));
				Assert.Equal(detail["drefes_league_bonuses"].AsArray().Count - 2, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventNotAchievedButtonTitle")));

				screen = game.Show("back", "wait DrefesLeagueTopController");
				Assert.StartsWith("UI Root/DrefesLeagueTopController/", screen);
			}
		}

		static readonly string[] ToTheRivalDetail =
		{
			"tap DrefesLeagueTopController.OnClickLeagueButton", "wait DrefesLeagueRivalsController",
			"tap DrefesLeagueRivalScrollViewItem.OnClickItem", "wait DrefesLeagueRivalDetailController",
		};

		[Fact]
		public void LeagueRivalsListTheRivalsAndTheUnitAndARivalOpensItsDetail()
		{
			JsonNode rivals = GameRun.Answer("drefes/leagues/1/rivals.json");
			using (var game = new GameRun())
			{
				string screen = game.Show(Then("tap DrefesLeagueTopController.OnClickLeagueButton", "wait DrefesLeagueRivalsController"));
				foreach (JsonNode each in rivals["rival_drefes_league_users"].AsArray())
					Assert.Contains("rivalScrollViewItemPrefab(Clone)/drefesUserViewModel/Name [UILabel] " + (string)each["name"], screen);
				Assert.Contains("DrefesLeagueRivalsController/unitViewModel/Name [UILabel] " + (string)rivals["unit"]["name"], screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + GameRun.Text("DrefesDetailSelectRivalMessage")
					+ string.Format(GameRun.Text("DrefesLeagueFreeLpMessageFormat"), (int)rivals["remaining_free_battle_count"]), screen);

				// the last rival of the list
				JsonNode rival = rivals["rival_drefes_league_users"][1];
				screen = game.Show("tap DrefesLeagueRivalScrollViewItem.OnClickItem", "wait DrefesLeagueRivalDetailController");
				Assert.Contains("rivalUnitViewModel/Name [UILabel] " + (string)rival["unit"]["name"], screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + string.Format(GameRun.Text("DrefesConfirmMessageFormat"), (string)rival["name"]), screen);
				Assert.Contains("DrefesLeagueRivalDetailController/useLpMessage [UILabel] " + GameRun.Text("DrefesLeagueRivalDetailFreeLpMessage"), screen);

				screen = game.Show("back", "wait DrefesLeagueRivalsController");
				Assert.StartsWith("UI Root/DrefesLeagueRivalsController/", screen);
			}
		}

		// One turn chosen by hand (the last card, twice: select, then appeal), the rest played by the skip button.
		[Fact]
		public void LeagueBattlePlaysToItsEndAndTheResultShowsTheRewards()
		{
			JsonNode result = GameRun.Answer("drefes/leagues/1/battle_result.json");
			using (var game = new GameRun())
			{
				game.Show(Then(ToTheRivalDetail));
				game.Show("tap DrefesLeagueRivalDetailController.OnClickBattleExecuteButton", "wait DrefesLeagueBattleExecuteController");
				game.ShowUntil("selectCardButtons4/button [UIButton] button enabled");
				game.Send("tap BattleSelectCardButton.OnClickButton", "tap BattleSelectCardButton.OnClickButton");
				game.ShowUntil("BattleTurnView/rivalPointLabel");
				game.ShowUntil("selectCardButtons0/button [UIButton] button enabled");
				game.Show("tap BattleSceneManager.OnClickSkipButton", "wait 2", "tap DrefesLeagueBattleExecuteController/touchEventListener");

				string screen = game.ShowUntil("DrefesLeagueBattleResultView/touchScreenSprite");
				Assert.Contains("DrefesLeagueBattleResultView/gotPointLabel [UILabel] +" + (int)result["got_point"], screen);
				Assert.Contains("DrefesLeagueBattleResultView/pointLabel [UILabel] " + (int)result["drefes_league_user"]["point"], screen);

				screen = game.Show("tap DrefesLeagueBattleResultView/touchEventListener", "wait DrefesLeagueBattleResultController");
				Assert.Contains("DrefesLeagueBattleResultController/winLabel", screen);
				Assert.Contains("PresentListNoticeView/title [UILabel] " + GameRun.Text("DrefesLeagueReceivedPresentsTitle"), screen);
				Assert.Equal(result["received_presents"].AsArray().Count, Count(screen, "PresentListNoticeView/listScrollView/scrollViewItemPrefab(Clone)/Id "));

				screen = game.Show("tap PresentListNoticeView.OnClickClose", "wait 0.5", "tap DrefesLeagueBattleResultController.OnClickOkButton", "wait DrefesLeagueRivalsController");
				Assert.StartsWith("UI Root/DrefesLeagueRivalsController/", screen);
			}
		}

		// No free battle and no LP: the battle button offers the LP recovery instead; a candy recovers it and the battle starts.
		[Fact]
		public void LeagueBattleWithoutLpOffersTheRecoveryFirst()
		{
			using (var game = new GameRun(answer: "drefes/leagues/1/rivals.json", change: _json =>
			{
				_json["remaining_free_battle_count"] = 0;
				JsonNode user = GameRun.Answer("mypage.json")["user"].DeepClone();
				user["lp"] = 0;
				user["lp_updated_at"] = (string)GameRun.Answer("assets/preload.json")["current_time"];
				_json["user"] = user;
			}))
			{
				string screen = game.Show(Then(ToTheRivalDetail));
				Assert.Contains("DrefesLeagueRivalDetailController/useLpMessage [UILabel] " + GameRun.Text("DrefesLeagueRivalDetailUseLpMessage"), screen);

				game.Send("tap DrefesLeagueRivalDetailController.OnClickBattleExecuteButton");
				screen = game.ShowUntil("ItemDialogView/title");
				Assert.Contains("ItemDialogView/title [UILabel] " + GameRun.Text("LPRecoverConfirmTitleBeforeLive"), screen);
				Assert.Contains("itemConsumeScrollViewItemPrefab(Clone)/itemViewModel/Name [UILabel] Candy", screen);
				Assert.DoesNotContain("DrefesLeagueBattleExecuteController", screen);

				game.Send("tap ItemDialogView/scrollView/itemConsumeScrollViewItemPrefab(Clone)/useButton");
				game.ShowUntil("DialogView/okButton");
				game.Send("tap DialogView/okButton");
				for (int i = 0; i < 20 && game.Show("wait 0.5").Contains("ItemDialogView"); i++) { }
				screen = game.Show("tap DrefesLeagueRivalDetailController.OnClickBattleExecuteButton", "wait DrefesLeagueBattleExecuteController");
				Assert.StartsWith("UI Root/DrefesLeagueBattleExecuteController/", screen);
			}
		}

		static int Count(string screen, string text)
		{
			int count = 0;
			for (int i = screen.IndexOf(text); i >= 0; i = screen.IndexOf(text, i + 1))
				count++;
			return count;
		}
	}
}
