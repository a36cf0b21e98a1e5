/*
 * Holds the helpers that the mini-game tests share, and tests of the other campaign screens, each
 * reached from My Page's campaign list. Text formats a game text by its key, Lines counts screen
 * lines by their ending, and OpenCampaign turns a controller name into the script steps that reach
 * it by finding the banner's place in mypage.json; ToCampaign adds the route from the title. Each
 * test compares the screen text GameRun returns with the JSON answers the same run serves and with
 * texts looked up by key, so few expected values are literals.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The collaborations, specials, the election and the anniversary as a user reaches them: the campaign banners of
	/// My Page's campaign list, each naming its screen.
	/// </summary>
	public class SpecialTests
	{
		/// <summary>
		/// Every placeholder index in the key's text must be below the number of values, or
		/// string.Format throws a FormatException; values beyond the placeholders are ignored.
		/// </summary>
		internal static string Text(string key, params object[] values)
		{
			return string.Format(GameRun.Text(key), values);
		}

		/// <summary>How many lines of the screen end with the text.</summary>
		internal static int Lines(string screen, string text)
		{
			// Matching the line's end lets the text be the tail of a path such as
			// scrollViewItemPrefab(Clone)/Name [UILabel] plus a name; an empty text matches every
			// line, and splitting on '\n' leaves any '\r' at a line's end, where EndsWith would
			// then not match.
			return screen.Split('\n').Count(_line => _line.EndsWith(text));
		}

		/// <summary>From the title to My Page's campaign list, then the campaign that opens the named screen.</summary>
		internal static string ToCampaign(GameRun game, string controller)
		{
			// GachaTests.FromTitle wraps OpenCampaign's steps, and the screen returned is the one
			// reached after the wait for the named controller.
			return game.Show(GachaTests.FromTitle(OpenCampaign(controller)));
		}

		/// <summary>From My Page, the campaign list's banner that opens the named screen.</summary>
		internal static string[] OpenCampaign(string controller)
		{
			// FindIndex is 0-based and the selector 1-based, so the first banner is [1]; with no
			// banner for the controller FindIndex gives -1 and the selector becomes [0].
			int campaign = GameRun.Answer("mypage.json")["campaigns"].AsArray().ToList().FindIndex(_campaign => (string)_campaign["controller_name"] == controller) + 1;
			// The last step waits for the controller itself, so Show returns once the campaign's
			// screen has opened.
			return new[] { "tap CampaignListButton.OnClickCampaignList", "wait 0.5",
				"tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)[" + campaign + "]/CampaignListScrollviewItem.OnClickCampaign", "wait " + controller };
		}

		// The partner app is not on the device: the bonus is refused until the user installs it.
		[Fact]
		public void CollaborationCampaignGivesItsBonusOnceThePartnerAppIsInstalled()
		{
			JsonNode campaign = GameRun.Answer("collabo_campaigns/1.json")["collabo_campaign"];
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "CollaboCampaignController");
				Assert.Contains("CollaboCampaignController/viewModel/AppName [UILabel] " + (string)campaign["app_name"], screen);
				// The gray receive button matches the refused bonus while the partner app is not
				// installed.
				Assert.Contains("receiveBonusButton [UISprite] sprite:9s_btn_square_gray", screen);
				screen = game.Show("tap CollaboCampaignController.onClickReceiveBonus", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("CollaboApplicationYetInstallMessage"), screen);

				// The package from the answer is installed, and the campaign is opened again from
				// My Page, where the install button now reads CollaboOpenStore.
				game.Send("tap DialogView/okButton", "install " + (string)campaign["package_name"], "back", "wait MyPageController");
				screen = game.Show(OpenCampaign("CollaboCampaignController"));
				Assert.Contains("installButton/label [UILabel] " + GameRun.Text("CollaboOpenStore"), screen);
				screen = game.Show("tap CollaboCampaignController.onClickReceiveBonus", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("CollaboBonusSendToPresentBoxMessage"), screen);
				// After the bonus is sent, the receive button carries the already-received text.
				Assert.Contains("receiveBonusButton/label [UILabel] " + GameRun.Text("CollaboBonusAlreadyReceivedMessage"), screen);
			}
		}

		// A wrong answer gives the hint; the right one unlocks the quiz's story. The presents are received, their stories read.
		[Fact]
		public void CollaborationTopPutsItsQuizAndListsItsPresents()
		{
			JsonNode quiz = GameRun.Answer("collabo_events/1/next_quiz.json")["collabo_event_quiz"];
			JsonNode top = GameRun.Answer("collabo_events/1.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "CollaboEventTopController");
				// The open-app label formats CollaboEventOpenApp with the event's app_name.
				Assert.Contains("openAppButton/label [UILabel] " + Text("CollaboEventOpenApp", (string)top["collabo_event"]["app_name"]), screen);
				// The quiz shows after the top, so ShowUntil waits for its body; the badge then
				// reads 2.
				screen = game.ShowUntil("CollaboEventQuizView/viewModel/Body [UILabel] " + (string)quiz["body"]);
				Assert.Contains("CollaboEventTopController/iconBadge/badgeLabel [UILabel] 2", screen);

				// Moon is the wrong answer; OnChangeAnswer is tapped after each input and before
				// OnClickAnswer.
				game.Send("input CollaboEventQuizView/answer Moon", "tap CollaboEventQuizView.OnChangeAnswer", "tap CollaboEventQuizView.OnClickAnswer");
				game.ShowUntil("DialogView/Message [UILabel] " + (string)quiz["hint"]);

				// The first entry of corrects is typed the same way; the quiz view then goes and
				// the badge rises to 3.
				game.Send("tap DialogView/okButton", "input CollaboEventQuizView/answer " + (string)quiz["corrects"][0],
					"tap CollaboEventQuizView.OnChangeAnswer", "tap CollaboEventQuizView.OnClickAnswer");
				screen = game.ShowUntil("UnlockStoryView/readNowButton");
				Assert.DoesNotContain("CollaboEventQuizView", screen);
				Assert.Contains("CollaboEventTopController/iconBadge/badgeLabel [UILabel] 3", screen);

				screen = game.Show("tap UnlockStoryView.Close", "tap CollaboEventTopController.OnClickShowMissionList", "wait CollaboEventPresentListController");
				// The present list has one present ready to receive and one not cleared.
				Assert.Contains("contentViewModel/ContentTypeNameAndCount [UILabel] " + Text("PresentItemTitle", "Stamina Drink", 3), screen);
				Assert.Equal(1, Lines(screen, "receiveButtonLabel [UILabel] " + GameRun.Text("RookieMissionReceive")));
				Assert.Equal(1, Lines(screen, "receiveButtonLabel [UILabel] " + GameRun.Text("RookieMissionNotCleared")));

				// Item [3] is the present ready to receive; after it no receive label is left.
				screen = game.Show("tap scrollViewItemPrefab(Clone)[3]/CollaboEventPresentScrollViewItem.OnClickReceive", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("RookieMissionSendPresentListMessage"), screen);
				Assert.Equal(0, Lines(screen, "receiveButtonLabel [UILabel] " + GameRun.Text("RookieMissionReceive")));

				// Item [2] is read, and ShowUntil waits for the first paragraph of story 151.
				game.Send("tap DialogView/okButton", "tap scrollViewItemPrefab(Clone)[2]/CollaboEventPresentScrollViewItem.OnClickRead");
				game.ShowUntil("messageLabel [UILabel] " + (string)GameRun.Answer("stories/151/read.json")["story"]["paragraphs"][0]["message"]["text"]);
			}
		}

		// Eden's banners open the screen they name or say their message; Adam's open a story list.
		[Fact]
		public void EdenAndAdamBannersOpenTheirScreenOrSayTheirMessage()
		{
			JsonNode eden = GameRun.Answer("collabo_events/eden_top.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "SpecialEdenTopController");
				Assert.Contains("SpecialEdenTopController/header/title [UILabel] " + (string)eden["title"], screen);
				foreach (JsonNode banner in eden["banners"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/description [UILabel] " + (string)banner["description"], screen);

				// Banner [3] says the message of eden_top.json's banners[2], since JSON indices
				// are 0-based and selectors 1-based; banner [1] opens the story list of
				// special_list_id=2.
				screen = game.Show("tap scrollViewItemPrefab(Clone)[3]/SpecialEdenCampaignBannerScrollViewItem.OnClickBanner", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + (string)eden["banners"][2]["message"], screen);

				screen = game.Show("tap DialogView/okButton", "tap scrollViewItemPrefab(Clone)[1]/SpecialEdenCampaignBannerScrollViewItem.OnClickBanner", "wait SpecialStoryListController");
				JsonNode list = GameRun.Answer("stories/special_campaign/special_list_id=2.json");
				Assert.Contains("SpecialStoryListController/header/title [UILabel] " + (string)list["campaign_name"], screen);
				foreach (JsonNode story in list["stories"].AsArray())
					Assert.Contains("/storyViewModel/Title [UILabel] " + (string)story["title"], screen);
				// Back returns from the story list to the Eden top.
				Assert.StartsWith("UI Root/SpecialEdenTopController/", game.Show("back", "wait SpecialEdenTopController"));

				// Adam's banner names a story list; its button opens the other schools' idols
				screen = game.Show(new[] { "back", "wait MyPageController" }.Concat(OpenCampaign("SpecialAdamTopController")).ToArray());
				// Adam's characters button is enabled on arrival; banner [1] opens the list of
				// special_list_id=3, whose first title is checked.
				Assert.Contains("SpecialAdamTopController/characterButton [UIButton] button enabled", screen);
				screen = game.Show("tap scrollViewItemPrefab(Clone)[1]/SpecialAdamCampaignBannerScrollViewItem.OnClickBanner", "wait SpecialStoryListController");
				Assert.Contains("/storyViewModel/Title [UILabel] " + (string)GameRun.Answer("stories/special_campaign/special_list_id=3.json")["stories"][0]["title"], screen);
				screen = game.Show("back", "wait SpecialAdamTopController", "tap SpecialAdamTopController.OnClickCharacters", "wait CharacterListOtherSchoolController");
				Assert.StartsWith("UI Root/CharacterListOtherSchoolController/", screen);
			}
		}

		/// <summary>
		/// A draw first shows the previous result's voice in a single comment, then, after a
		/// 3-second wait and a tap on TouchScreenView, the new result's voice; the draw button then
		/// reads as already drawn.
		/// </summary>
		[Fact]
		public void FortuneIsDrawnOnceADay()
		{
			JsonNode fortune = GameRun.Answer("collabo_events/3/fortune.json");
			JsonNode drawn = GameRun.Answer("collabo_events/3/draw_fortune.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "SpecialFortuneController");
				Assert.Contains("characterHelper/characterMessage [UILabel] " + (string)fortune["current_voice"]["comment"], screen);
				Assert.Contains("drawButton/label [UILabel] " + GameRun.Text("CollaboEventFortuneDraw"), screen);

				game.Send("tap SpecialFortuneController.OnClickDraw");
				// The draw is sent without taking a screen, and ShowUntil waits for the previous
				// result's comment.
				game.ShowUntil("SingleCommentView/comment [UILabel] " + (string)drawn["previous_result_voice"]["comment"]);
				screen = game.Show("wait 3", "tap TouchScreenView", "wait 0.5");
				Assert.Contains("characterHelper/characterMessage [UILabel] " + (string)drawn["result_voice"]["comment"], screen);
				Assert.Contains("drawButton/label [UILabel] " + GameRun.Text("CollaboEventFortuneAlreadyDrawn"), screen);
			}
		}

		// A reached mission gives its reward; one not reached leads to where it is reached.
		[Fact]
		public void TotoMissionsGiveTheirRewardsOrLeadToTheirCard()
		{
			using (var game = new GameRun())
			{
				// Mission [3] is the reached one; mission [4] leads to CardDetailController
				// instead of a dialog.
				ToCampaign(game, "SpecialTotoTopController");
				string screen = game.Show("tap SpecialTotoTopController.OnClickMission", "wait 0.5");
				Assert.Contains("CollaboEventMissionListView/title [UILabel] " + (string)GameRun.Answer("collabo_events/toto_top.json")["mission_list_title"], screen);
				// One mission is ready to receive and another shows
				// CollaboEventMissionGoToInstall.
				Assert.Equal(1, Lines(screen, "receiveButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle")));
				Assert.Contains("receiveButton/label [UILabel] " + GameRun.Text("CollaboEventMissionGoToInstall"), screen);

				screen = game.Show("tap scrollViewItemPrefab(Clone)[3]/CollaboEventMissionScrollViewItem.OnClickReceive", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("RookieMissionSendPresentListMessage"), screen);
				// As in the collaboration top, the server log shows the receive was answered with
				// 200.
				Assert.Contains("POST /collabo_events/4/receive_mission_bonus -> 200", game.ServerLog);
				Assert.Equal(0, Lines(screen, "receiveButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle")));

				screen = game.Show("tap DialogView/okButton", "tap scrollViewItemPrefab(Clone)[4]/CollaboEventMissionScrollViewItem.OnClickReceive", "wait CardDetailController");
				Assert.StartsWith("UI Root/CardDetailController/", screen);
			}
		}

		/// <summary>
		/// The song preview swaps its play button for stop and back; the present list then gives
		/// item [3], after which nothing is left to receive.
		/// </summary>
		[Fact]
		public void StardustPreviewsItsSongAndGivesItsGifts()
		{
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "SpecialStardustTopController");
				// Only the buttons' presence is checked; the text after [UIButton] is not
				// compared.
				Assert.Contains("bgmTrialPlayButton/playButton [UIButton]", screen);
				screen = game.Show("tap bgmTrialPlayButton/BgmTrialPlayButton.OnClickPlay", "wait 0.5");
				Assert.Contains("bgmTrialPlayButton/stopButton [UIButton]", screen);
				screen = game.Show("tap bgmTrialPlayButton/BgmTrialPlayButton.OnClickStop", "wait 0.5");
				Assert.Contains("bgmTrialPlayButton/playButton [UIButton]", screen);

				screen = game.Show("tap SpecialStardustTopController.OnClickShowMissionList", "wait SpecialStardustPresentListController");
				Assert.Contains("ContentTypeNameAndCount [UILabel] " + Text("PresentItemTitle", "Gold Stamina Drink", 1), screen);
				screen = game.Show("tap scrollViewItemPrefab(Clone)[3]/CollaboEventPresentScrollViewItem.OnClickReceive", "wait 0.5");
				Assert.Equal(0, Lines(screen, "receiveButtonLabel [UILabel] " + GameRun.Text("RookieMissionReceive")));
			}
		}

		// The anniversary gives its presents once, listed by their names; the third years' Christmas shows its site's button
		// and its login bonus; the summer story top lists its stories to read.
		[Fact]
		public void AnniversaryThirdYearsChristmasAndTheSummerStoriesShowTheirPages()
		{
			JsonNode page = GameRun.Answer("special/third_year.json");
			JsonNode list = GameRun.Answer("stories/special_campaign.json");
			JsonNode received = GameRun.Answer("anniversaries/1/receive_bonus.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "AnniversarieController");
				Assert.Contains("AnniversarieController/viewModel/Name [UILabel] " + (string)received["anniversary"]["name"], screen);
				Assert.Contains("urlButton/label [UILabel] " + (string)received["anniversary"]["url_title"], screen);
				Assert.Contains("receiveButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle"), screen);

				screen = game.Show("tap AnniversarieController.OnClickReceive", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + (string)received["app_message"], screen);
				Assert.Contains("receiveButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle"), screen);
				// bonuses[0] is coins, written with PresentCoinTitle and its count; bonuses[1] is
				// an item, written with PresentItemTitle, its name and its count.
				JsonNode item = received["bonuses"][1];
				Assert.Contains("scrollViewItemPrefab(Clone)/ContentTypeNameAndCount [UILabel] " + Text("PresentCoinTitle", (int)received["bonuses"][0]["contents_count"]), screen);
				Assert.Contains("scrollViewItemPrefab(Clone)/ContentTypeNameAndCount [UILabel] " + Text("PresentItemTitle", (string)item["content"]["name"], (int)item["contents_count"]), screen);

				// The dialog is closed and the user goes back to My Page before the third years'
				// banner is opened; each move between campaigns passes through My Page.
				screen = game.Show(new[] { "tap DialogView/okButton", "back", "wait MyPageController" }.Concat(OpenCampaign("SpecialThirdYearController")).ToArray());
				Assert.Contains("SpecialThirdYearController/header/title [UILabel] " + (string)page["header_title"], screen);
				Assert.Contains("SpecialThirdYearController/webButton/label [UILabel] " + (string)page["web_button_title"], screen);
				// The login bonus button opens the detail of login_bonuses/3.json's bonus.
				screen = game.Show("tap SpecialThirdYearController.OnClickLoginBonus", "wait LoginBonusDetailController");
				Assert.Contains("LoginBonusDetailController/header/title [UILabel] " + (string)GameRun.Answer("login_bonuses/3.json")["login_bonus"]["name"], screen);

				// Two backs lead from the login bonus through the third years' page to My Page.
				screen = game.Show(new[] { "back", "wait SpecialThirdYearController", "back", "wait MyPageController" }.Concat(OpenCampaign("SpecialStoryTopController")).ToArray());
				Assert.Contains("SpecialStoryTopController/header/title [UILabel] " + (string)list["campaign_name"], screen);
				screen = game.Show("tap SpecialStoryTopController.OnClickStoryList", "wait SpecialStoryListController");
				// stories[1] shows as locked; the read tap with no index opens story 161, whose
				// first paragraph is waited for.
				Assert.Contains("lockedScrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + (string)list["stories"][1]["title"], screen);
				game.Send("tap scrollView/scrollViewItemPrefab(Clone)/StoryScrollViewItem.OnClickRead");
				game.ShowUntil("messageLabel [UILabel] " + (string)GameRun.Answer("stories/161/read.json")["story"]["paragraphs"][0]["message"]["text"]);
			}
		}

		// The commercial gives the day's present; the winter festival gives the card chosen in its list.
		[Fact]
		public void CommercialAndWinterFestivalGiveTheDaysPresent()
		{
			JsonNode top = GameRun.Answer("collabo_events/winter_fes_2017_top.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "SpecialCMTopController");
				// Only the first stamp shows before today's present is taken, and the badge reads
				// 1.
				Assert.Contains("contentViewModels0/stamp [UISprite]", screen);
				Assert.DoesNotContain("contentViewModels1/stamp [UISprite]", screen);
				Assert.Contains("SpecialCMTopController/iconBadge/badgeLabel [UILabel] 1", screen);

				screen = game.Show("tap SpecialCMTopController.OnClickReceive", "wait 0.5");
				Assert.Contains("ContentReceivedDialogView/contentViewModel/ContentTypeNameAndCount [UILabel] " + Text("PresentItemTitle", "Stamina Drink", 1), screen);
				// Back closes the received dialog; the second stamp then shows and the receive
				// button is gray.
				screen = game.Show("back", "wait 0.5");
				Assert.Contains("contentViewModels1/stamp [UISprite]", screen);
				Assert.Contains("receiveButton [UISprite] sprite:btn_basicgray", screen);

				screen = game.Show(new[] { "back", "wait MyPageController" }.Concat(OpenCampaign("SpecialWinterFes2017TopController")).ToArray());
				Assert.Contains("cardSelector/currentLabel [UILabel] [School Uniform]Hokuto Hidaka", screen);
				// Choosing card type [2] in the list changes the current card, and the receive
				// then gives that card.
				screen = game.Show("tap PopupCardSelector.ShowSelectList", "wait 0.5", "tap ListScrollTweenView/scrollView/itemPrefabCardType(Clone)[2]", "wait 0.5");
				Assert.Contains("cardSelector/currentLabel [UILabel] [Shooting Star]Subaru Akehoshi", screen);

				screen = game.Show("tap SpecialWinterFes2017TopController.OnClickReceive", "wait 0.5");
				Assert.Contains("ContentReceivedDialogView/cardNameAndCount [UILabel] Subaru Akehoshi", screen);
				// After receiving, the message is winter_fes_2017_top.json's
				// received_today_message and the button turns gray.
				Assert.Contains("SpecialWinterFes2017TopController/messageLabel [UILabel] " + (string)top["received_today_message"], screen);
				Assert.Contains("receiveButton [UISprite] sprite:btn_basicgray", screen);
			}
		}

		/// <summary>
		/// Item [5] of the character choice is picked and one ticket added before voting; the
		/// confirmation formats ElectionVoteConfirmMessageFormat with that name and 1, and after
		/// the vote the ticket count is vote.json's.
		/// </summary>
		[Fact]
		public void ElectionVotesWithTicketsAndShowsTheCurrentResult()
		{
			JsonNode election = GameRun.Answer("elections/1.json");
			JsonNode voted = GameRun.Answer("elections/1/vote.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "ElectionController");
				Assert.Contains("electionUserViewModel/usableTicket [UILabel] " + (int)election["election_user"]["usable_ticket_count"], screen);
				Assert.Contains("characterViewModel/Name [UILabel] Subaru Akehoshi", screen);
				// The vote button is gray before a character is chosen and a ticket added.
				Assert.Contains("voteButton [UISprite] sprite:btn_basicgray", screen);

				screen = game.Show("tap ElectionController.OnClickSelectButton", "wait 0.5", "tap GachaSelectCharacterView/scrollView/scrollViewItemPrefab(Clone)[5]", "wait 0.5",
					"tap ElectionController.OnClickIncrease", "tap ElectionController.OnClickVote", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + Text("ElectionVoteConfirmMessageFormat", "Leo Tsukinaga", 1), screen);
				screen = game.Show("tap DialogView/okButton", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + (string)voted["app_message"], screen);
				Assert.Contains("electionUserViewModel/usableTicket [UILabel] " + (int)voted["election_user"]["usable_ticket_count"], screen);

				screen = game.Show("tap DialogView/okButton", "tap ElectionController.OnClickCurrentResult", "wait 0.5");
				Assert.Contains("ElectionResultCharacterView/scrollView/scrollViewItemPrefab(Clone)/characterViewModel/Name [UILabel] Subaru Akehoshi", screen);
				// The current result shows the ranking with a rank of 3.
				Assert.Contains("scrollViewItemPrefab(Clone)/rankLabel [UILabel] 3", screen);
			}
		}

		// A song election chooses among songs, each with its preview.
		[Fact]
		public void SongElectionChoosesAmongSongsWithTheirPreview()
		{
			// The change turns the elections/1.json answer into a song election: type_id 2, two
			// candidates, and a last vote for candidate 1.
			using (var game = new GameRun(answer: "elections/1.json", change: _json => { _json["election"]["type_id"] = 2; _json["election"]["candidate_ids"] = new JsonArray(1, 2); _json["election_user"]["last_voted_id"] = 1; }))
			{
				string screen = ToCampaign(game, "ElectionController");
				Assert.Contains("selectButtonLabel [UILabel] " + GameRun.Text("ElectionSelectBgmButton"), screen);
				// Song [2]'s preview plays and shows its stop button; selecting song [2] then
				// names it on the election screen.
				screen = game.Show("tap ElectionController.OnClickSelectButton", "wait 0.5", "tap scrollViewItemPrefab(Clone)/bgmTrialPlayButton[2]/BgmTrialPlayButton.OnClickPlay", "wait 0.5");
				Assert.Contains("ElectionSelectBgmView/scrollView/scrollViewItemPrefab(Clone)/bgmTrialPlayButton/stopButton", screen);
				screen = game.Show("tap scrollViewItemPrefab(Clone)[2]/ElectionSelectBgmScrollViewItem.OnClickSelect", "wait 0.5");
				Assert.Contains("ElectionController/bgmViewModel/Name [UILabel] Stardust", screen);
			}
		}
	}
}
