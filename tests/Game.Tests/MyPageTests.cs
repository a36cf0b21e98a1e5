using System;
using System.Diagnostics;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// My Page's own jobs as a user meets them: the pop-ups of the day's login, the buttons and banners of the home screen.
	/// </summary>
	public class MyPageTests
	{
		static readonly string[] ToMyPage = { "wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController" };

		const string DailyDescription = "Today's login bonus: 3,000 produce points were sent to your present box.";

		/// <summary>
		/// The game on a day whose My Page answer also carries the keys ("key=file"), each taken with its assets from
		/// another answer of the data world, and the daily login bonus when it is given.
		/// </summary>
		static GameRun OnADayWith(bool dailyLoginBonus, params string[] keysFromFiles)
		{
			return new GameRun(answer: "mypage.json", change: _json =>
			{
				if (dailyLoginBonus)
					_json["daily_login_bonus"] = new JsonObject { ["description"] = DailyDescription, ["user_present"] = GameRun.Answer("user/presents.json")["presents"][0].DeepClone() };
				foreach (string keyFromFile in keysFromFiles)
				{
					string[] parts = keyFromFile.Split('=');
					JsonNode source = GameRun.Answer(parts[1]);
					_json[parts[0]] = source[parts[0]].DeepClone();
					JsonArray assets = _json["assets"].AsArray();
					foreach (JsonNode asset in source["assets"].AsArray())
					{
						if (!assets.Any(_asset => (string)_asset["asset_code"] == (string)asset["asset_code"]))
							assets.Add(asset.DeepClone());
					}
				}
			});
		}

		/// <summary>Taps until the screen shows the text (or no longer does): a tap counts only once the animation before it has ended.</summary>
		static string TapUntil(GameRun game, string tap, string text, bool shown = true)
		{
			string screen = "";
			for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 30; )
			{
				screen = game.Show(tap, "wait 0.5");
				if (screen.Contains(text) == shown)
					return screen;
			}
			Assert.Fail("the screen " + (shown ? "never showed " : "kept showing ") + text + ":\n" + screen);
			return null;
		}

		static string BonusName(JsonNode userLoginBonus)
		{
			JsonNode bonus = userLoginBonus["bonus"];
			return (int)bonus["content_type_id"] == 1 ? string.Format(GameRun.Text("PresentCoinTitle"), (int)bonus["contents_count"]) : null;
		}

		[Fact]
		public void DailyBonusThenLoginBonusPlayOnMyPageAndTheDaysBonusIsGiven()
		{
			JsonNode userLoginBonus = GameRun.Answer("login_bonuses/1/read.json")["user_login_bonus"];
			using (var game = OnADayWith(true, "user_login_bonus=login_bonuses/1/read.json"))
			{
				game.Show(ToMyPage);
				game.ShowUntil("DailyLoginBonusView/description [UILabel] " + DailyDescription);
				TapUntil(game, "tap DailyLoginBonusView/tapEventListener", "LoginBonusController/title [UILabel] " + (string)userLoginBonus["login_bonus"]["name"]);
				TapUntil(game, "tap LoginBonusController/tapEventListener", "LoginBonusDialogView/contentViewModel/ContentTypeName [UILabel] " + BonusName(userLoginBonus));
				string screen = game.Show("back", "wait 1");

				Assert.Contains("MyPageController/userName", screen);
				Assert.DoesNotContain("LoginBonus", screen);
			}
		}

		// The touch screen of these animations shows no text: the waits are what their animations (in the data) take.
		[Fact]
		public void StoryLoginBonusPlaysItsBoardStoryAndNextBonus()
		{
			JsonNode userLoginBonus = GameRun.Answer("login_bonuses/2/read.json")["user_login_bonus"];
			JsonArray paragraphs = userLoginBonus["story"]["paragraphs"].AsArray();
			using (var game = OnADayWith(false, "user_login_bonus=login_bonuses/2/read.json"))
			{
				game.Show(ToMyPage);
				game.ShowUntil("LoginBonusBoardView/title [UILabel] " + (string)userLoginBonus["login_bonus"]["name"]);
				game.Send("wait 1.5", "tap TouchScreenView");
				game.ShowUntil("LoginBonusDialogView/contentViewModel/ContentTypeName [UILabel] " + BonusName(userLoginBonus));
				game.Send("back");
				foreach (JsonNode paragraph in paragraphs)
				{
					game.ShowUntil("messageWindow/defaultMessageLabel [UILabel] " + (string)paragraph["message"]["text"]);
					game.Send("tap StoryController.OnClickNext");
				}
				game.ShowUntil("characterHelper/characterMessage [UILabel] " + (string)userLoginBonus["next_voice"]["comment"]);
				string screen = game.Show("wait 1.5", "tap TouchScreenView", "wait 1");

				Assert.Contains("MyPageController/userName", screen);
				Assert.DoesNotContain("LoginBonus", screen);
			}
		}

		[Fact]
		public void AnniversaryLoginBonusGivesItsBonusInTheReceiveDialog()
		{
			JsonNode userLoginBonus = GameRun.Answer("login_bonuses/3/read.json")["user_login_bonus"];
			using (var game = OnADayWith(false, "user_login_bonus=login_bonuses/3/read.json"))
			{
				game.Show(ToMyPage);
				game.ShowUntil("LoginBonusAnniversaryTypeController/viewModel/Name");
				game.Send("wait 1.5", "tap LoginBonusAnniversaryTypeController/touchLayer");
				string screen = game.ShowUntil("ContentReceivedDialogView/body [UILabel] " + GameRun.Text("LoginBonusDialogMessage"));

				Assert.Contains("LoginBonusAnniversaryTypeController/viewModel/Name [UILabel] " + (string)userLoginBonus["login_bonus"]["name"], screen);
				Assert.Contains("ContentReceivedDialogView/contentViewModel/ContentTypeName [UILabel] " + BonusName(userLoginBonus), screen);
				Assert.DoesNotContain("LoginBonusAnniversaryTypeController", game.Show("back", "wait 1"));
			}
		}

		// The history lists each day of the bonus, the days passed open, the others locked; a day plays again without its dialog.
		[Fact]
		public void LoginBonusHistoryOpensFromItsBannerAndReplaysAPassedDay()
		{
			JsonNode detail = GameRun.Answer("login_bonuses/1.json");
			using (var game = new GameRun())
			{
				game.Show(ToMyPage);
				game.Show("tap CampaignListButton.OnClickCampaignList", "wait 1", "tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)#2/CampaignListScrollviewItem.OnClickCampaign");
				string screen = game.Show("wait LoginBonusDetailController");

				Assert.Contains("LoginBonusDetailController/header/title [UILabel] " + (string)detail["login_bonus"]["name"], screen);
				int passed = detail["user_login_bonus"]["day_list"].AsArray().Count;
				for (int day = 1; day <= detail["login_bonus"]["bonuses"].AsArray().Count; day++)
					Assert.Contains((day <= passed ? "scrollViewItemPrefab" : "lockedScrollViewItemPrefab") + "(Clone)/dayLabel [UILabel] " + string.Format(GameRun.Text("LoginBonusDayTitleFormat"), day), screen);

				game.Send("tap scrollView/scrollViewItemPrefab(Clone)#2/LoginBonusScrollViewItem.OnClickRead");
				game.ShowUntil("LoginBonusController/title");
				screen = TapUntil(game, "tap LoginBonusController/tapEventListener", "LoginBonusController/", false);
				Assert.StartsWith("UI Root/LoginBonusDetailController/", screen);
				Assert.StartsWith("UI Root/MyPageController/", game.Show("back", "wait MyPageController"));
			}
		}

		const string Present = "PresentListView/segments0/list/scrollViewItemPrefab(Clone)/";

		static GameRun WithPresentsReceived(Action<JsonObject> change)
		{
			return new GameRun(answer: "user/presents/receive.json", change: change);
		}

		static string OpenPresentBox(GameRun game)
		{
			game.Show(ToMyPage);
			game.Send("tap PresentButton.OnClickPresent");
			return game.ShowUntil(Present + "Description [UILabel] " + (string)GameRun.Answer("user/presents.json")["presents"][1]["description"]);
		}

		[Fact]
		public void PresentBoxListsThePresentsAndReceivesOneAndTheBadgeFollows()
		{
			JsonNode presents = GameRun.Answer("user/presents.json")["presents"];
			JsonNode left = GameRun.Answer("user/presents/receive.json");
			using (var game = new GameRun())
			{
				string screen = OpenPresentBox(game);
				Assert.Contains(Present + "Description [UILabel] " + (string)presents[0]["description"], screen);
				Assert.Contains("presentButton/iconBadge/badgeLabel [UILabel] " + (int)GameRun.Answer("mypage.json")["presents_count"], screen);

				game.Send("tap " + Present + "receiveButton");
				screen = game.ShowUntil("presentButton/iconBadge/badgeLabel [UILabel] " + (int)left["count"]);
				Assert.DoesNotContain(Present + "Description [UILabel] " + (string)presents[0]["description"], screen);
				Assert.Contains(Present + "Description [UILabel] " + (string)left["presents"][0]["description"], screen);
			}
		}

		[Fact]
		public void ReceivingAllPresentsConfirmsThenClosesTheBoxWithNoneLeft()
		{
			using (var game = WithPresentsReceived(_json => { _json["count"] = 0; _json["presents"] = new JsonArray(); }))
			{
				OpenPresentBox(game);
				game.Send("tap PresentListView.OnClickReceiveAll");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("PresentReceiveAllConfirm"));
				game.Send("tap DialogView/okButton");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("PresentReceiveAllDialogMessage"));
				string screen = game.Show("tap DialogView/okButton", "wait 1");

				Assert.DoesNotContain("PresentListView", screen);
				Assert.DoesNotContain("presentButton/iconBadge/badgeLabel", screen);
			}
		}

		// A present that expired meanwhile: the server's message asks before the rest is received.
		[Fact]
		public void ReceivingAnExpiredPresentAsksWithTheServersMessage()
		{
			const string message = "The Stamina Drink has expired. Receive the other presents?";
			using (var game = WithPresentsReceived(_json => { _json["has_expired_item"] = true; _json["app_message"] = message; }))
			{
				OpenPresentBox(game);
				game.Send("tap " + Present + "receiveButton");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + message);

				Assert.Contains("DialogView/cancelButton", screen);
			}
		}
	}
}
