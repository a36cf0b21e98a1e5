/*
 * Drives the game through GameRun from the title to My Page and checks each feature against the
 * screen dump, whose lines read as path [component] value. A test builds a GameRun, sometimes
 * changing one JSON answer of the data world before the game reads it. It then sends commands such
 * as tap, wait, back, input, resume and quit, and asserts on the text returned. Expected texts
 * come from GameRun.Answer and GameRun.Text rather than literals, so the tests follow the data.
 * Shared helpers reach My Page, poll until a text appears or goes, and read story paragraphs one
 * tap at a time.
 */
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
		/// <summary>
		/// Passed whole as the params of Show or Send: wait for the title, tap start, then wait
		/// until the My Page controller is up.
		/// </summary>
		static readonly string[] ToMyPage = { "wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController" };

		/// <summary>
		/// Used twice, as the injected daily bonus description in OnADayWith and as the exact label
		/// text awaited in the daily bonus test, so both uses must stay identical.
		/// </summary>
		const string DailyDescription = "Today's login bonus: 3,000 produce points were sent to your present box.";

		/// <summary>
		/// The game on a day whose My Page answer also carries the keys ("key=file"), each taken with its assets from
		/// another answer of the data world, and the daily login bonus when it is given.
		/// </summary>
		static GameRun OnADayWith(bool dailyLoginBonus, params string[] keysFromFiles)
		{
			// The change callback edits the parsed My Page answer before the game receives it.
			return new GameRun(answer: "mypage.json", change: _json =>
			{
				// The daily bonus object is built by hand; its user_present is a copy of the first
				// present of the present box answer.
				if (dailyLoginBonus)
					_json["daily_login_bonus"] = new JsonObject { ["description"] = DailyDescription, ["user_present"] = GameRun.Answer("user/presents.json")["presents"][0].DeepClone() };
				foreach (string keyFromFile in keysFromFiles)
				{
					// Each argument is key=file; for example,
					// user_login_bonus=login_bonuses/1/read.json copies that answer's
					// user_login_bonus into My Page.
					string[] parts = keyFromFile.Split('=');
					JsonNode source = GameRun.Answer(parts[1]);
					// DeepClone is needed because a System.Text.Json node can have only one
					// parent, and attaching a node still owned by the source answer throws.
					_json[parts[0]] = source[parts[0]].DeepClone();
					// The My Page answer must already hold an assets array, or AsArray throws; the
					// copied entry's assets are appended to it in place.
					JsonArray assets = _json["assets"].AsArray();
					foreach (JsonNode asset in source["assets"].AsArray())
					{
						// Assets are merged by asset_code, so a code already listed by My Page or
						// by an earlier key is not added again.
						if (!assets.Any(_asset => (string)_asset["asset_code"] == (string)asset["asset_code"]))
							assets.Add(asset.DeepClone());
					}
				}
			});
		}

		/// <summary>
		/// Sends the command until the screen shows the text (or no longer does): a tap counts only once the animation before
		/// it has ended.
		/// </summary>
		static string SendUntil(GameRun game, string command, string text, bool shown = true)
		{
			// Declared outside the loop so the failure message can show the last screen seen.
			string screen = "";
			// Polls for up to 30 seconds of wall time, resending the command each round, so a tap
			// that lands during an animation simply gets another try.
			for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 30; )
			{
				screen = game.Show(command, "wait 0.5");
				// shown sets the direction: true returns once the text appears, false once it has
				// gone, which ReadStory uses to wait out the message window.
				if (screen.Contains(text) == shown)
					return screen;
			}
			// Assert.Fail throws; the return below exists only because every path of a method
			// returning a value must return one.
			Assert.Fail("the screen " + (shown ? "never showed " : "kept showing ") + text + ":\n" + screen);
			return null;
		}

		/// <summary>Reads the messages to their end, a tap each once it is shown whole.</summary>
		static void ReadMessages(GameRun game, JsonNode paragraphs)
		{
			// Paragraphs are read in order, and each tap waits for its own text, keeping taps and
			// paragraphs in step.
			foreach (JsonNode paragraph in paragraphs.AsArray())
			{
				// A paragraph without message.text would make this lookup throw a
				// NullReferenceException.
				game.ShowUntil("defaultBackgroundObject/messageLabel [UILabel] " + (string)paragraph["message"]["text"]);
				game.Send("tap StoryController.OnClickNext");
			}
		}

		/// <summary>Reads the story to its end; the screen once the story has gone.</summary>
		static string ReadStory(GameRun game, JsonNode story)
		{
			ReadMessages(game, story["paragraphs"]);
			// Sends only half-second waits until no line under StyleController/messageWindow/ is
			// left; the returned screen is the first one without it.
			return SendUntil(game, "wait 0.5", "StyleController/messageWindow/", false);
		}

		/// <summary>Opens the campaign list on My Page and taps the campaign (of the data) that names the screen.</summary>
		static void TapCampaign(GameRun game, string controller)
		{
			// Rows follow the order of the My Page answer's campaigns, so the data index gives the
			// list row.
			JsonArray campaigns = GameRun.Answer("mypage.json")["campaigns"].AsArray();
			// Rows in tap paths count from 1, so the campaign at index 0 is row [1]. First throws
			// if no campaign has that controller_name.
			int n = campaigns.IndexOf(campaigns.First(_campaign => (string)_campaign["controller_name"] == controller)) + 1;
			game.Show("tap CampaignListButton.OnClickCampaignList", "wait 1", "tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)[" + n + "]/CampaignListScrollviewItem.OnClickCampaign");
		}

		/// <summary>
		/// Gives the expected ContentTypeName label. Content type 1 formats PresentCoinTitle with
		/// contents_count, so a count of 3000 puts 3000 in the placeholder. Any other type gives
		/// null, which string concatenation turns into nothing, leaving callers to match only the
		/// label prefix.
		/// </summary>
		static string BonusName(JsonNode userLoginBonus)
		{
			JsonNode bonus = userLoginBonus["bonus"];
			return (int)bonus["content_type_id"] == 1 ? string.Format(GameRun.Text("PresentCoinTitle"), (int)bonus["contents_count"]) : null;
		}

		/// <summary>
		/// The daily pop-up must come before the login bonus: each later view is reached by tapping
		/// the one before until its text shows, and back must leave no LoginBonus path.
		/// </summary>
		[Fact]
		public void DailyBonusThenLoginBonusPlayOnMyPageAndTheDaysBonusIsGiven()
		{
			// Read before the run so the expected name and bonus come from the same answer that
			// OnADayWith copies into My Page.
			JsonNode userLoginBonus = GameRun.Answer("login_bonuses/1/read.json")["user_login_bonus"];
			using (var game = OnADayWith(true, "user_login_bonus=login_bonuses/1/read.json"))
			{
				game.Show(ToMyPage);
				game.ShowUntil("DailyLoginBonusView/description [UILabel] " + DailyDescription);
				SendUntil(game, "tap DailyLoginBonusView/tapEventListener", "LoginBonusController/title [UILabel] " + (string)userLoginBonus["login_bonus"]["name"]);
				SendUntil(game, "tap LoginBonusController/tapEventListener", "LoginBonusDialogView/contentViewModel/ContentTypeName [UILabel] " + BonusName(userLoginBonus));
				string screen = game.Show("back", "wait 1");

				Assert.Contains("MyPageController/userName", screen);
				// The bare word covers the daily view, the bonus controller and its dialog at
				// once, since ordinal Contains matches any path holding it.
				Assert.DoesNotContain("LoginBonus", screen);
			}
		}

		// The touch screen of these animations shows no text: the waits are what their animations (in the data) take.
		[Fact]
		public void StoryLoginBonusPlaysItsBoardStoryAndNextBonus()
		{
			JsonNode userLoginBonus = GameRun.Answer("login_bonuses/2/read.json")["user_login_bonus"];
			using (var game = OnADayWith(false, "user_login_bonus=login_bonuses/2/read.json"))
			{
				game.Show(ToMyPage);
				game.ShowUntil("LoginBonusBoardView/title [UILabel] " + (string)userLoginBonus["login_bonus"]["name"]);
				// Send rather than Show: no screen is needed, only the tap after the animation's
				// fixed wait.
				game.Send("wait 1.5", "tap TouchScreenView");
				game.ShowUntil("LoginBonusDialogView/contentViewModel/ContentTypeName [UILabel] " + BonusName(userLoginBonus));
				game.Send("back");
				// The story follows the dialog; once its window has gone, the next voice's comment
				// must show on the character helper.
				ReadStory(game, userLoginBonus["story"]);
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
				// Waits for the Name path with any text; the name itself is checked later on the
				// dialog's screen.
				game.ShowUntil("LoginBonusAnniversaryTypeController/viewModel/Name");
				game.Send("wait 1.5", "tap LoginBonusAnniversaryTypeController/touchLayer");
				// The screen with the dialog's body is kept so the controller's name and the
				// dialog's content are checked on one dump.
				string screen = game.ShowUntil("ContentReceivedDialogView/body [UILabel] " + GameRun.Text("LoginBonusDialogMessage"));

				Assert.Contains("LoginBonusAnniversaryTypeController/viewModel/Name [UILabel] " + (string)userLoginBonus["login_bonus"]["name"], screen);
				Assert.Contains("ContentReceivedDialogView/contentViewModel/ContentTypeName [UILabel] " + BonusName(userLoginBonus), screen);
				// A single back must close both the dialog and the anniversary controller.
				Assert.DoesNotContain("LoginBonusAnniversaryTypeController", game.Show("back", "wait 1"));
			}
		}

		// The history lists each day of the bonus, the days passed open, the others locked; a day plays again without its dialog.
		[Fact]
		public void LoginBonusHistoryOpensFromItsBannerAndReplaysAPassedDay()
		{
			// The detail answer gives both the bonus days, login_bonus.bonuses, and the days
			// passed, user_login_bonus.day_list.
			JsonNode detail = GameRun.Answer("login_bonuses/1.json");
			using (var game = new GameRun())
			{
				game.Show(ToMyPage);
				TapCampaign(game, "LoginBonusDetailController");
				string screen = game.Show("wait LoginBonusDetailController");

				Assert.Contains("LoginBonusDetailController/header/title [UILabel] " + (string)detail["login_bonus"]["name"], screen);
				// Days up to passed are open rows and the rest locked; with 7 bonuses and 3 days
				// listed, days 1 to 3 use scrollViewItemPrefab and 4 to 7
				// lockedScrollViewItemPrefab. Contains is ordinal and case-sensitive, so the
				// lowercase name never matches inside lockedScrollViewItemPrefab.
				int passed = detail["user_login_bonus"]["day_list"].AsArray().Count;
				for (int day = 1; day <= detail["login_bonus"]["bonuses"].AsArray().Count; day++)
					Assert.Contains((day <= passed ? "scrollViewItemPrefab" : "lockedScrollViewItemPrefab") + "(Clone)/dayLabel [UILabel] " + string.Format(GameRun.Text("LoginBonusDayTitleFormat"), day), screen);

				game.Send("tap scrollView/scrollViewItemPrefab(Clone)[2]/LoginBonusScrollViewItem.OnClickRead");
				game.ShowUntil("LoginBonusController/title");
				// Taps until no LoginBonusController line is left; StartsWith then tests only the
				// dump's first line, which must be the detail list again.
				screen = SendUntil(game, "tap LoginBonusController/tapEventListener", "LoginBonusController/", false);
				Assert.StartsWith("UI Root/LoginBonusDetailController/", screen);
				// Back from the detail list returns straight to My Page.
				Assert.StartsWith("UI Root/MyPageController/", game.Show("back", "wait MyPageController"));
			}
		}

		[Fact]
		public void LoginAttentionOnMyPagePlaysTheDayWithItsBonusThenItsStory()
		{
			JsonNode oneDay = GameRun.Answer("login_attentions/1/read.json")["login_attention_one_day"];
			JsonArray paragraphs = oneDay["story"]["paragraphs"].AsArray();
			using (var game = OnADayWith(false, "login_attention_one_day=login_attentions/1/read.json"))
			{
				game.Show(ToMyPage);
				// The eye-catch takes its tap after a second's wait; the day's bonus dialog comes
				// first, before the story.
				game.Send("wait 1", "tap LoginAttentionEyeCatchView");
				// Formats PresentCoinTitle directly instead of calling BonusName, so this day's
				// bonus is expected to be coins.
				game.ShowUntil("ContentReceivedDialogView/contentViewModel/ContentTypeName [UILabel] " + string.Format(GameRun.Text("PresentCoinTitle"), (int)oneDay["bonus"]["contents_count"]));
				game.Send("back");
				// The first paragraph is checked with its speaker telop before ReadStory starts
				// again from paragraph 0, whose wait passes at once because that text is already
				// shown.
				string screen = game.ShowUntil("defaultBackgroundObject/messageLabel [UILabel] " + (string)paragraphs[0]["message"]["text"]);
				Assert.Contains("storyTelopPrefab(Clone)/speakerLabel [UILabel] " + (string)paragraphs[0]["message"]["speaker_telops"][0]["speaker"], screen);
				screen = ReadStory(game, oneDay["story"]);

				Assert.DoesNotContain("LoginAttention", screen);
				Assert.Contains("MyPageController/userName", screen);
			}
		}

		/// <summary>
		/// Shared entry for the countdown tests: My Page, then the campaign whose controller_name
		/// is the group screen; returns the group list.
		/// </summary>
		static string ToCdCountdown(GameRun game)
		{
			game.Show(ToMyPage);
			TapCampaign(game, "LoginAttentionGroupCdCountdownController");
			return game.Show("wait LoginAttentionGroupCdCountdownController");
		}

		// A countdown not yet published is locked; a published one opens with its songs, links and watchword.
		[Fact]
		public void CdCountdownsOpenFromTheirBannerAndTheWatchwordOpensItsPageOnlyWhenRight()
		{
			JsonNode group = GameRun.Answer("login_attention_groups/1.json");
			JsonNode countdown = GameRun.Answer("login_attentions/1.json")["login_attention"];
			using (var game = new GameRun())
			{
				string screen = ToCdCountdown(game);
				// Every attention of the group is listed by name, published or not.
				foreach (JsonNode attention in group["login_attentions"].AsArray())
					Assert.Contains("/Name [UILabel] " + (string)attention["name"], screen);
				// Guards the data: the fourth attention, index 3, must be unpublished for the
				// locked tap below to mean anything.
				Assert.Equal(0, (int)group["login_attentions"][3]["published_day_count"]);
				// Tapping the locked one opens nothing, so the group screen stays first.
				screen = game.Show("tap scrollViewItemPrefab(Clone)/loginAttentionViewModels3", "wait 1");
				Assert.StartsWith("UI Root/LoginAttentionGroupCdCountdownController/", screen);

				// Index 0 is opened and compared against login_attentions/1.json, so the group's
				// first attention must be that one.
				screen = game.Show("tap scrollViewItemPrefab(Clone)/loginAttentionViewModels0", "wait LoginAttentionCdCountdownController");
				Assert.Contains("loginAttentionViewModel/Name [UILabel] " + (string)countdown["name"], screen);
				foreach (JsonNode song in countdown["song_titles"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/label [UILabel] " + (string)song, screen);
				Assert.Contains("externalURLButton2/buttonLabel [UILabel] " + (string)countdown["text_map"]["external_url_button2"], screen);

				// A first watchword is submitted to get the refusal dialog, which must show the
				// wrong-watchword message.
				game.Show("tap LoginAttentionCdCountdownController.OnClickWatchword", "wait 1", "input InputWatchWordView/stringInput STARS", "tap InputWatchWordView.OnClickSubmit");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("WatchwordIsWrongMessage"));
				// After OK, the data's watchword is typed into the same input and submitted again.
				game.Show("tap DialogView/okButton", "wait 1", "input InputWatchWordView/stringInput " + (string)countdown["text_map"]["watchword"], "tap InputWatchWordView.OnClickSubmit");
				game.Show("wait 1");
				game.Send("quit");

				// Exit's text must hold "open " followed by watchword_url, showing that the right
				// watchword opened its page.
				Assert.Contains("open " + (string)countdown["text_map"]["watchword_url"], game.Exit());
			}
		}

		// Published days replay as history (the day is marked read, its bonus is not given again); later days are locked.
		[Fact]
		public void CdCountdownPlayListReplaysAPublishedDayAndBackReturnsToMyPage()
		{
			JsonNode attention = GameRun.Answer("login_attentions/1.json")["login_attention"];
			JsonNode oneDay = GameRun.Answer("login_attentions/1/read.json")["login_attention_one_day"];
			using (var game = new GameRun())
			{
				ToCdCountdown(game);
				game.Show("tap scrollViewItemPrefab(Clone)/loginAttentionViewModels0", "wait LoginAttentionCdCountdownController");
				string screen = game.Show("tap LoginAttentionCdCountdownController.OnClickPlayList", "wait LoginAttentionPlayListController");
				// published_day_count splits the rows, and the number of days is the count of
				// story_id_map's keys; 5 keys with 2 published give 2 open and 3 locked rows.
				int published = (int)attention["published_day_count"];
				for (int day = 1; day <= attention["story_id_map"].AsObject().Count; day++)
					Assert.Contains((day <= published ? "scrollViewItemPrefab" : "lockedScrollViewItemPrefab") + "(Clone)/dayLabel [UILabel] " + string.Format(GameRun.Text("LoginBonusDayTitleFormat"), day), screen);

				// Row [2] is day 2; the wait lets the eye-catch appear before it is tapped.
				game.Send("tap scrollViewItemPrefab(Clone)[2]/LoginAttentionScrollViewItem.OnClickRead", "wait 2", "tap LoginAttentionEyeCatchView");
				screen = game.ShowUntil("defaultBackgroundObject/messageLabel [UILabel] " + (string)oneDay["story"]["paragraphs"][0]["message"]["text"]);
				// A replay shows no received dialog, since the day's bonus is not given again.
				Assert.DoesNotContain("ContentReceivedDialogView", screen);
				// The server is still asked to read the tapped day, day=2.
				Assert.Contains("login_attentions/1/read?day=2", game.ServerLog);

				Assert.StartsWith("UI Root/LoginAttentionPlayListController/", ReadStory(game, oneDay["story"]));
				// Each back climbs one level in this order, from the countdown to its group to My
				// Page; a different order fails at the first mismatch.
				foreach (string controller in new[] { "LoginAttentionCdCountdownController", "LoginAttentionGroupCdCountdownController", "MyPageController" })
					Assert.StartsWith("UI Root/" + controller + "/", game.Show("back", "wait " + controller));
			}
		}

		// On a day with a greeting: the character's talk, an answer to choose, his answer, the bond's rank-up, then My Page again.
		[Fact]
		public void GreetingTalksAsksForAnAnswerAndRanksUpTheBond()
		{
			JsonNode start = GameRun.Answer("user/greetings/start.json")["greeting_character_event"];
			JsonNode result = GameRun.Answer("user/greetings/choose_answer.json")["greeting_result"];
			// Setting greeting_available on the My Page answer is the only change; the rest of My
			// Page stays as the data has it.
			using (var game = new GameRun(answer: "mypage.json", change: _json => _json["greeting_available"] = true))
			{
				game.Show(ToMyPage);
				game.Send("tap GreetingButton.OnClickGreeting");
				ReadMessages(game, start["paragraphs"]);
				string screen = game.ShowUntil("QuestSelectOneView/title [UILabel] " + GameRun.Text("SelectOne"));
				// choices_map is an object whose values are the choice labels; every one must be
				// listed, though only the first row is tapped.
				foreach (var choice in start["choices_map"].AsObject())
					Assert.Contains("scrollViewItemPrefab(Clone)/label [UILabel] " + (string)choice.Value, screen);

				game.Send("tap QuestSelectOneView/scrollView/scrollView/scrollViewItemPrefab(Clone)");
				ReadMessages(game, result["paragraphs"]);
				// The rank-up view shows the rank from choose_answer.json, and its bonus text is
				// checked on the same screen.
				screen = game.ShowUntil("CharacterLoveRankUpView/loveRankLabel [UILabel] " + (int)result["character_love"]["rank"]);
				Assert.Contains("loveRankBonusText [UILabel] " + string.Format(GameRun.Text("QuestEventLoveRankUpBonusTextLabel"), (string)result["character_love"]["bonus_name"]), screen);
				// ServerLog must show that the chosen answer went to the server.
				Assert.Contains("/user/greetings/choose_answer", game.ServerLog);

				Assert.StartsWith("UI Root/MyPageController/", game.Show("wait 1", "tap CharacterLoveRankUpView/loveRankButton", "wait MyPageController"));
			}
		}

		// A user who has not cleared the rookie missions: the banner opens them; received ones are gone, cleared ones receive.
		[Fact]
		public void RookieMissionsOpenFromMyPageAndAClearedOneGivesItsReward()
		{
			JsonNode missions = GameRun.Answer("rookie_missions.json");
			JsonNode received = GameRun.Answer("rookie_missions/_/receive_bonus.json");
			using (var game = new GameRun(answer: "mypage.json", change: _json =>
			{
				// Marks the rookie missions as not cleared and gives the user their mission state,
				// so the event banner opens the mission list.
				_json["user"]["rookie_mission_cleared"] = false;
				_json["user_rookie_mission"] = missions["user_rookie_mission"].DeepClone();
			}))
			{
				game.Show(ToMyPage);
				string screen = game.Show("tap MyPageEventView.OnClickBanner", "wait RookieMissionListController");
				JsonNode receivedMap = missions["user_rookie_mission"]["received_rookie_mission_bonus_map"];
				foreach (JsonNode mission in missions["rookie_missions"].AsArray())
					Assert.Equal(receivedMap[((int)mission["id"]).ToString()] == null, screen.Contains("rookieMissionViewModel/Name [UILabel] " + (string)mission["name"]));
				// At least one listed mission still shows the not-cleared label on its button.
				Assert.Contains("receiveButtonLabel [UILabel] " + GameRun.Text("RookieMissionNotCleared"), screen);

				game.Send("tap scrollView/scrollViewItemPrefab(Clone)/RookieMissionScrollViewItem.OnClickReceive");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("RookieMissionSendPresentListMessage"));
				screen = game.Show("tap DialogView/okButton", "wait 0.5");
				// After OK, the row's button label changes to received.
				Assert.Contains("scrollViewItemPrefab(Clone)/receiveButtonLabel [UILabel] " + GameRun.Text("RookieMissionReceived"), screen);
				// The receive request must carry the id of receive_bonus.json's rookie_mission.
				Assert.Contains("/rookie_missions/" + (int)received["rookie_mission"]["id"] + "/receive_bonus", game.ServerLog);

				Assert.StartsWith("UI Root/MyPageController/", game.Show("back", "wait MyPageController"));
			}
		}

		[Fact]
		public void NewsListsTheInfosAndOpensOneAndTheUnreadBadgeGoes()
		{
			JsonArray infos = GameRun.Answer("infos.json")["infos"].AsArray();
			const string List = "InfoListView/scrollView/scrollViewItemPrefab(Clone)/title [UILabel] ";
			using (var game = new GameRun())
			{
				// The unread badge shows on My Page before the list is opened and must be gone
				// once it is.
				Assert.Contains("infoButton/iconBadge/badgeLabel [UILabel] " + GameRun.Text("InfoUnreadBadgeText"), game.Show(ToMyPage));
				string screen = game.Show("tap InfoButton.OnClickInfo", "wait 1");
				foreach (JsonNode info in infos)
					Assert.Contains(List + (string)info["title"], screen);
				Assert.DoesNotContain("infoButton/iconBadge/badgeLabel", screen);

				// Row [2] is the second info, infos[1], as rows count from 1.
				screen = game.Show("tap scrollView/scrollViewItemPrefab(Clone)[2]/InfoListViewItem.OnClickItem", "wait 1");
				Assert.Contains("InfoListView/title [UILabel] " + (string)infos[1]["title"], screen);
				// The detail replaces the list, so no row title is left.
				Assert.DoesNotContain(List, screen);
				// The first back returns to the list; the second closes it.
				Assert.Contains(List + (string)infos[0]["title"], game.Show("back", "wait 1"));
				Assert.DoesNotContain("InfoListView", game.Show("back", "wait 1"));
			}
		}

		// The pickup banner and a campaign with a screen redirect there (back returns to My Page); one with an address opens it.
		[Fact]
		public void CampaignBannersRedirectToTheirScreenOrOpenTheirAddressAndTheNewBadgeGoes()
		{
			JsonNode myPage = GameRun.Answer("mypage.json");
			JsonArray campaigns = myPage["campaigns"].AsArray();
			// The pickup is found by id, not position; First throws if pickup_campaign_id matches
			// no campaign.
			JsonNode pickup = campaigns.First(_campaign => (int)_campaign["id"] == (int)myPage["pickup_campaign_id"]);
			// The last campaign is the one with an address, and its row is the last,
			// campaigns.Count.
			JsonNode web = campaigns.Last();
			// A campaign counts as new when its began_at string sorts after
			// campaign_list_last_opened_at, so both must share one sortable format; two later
			// campaigns give a badge of 2.
			int news = campaigns.Count(_campaign => string.CompareOrdinal((string)_campaign["began_at"], (string)myPage["campaign_list_last_opened_at"]) > 0);
			using (var game = new GameRun())
			{
				Assert.Contains("campaignListButton/iconBadge/badgeLabel [UILabel] " + news, game.Show(ToMyPage));
				string controller = (string)pickup["controller_name"];
				// The pickup banner leads to the pickup's own controller_name screen.
				game.Show("tap pickupRoot/pickupCampaignItemPrefab(Clone)/CampaignScrollViewItem.OnClickBanner", "wait " + controller);
				Assert.StartsWith("UI Root/MyPageController/", game.Show("back", "wait MyPageController"));
				// the rookie missions are cleared: the event banner only announces
				game.Send("tap MyPageEventView.OnClickBanner");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("EventAnnounceMessage"));

				// OK dismisses the announcement before the campaign list is opened.
				string screen = game.Show("tap DialogView/okButton", "wait 0.5", "tap CampaignListButton.OnClickCampaignList", "wait 1");
				foreach (JsonNode campaign in campaigns)
					Assert.Contains("campaignViewModel/Name [UILabel] " + (string)campaign["name"], screen);
				// Opening the list clears its new badge.
				Assert.DoesNotContain("campaignListButton/iconBadge/badgeLabel", screen);
				game.Show("tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)[" + campaigns.Count + "]/CampaignListScrollviewItem.OnClickCampaign", "wait 1");
				game.Send("quit");

				Assert.Contains("open " + (string)web["url"], game.Exit());
			}
		}

		// Each button of the global menu opens its screen; back returns to My Page, but from the battle top (its own back) to the map.
		[Fact]
		public void GlobalMenuOpensEachScreenAndBackReturns()
		{
			// Each tuple holds the menu button's suffix, the screen it opens and the screen that
			// back lands on.
			var buttons = new[]
			{
				("Gacha", "GachaListController", "MyPageController"), ("Character", "CharacterListController", "MyPageController"),
				("Story", "StoryTopController", "MyPageController"), ("Card", "CardMenuController", "MyPageController"),
				("Unit", "UnitCategoryListController", "MyPageController"), ("Battle", "DrefesLeagueTopController", "MapController"),
			};
			using (var game = new GameRun())
			{
				game.Show(ToMyPage);
				// The order matters: Battle comes last, because its back leaves the game on the
				// map rather than My Page.
				foreach (var (button, controller, back) in buttons)
				{
					Assert.StartsWith("UI Root/" + controller + "/", game.Show("tap MyPageController.OnClickMenu", "tap GlobalMenuView.OnClick" + button, "wait " + controller));
					Assert.StartsWith("UI Root/" + back + "/", game.Show("back", "wait " + back));
				}
				// From the map, My Page is opened again, then the Ground button of the menu must
				// open the map.
				game.Show("tap MapController.OnClickMyPage", "wait MyPageController");
				Assert.StartsWith("UI Root/MapController/", game.Show("tap MyPageController.OnClickMenu", "tap GlobalMenuView.OnClickGround", "wait MapController"));
			}
		}

		// My Page's header: AP recovered with coins from the recovery dialog; LP is full, so there is nothing to use; the shop opens.
		[Fact]
		public void HeaderRecoversApWithCoinsRefusesLpWhenFullAndOpensTheShop()
		{
			JsonNode user = GameRun.Answer("mypage.json")["user"];
			JsonNode recovered = GameRun.Answer("users/recover_ap.json")["user"];
			const string Coins = "ItemDialogView/scrollView/coinUseAsItemScrollViewItemPrefab(Clone)/";
			using (var game = new GameRun())
			{
				// LP shows as lp/max_lp of the My Page answer.
				Assert.Contains("userInfoView/lpRatio [UILabel] " + (int)user["lp"] + "/" + (int)user["max_lp"], game.Show(ToMyPage));
				string screen = game.Show("tap UserInfoView.OnClickRecoverAp", "wait 1");
				Assert.Contains("ItemDialogView/title [UILabel] " + GameRun.Text("ItemRecoverApTitle"), screen);
				// The coin row shows the user's coins before use.
				Assert.Contains(Coins + "coinCountLabel [UILabel] " + (int)user["coin"], screen);
				game.Send("tap " + Coins + "useButton");
				// The confirm message's placeholders are filled in order: the coin name,
				// UserConstants.ApRecoverCoinsCount formatted as a count, AP and the full-recovery
				// wording.
				game.ShowUntil("DialogView/Message [UILabel] " + string.Format(GameRun.Text("ItemUseConfirmMessageFormat"), GameRun.Text("Coin"),
					string.Format(GameRun.Text("ItemRecoverCoinCountFormat"), UserConstants.ApRecoverCoinsCount), GameRun.Text("AP"), GameRun.Text("ItemUseConfirmMessageFullRecoverAp")));
				game.Send("tap DialogView/okButton");
				// After OK, AP and coins must match recover_ap.json's user.
				screen = game.ShowUntil("userInfoView/apRatio [UILabel] " + (int)recovered["ap"] + "/" + (int)recovered["max_ap"]);
				Assert.Contains("wallet/userViewModel/Coin [UILabel] " + (int)recovered["coin"], screen);

				screen = game.Show("tap UserInfoView.OnClickRecoverLp", "wait 1", "tap " + Coins + "useButton", "wait 0.5");
				// With LP full, a tap on use leaves the count at 0 and opens no confirmation.
				Assert.Contains(Coins + "useCountLabel [UILabel] 0", screen);
				Assert.DoesNotContain("DialogView/Message", screen);

				// Back closes the item dialog before the shop is opened; back from the shop
				// returns to My Page.
				game.Show("back", "wait 0.5", "tap UserInfoView.OnClickShop", "wait PurchaseController");
				Assert.StartsWith("UI Root/MyPageController/", game.Show("back", "wait MyPageController"));
			}
		}

		/// <summary>
		/// Given at launch in one test and by resume in another.
		/// </summary>
		const string SpringLink = "enstars://deeplink?key=spring2025";

		// The game opened by a link: the server redirects to the bonus code campaign with its code, which is received at once;
		// the back key leaves it for My Page.
		[Fact]
		public void LinkAtStartOpensTheBonusCodeCampaignWhichReceivesItsPresents()
		{
			// The redirect answer names the controller to open and its parameters, among them
			// BonusCode.
			JsonNode redirect = GameRun.Answer("deep_links/hash_key=spring2025.json");
			JsonNode received = GameRun.Answer("bonus_code_campaigns/receive.json");
			const string Notice = "PresentListNoticeView/listScrollView/scrollViewItemPrefab(Clone)/Title [UILabel] ";
			using (var game = new GameRun(playerArgs: new[] { "--url", SpringLink }))
			{
				// Started by hand rather than with ToMyPage, because the link sends the start to
				// the redirect's controller instead of My Page.
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait " + (string)redirect["app_controller_name"]);
				// The code input is prefilled with the redirect's BonusCode, and that code is
				// received without a tap.
				Assert.Contains("bonusCodeInput [UIInput] input:" + (string)redirect["app_controller_params"]["BonusCode"], screen);
				screen = game.ShowUntil("PresentListNoticeView/title [UILabel] " + (string)received["campaign_title"]);
				Assert.Contains("PresentListNoticeView/noticeMessage [UILabel] " + GameRun.Text("PresentListNoticeMessage"), screen);
				// The second present, index 1, is expected to be coins.
				Assert.Contains(Notice + string.Format(GameRun.Text("PresentCoinTitle"), (int)received["user_presents"][1]["contents_count"]), screen);

				screen = game.Show("tap PresentListNoticeView.OnClickClose", "wait 0.5", "input bonusCodeInput HOKUTO", "tap BonusCodeCampaignController.OnClickReceive", "wait 1");
				Assert.Contains("PresentListNoticeView/title", screen);
				// Two receives in all, the one at start and the typed one: splitting on the path
				// gives one piece more than its occurrences, so two calls give three pieces.
				Assert.Equal(2, game.ServerLog.Split("/bonus_code_campaigns/receive").Length - 1);

				// The notice is closed before back, and back must leave the campaign for My Page.
				Assert.StartsWith("UI Root/MyPageController/", game.Show("tap PresentListNoticeView.OnClickClose", "wait 0.5", "back", "wait MyPageController"));
			}
		}

		// The device token goes to the server on the title; on coming back by a link, an unknown link shows the server's
		// message and the game stays, a known one opens the campaign, where the server's refusal of the code shows.
		[Fact]
		public void DeviceTokenOnTheTitleAndLinksOnResumeShowTheServersMessages()
		{
			const string refused = "This code has already been used.";
			// The receive answer gets a failed_message, and --push-token gives the game a device
			// token to send.
			using (var game = new GameRun(answer: "bonus_code_campaigns/receive.json", change: _json => _json["failed_message"] = refused, playerArgs: new[] { "--push-token", "device-1" }))
			{
				game.Show(ToMyPage);
				Assert.Contains("/users/update_device_token", game.ServerLog);

				// resume brings the game back with a link that the deep_links answer does not
				// know.
				game.Send("resume enstars://deeplink?key=unknown");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + (string)GameRun.Answer("deep_links.json")["failed_message"]);
				// The server's message shows over My Page, which stays the first screen.
				Assert.StartsWith("UI Root/MyPageController/", screen);

				game.Send("tap DialogView/okButton", "resume " + SpringLink);
				screen = game.ShowUntil("DialogView/Message [UILabel] " + refused);
				// The known link opens the campaign, which shows the refusal and no present
				// notice.
				Assert.StartsWith("UI Root/BonusCodeCampaignController/", screen);
				Assert.DoesNotContain("PresentListNoticeView", screen);
			}
		}

		// The room's characters talk: the first with one of his voices when touched, the second when the room is shown.
		[Fact]
		public void RoomCharactersTalkWhenTouchedAndTheSecondAppearsInTheRoom()
		{
			JsonNode myPage = GameRun.Answer("mypage.json");
			// True when the line holds "characterMessage [UILabel] " followed by any of the
			// voices' comments.
			Func<string, JsonNode, bool> says = (_screen, _voices) => _voices.AsArray().Any(_voice => _screen.Contains("characterMessage [UILabel] " + (string)_voice["comment"]));
			using (var game = new GameRun())
			{
				game.Show(ToMyPage);
				string screen = game.Show("tap Live2DTapView", "wait 0.5");
				// Single requires exactly one firstCharacterHelper message line, and the whole
				// screen is the failure message.
				Assert.True(says(screen.Split('\n').Single(_line => _line.Contains("firstCharacterHelper/characterMessage")), myPage["voices"]), screen);
				Assert.DoesNotContain("secondCharacterHelper/characterMessage", screen);

				// Changing the mode brings the second character, whose line must hold one of
				// second_character_voices.
				screen = game.Show("tap MyPageModeHandler.OnClickChangeMode", "wait 1.5");
				Assert.True(says(screen.Split('\n').Single(_line => _line.Contains("secondCharacterHelper/characterMessage")), myPage["second_character_voices"]), screen);
			}
		}

		/// <summary>
		/// Row prefix of the present list's first segment.
		/// </summary>
		const string Present = "PresentListView/segments0/list/scrollViewItemPrefab(Clone)/";

		/// <summary>
		/// Waits until the second present's description shows, so the list has loaded before its
		/// rows are checked.
		/// </summary>
		static string OpenPresentBox(GameRun game)
		{
			game.Show(ToMyPage);
			game.Send("tap PresentButton.OnClickPresent");
			return game.ShowUntil(Present + "Description [UILabel] " + (string)GameRun.Answer("user/presents.json")["presents"][1]["description"]);
		}

		// The badge follows the presents left; receiving all (none left) shows the message and closes the box.
		[Fact]
		public void PresentBoxReceivesOneThenAllAndTheBadgeFollows()
		{
			JsonNode presents = GameRun.Answer("user/presents.json")["presents"];
			JsonNode left = GameRun.Answer("user/presents/receive.json");
			// Guards the data: after receiving all, the server reports a count of 0.
			Assert.Equal(0, (int)GameRun.Answer("user/presents/receive/page=1.json")["count"]);
			using (var game = new GameRun())
			{
				string screen = OpenPresentBox(game);
				Assert.Contains(Present + "Description [UILabel] " + (string)presents[0]["description"], screen);
				Assert.Contains("presentButton/iconBadge/badgeLabel [UILabel] " + (int)GameRun.Answer("mypage.json")["presents_count"], screen);

				game.Send("tap " + Present + "receiveButton");
				// After one receive, the badge shows receive.json's count and the list becomes
				// receive.json's presents.
				screen = game.ShowUntil("presentButton/iconBadge/badgeLabel [UILabel] " + (int)left["count"]);
				Assert.DoesNotContain(Present + "Description [UILabel] " + (string)presents[0]["description"], screen);
				Assert.Contains(Present + "Description [UILabel] " + (string)left["presents"][0]["description"], screen);

				// Receiving all asks first, then confirms with a message.
				game.Send("tap PresentListView.OnClickReceiveAll");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("PresentReceiveAllConfirm"));
				game.Send("tap DialogView/okButton");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("PresentReceiveAllDialogMessage"));
				screen = game.Show("tap DialogView/okButton", "wait 1");

				// With no presents left, the box closes and the badge goes.
				Assert.DoesNotContain("PresentListView", screen);
				Assert.DoesNotContain("presentButton/iconBadge/badgeLabel", screen);
			}
		}

		// A present that expired meanwhile: the server's message asks before the rest is received.
		[Fact]
		public void ReceivingAnExpiredPresentAsksWithTheServersMessage()
		{
			const string message = "The Stamina Drink has expired. Receive the other presents?";
			// The single-receive answer reports an expired item with its own message; the dialog
			// must show that text and offer a cancel button.
			using (var game = new GameRun(answer: "user/presents/receive.json", change: _json => { _json["has_expired_item"] = true; _json["app_message"] = message; }))
			{
				OpenPresentBox(game);
				game.Send("tap " + Present + "receiveButton");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + message);

				Assert.Contains("DialogView/cancelButton", screen);
			}
		}
	}
}
