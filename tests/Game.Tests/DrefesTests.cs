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

		static int Count(string screen, string text)
		{
			int count = 0;
			for (int i = screen.IndexOf(text); i >= 0; i = screen.IndexOf(text, i + 1))
				count++;
			return count;
		}
	}
}
