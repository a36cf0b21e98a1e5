/*
 * Drives the running game through the revival-event screens and checks each screen's text against
 * the JSON answers it is served. Each test opens a GameRun, some with one answer file changed by a
 * lambda, and reaches the revival-event list through ToList, or an event's preview through
 * ToPreview. Taps and waits are sent as strings, and Show returns the screen as text that the
 * assertions search. Expected labels are built from the same answer files, with format strings
 * from SpecialTests.Text or GameRun.Text, so the tests follow the data rather than fixed wording.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The revival events as a user reaches them: Map -> Revival events, an event's preview and join, the joined event's
	/// top, the progress of a past challenge with its quests and bonuses.
	/// </summary>
	public class RevivalEventTests
	{
		/// <summary>
		/// Rows of events the user is not taking part in. An index in brackets picks one row: here
		/// [1] opens the preview of the event in revival_events/1 and [2] that of revival_events/2.
		/// </summary>
		const string Item = "notActiveItemPrefab(Clone)";

		/// <summary>
		/// The first event's preview answer, read once and shared by every test. Wherever a part of
		/// it is put into another answer, it must be cloned, because a JsonNode that already has a
		/// parent cannot be given a second one.
		/// </summary>
		static readonly JsonNode Moonlit = GameRun.Answer("revival_events/1/preview.json");

		/// <summary>
		/// Starts at the title, goes through My Page's ground to the map and opens the
		/// revival-event list. It returns that screen, and every later step of a test builds on the
		/// game left there.
		/// </summary>
		static string ToList(GameRun game)
		{
			return game.Show(GachaTests.FromTitle("tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickRevivalEvent", "wait RevivalEventListController"));
		}

		/// <summary>From the list to the n-th event's preview.</summary>
		static string ToPreview(GameRun game, int n)
		{
			// The list must be open before a row can be tapped; its screen is dropped because only
			// the preview is returned.
			ToList(game);
			// The tap goes to the OnClickDetail handler of the n-th not-joined row, and the wait
			// holds until the preview controller has come.
			return game.Show("tap " + Item + "[" + n + "]/RevivalEventScrollViewItem.OnClickDetail", "wait RevivalEventPreviewController");
		}

		/// <summary>
		/// The list's header year, one row per campaign, the period, the first user's challenge
		/// count and bonus ratio, then the first row's preview with its name, period and join cost,
		/// and back to the list.
		/// </summary>
		[Fact]
		public void ListShowsThePastEventsOfTheYearAndAnEventOpensItsPreview()
		{
			JsonNode list = GameRun.Answer("revival_events.json");
			JsonNode user = list["revival_event_users"][0];
			using (var game = new GameRun())
			{
				string screen = ToList(game);
				Assert.Contains("RevivalEventListController/scrollViewHeader [UILabel] " + SpecialTests.Text("RevivalEventOriginallyPeriodTitleFormat", 2024), screen);
				foreach (JsonNode campaign in list["campaigns"].AsArray())
					Assert.Contains(Item + "/Name [UILabel] " + (string)campaign["name"], screen);
				Assert.Contains(Item + "/period [UILabel] 2024/6/10 - 6/20", screen);
				Assert.Contains(Item + "/joinCount [UILabel] " + SpecialTests.Text("CountFormat", (int)user["challenge_count"]), screen);
				// The numerator is the number of keys in received_point_bonus_map and the
				// denominator the event's point_bonus_count. For example, 2 keys and 3 bonuses
				// give RatioFormat filled with 2 and 3.
				Assert.Contains(Item + "/receiveRatio [UILabel] " + SpecialTests.Text("RatioFormat", user["received_point_bonus_map"].AsObject().Count, (int)list["revival_events"][0]["point_bonus_count"]), screen);

				screen = game.Show("tap " + Item + "[1]/RevivalEventScrollViewItem.OnClickDetail", "wait RevivalEventPreviewController");
				Assert.Contains("eventAnnounceViewModel/Name [UILabel] " + (string)Moonlit["event_announce"]["name"], screen);
				Assert.Contains("revivalEventViewModel/eventPeriodLabel [UILabel] " + SpecialTests.Text("RevivalEventPreviewPeriodFormat", "2024/6/10 - 6/20"), screen);
				// The join button's label is filled with required_coins_count from the preview
				// answer.
				Assert.Contains("joinButton/label [UILabel] " + SpecialTests.Text("RevivalEventJoinButtonAvailable", (int)Moonlit["required_coins_count"]), screen);

				screen = game.Show("back", "wait RevivalEventListController");
				Assert.StartsWith("UI Root/RevivalEventListController/", screen);
			}
		}

		/// <summary>
		/// Joining asks first: the confirmation names the event and its attention, and its period
		/// view lists the challenge days. OK opens the event's top; finishing asks again and leaves
		/// for My Page.
		/// </summary>
		[Fact]
		public void JoiningOpensTheEventTopWhoseFinishReturnsToMyPage()
		{
			JsonNode top = GameRun.Answer("revival_events/1.json");
			using (var game = new GameRun())
			{
				ToPreview(game, 1);
				string screen = game.Show("tap RevivalEventPreviewController.OnClickJoin", "wait 0.5");
				Assert.Contains("RevivalEventJoinConfirmView/title [UILabel] " + SpecialTests.Text("RevivalEventJoinConfirmTitleFormat", (string)Moonlit["revival_event"]["event"]["name"]), screen);
				Assert.Contains("RevivalEventJoinConfirmView/attention [UILabel] " + (string)Moonlit["attention_message"], screen);

				screen = game.Show("tap RevivalEventJoinConfirmView.OnClickPeriod", "wait 0.5");
				Assert.Contains("RevivalEventPeriodView/period [UILabel] " + GameRun.Text("RevivalEventChallengePeriodPrefix") + SpecialTests.Text("RangePeriodDashFormat", "2025/4/11", "00:00", "4/28", "23:59"), screen);
				// Only the first three and the last three days of the period shown above are
				// checked, not the days between them.
				foreach (int day in new[] { 11, 12, 13, 26, 27, 28 })
					Assert.Contains("/dayLabel [UILabel] " + day, screen);

				screen = game.Show("tap RevivalEventJoinConfirmView.OnClickOK", "wait RevivalEventController");
				Assert.Contains("RevivalEventController/revivalEventPeriod [UILabel] " + (string)top["revival_event_period_text"], screen);
				// These points are checked as formatted text, with the thousands separator, rather
				// than read from the answer.
				Assert.Contains("revivalEventUserViewModel/Point [UILabel] 4,200", screen);
				Assert.Contains("nextBonusViewModel/Point [UILabel] 6,000", screen);
				Assert.Contains("pointBonusIconBadge/badgeLabel [UILabel] " + (int)top["receivable_point_bonus_count"], screen);

				screen = game.Show("tap RevivalEventController.OnClickFinish", "wait 0.5");
				Assert.Contains("RevivalEventFinishConfirmView/attention [UILabel] " + (string)top["attention_message"], screen);
				screen = game.Show("tap RevivalEventFinishConfirmView.OnClickOK", "wait MyPageController");
				Assert.StartsWith("UI Root/MyPageController/", screen);
			}
		}

		// While another revival event runs, joining is refused.
		[Fact]
		public void JoinIsRefusedWhileAnotherEventRuns()
		{
			// Event 2's preview answer is changed to name Moonlit's event as the running one.
			// DeepClone is needed because that node already belongs to Moonlit.
			using (var game = new GameRun(answer: "revival_events/2/preview.json", change: _json => _json["active_revival_event"] = Moonlit["revival_event"].DeepClone()))
			{
				ToPreview(game, 2);
				string screen = game.Show("tap RevivalEventPreviewController.OnClickJoin", "wait 0.5");
				// The refusal names the running event, and the join confirmation must not open at
				// all.
				Assert.Contains("RevivalEventJoinAlreadyJoinedView/message [UILabel] " + SpecialTests.Text("RevivalEventJoinAlreadyJoinMessageFormat", (string)Moonlit["revival_event"]["event"]["name"]), screen);
				Assert.DoesNotContain("RevivalEventJoinConfirmView", screen);
			}
		}

		// An event the user takes part in opens its top straight from the list.
		[Fact]
		public void TheActiveEventOpensItsTopFromTheList()
		{
			// Marking the first revival_event_users entry active makes the list show that event as
			// an active row, whose detail opens the event's top instead of its preview.
			using (var game = new GameRun(answer: "revival_events.json", change: _json => _json["revival_event_users"][0]["active"] = true))
			{
				ToList(game);
				string screen = game.Show("tap activeItemPrefab(Clone)/RevivalEventScrollViewItem.OnClickDetail", "wait RevivalEventController");
				Assert.Contains("RevivalEventController/revivalEventViewModel/eventPeriodLabel", screen);
			}
		}

		/// <summary>
		/// The first event's progress screen: challenge count, bonus and story ratios and
		/// completion rate. Then its quests with their clear marks and its story list. Finally the
		/// second event's story, which is refused.
		/// </summary>
		[Fact]
		public void ProgressShowsThePastChallengeItsQuestsAndRefusesTheStoryOfAnEventNotTakenPart()
		{
			JsonNode progress = GameRun.Answer("revival_events/1/progress.json");
			JsonNode quests = GameRun.Answer("revival_events/1/quest_progress.json");
			using (var game = new GameRun())
			{
				ToPreview(game, 1);
				string screen = game.Show("tap RevivalEventPreviewController.OnClickProgress", "wait RevivalEventProgressController");
				Assert.Contains("RevivalEventProgressController/joinCountLabel [UILabel] " + SpecialTests.Text("CountFormat", (int)progress["revival_event_user"]["challenge_count"]), screen);
				// The received count is fixed at 2 here, while the total comes from the progress
				// answer.
				Assert.Contains("RevivalEventProgressController/bonusReceiveRatio [UILabel] " + SpecialTests.Text("RatioFormat", 2, (int)progress["revival_event"]["point_bonus_count"]), screen);
				Assert.Contains("RevivalEventProgressController/storyReceiveRatio [UILabel] " + SpecialTests.Text("RatioFormat", (int)progress["received_stories_count"], (int)progress["stories_count"]), screen);
				Assert.Contains("RevivalEventProgressController/questsCompletionRate [UILabel] " + (int)progress["user_quest_category"]["quests_completion_rate"] + "%", screen);

				screen = game.Show("tap RevivalEventProgressController.OnClickQuest", "wait RevivalEventQuestProgressController");
				Assert.Contains("RevivalEventQuestProgressController/header/title [UILabel] " + (string)quests["event_announce"]["name"], screen);
				foreach (JsonNode quest in quests["quests"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/userQuestViewModel/name [UILabel] " + (string)quest["name"], screen);
				// Lines counts the screen lines that contain the text, so exactly two quests must
				// carry the clear mark.
				Assert.Equal(2, SpecialTests.Lines(screen, "(Clone)/userQuestViewModel/clearMark [UISprite] sprite:icon_clear"));

				screen = game.Show("back", "wait RevivalEventProgressController", "tap RevivalEventProgressController.OnClickEventStory", "wait StoryListController");
				Assert.Contains("StoryListView/title [UILabel] Event: " + (string)quests["event_announce"]["name"], screen);

				// the other event's story: its original was not taken part in
				screen = game.Show("back", "wait RevivalEventProgressController", "back", "wait RevivalEventPreviewController", "back", "wait RevivalEventListController",
					"tap " + Item + "[2]/RevivalEventScrollViewItem.OnClickDetail", "wait RevivalEventPreviewController",
					"tap RevivalEventPreviewController.OnClickProgress", "wait RevivalEventProgressController", "tap RevivalEventProgressController.OnClickEventStory", "wait 0.5");
				// The story is refused with a dialog instead of the story list opening.
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("RevivalEventProgressNotParticipateEvent"), screen);
			}
		}

		/// <summary>
		/// Point bonuses are received one at a time, and the ranking bonuses are received all at
		/// once.
		/// </summary>
		[Fact]
		public void BonusesAreReceivedOneByOneOrAllOfAKind()
		{
			string received = "scrollViewItemPrefab(Clone)/receiveButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle");
			string receive = "scrollViewItemPrefab(Clone)/receiveButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle");
			using (var game = new GameRun())
			{
				ToPreview(game, 1);
				string screen = game.Show("tap RevivalEventPreviewController.OnClickProgress", "wait RevivalEventProgressController",
					"tap RevivalEventProgressController.OnClickPointBonus", "wait RevivalEventPointBonusesController");
				Assert.Contains("RevivalEventPointBonusesController/scrollViewHeader [UILabel] " + GameRun.Text("RevivalEventPointBonusPointTitle"), screen);
				// Before any receiving, two point bonuses read as received and one can still be
				// received.
				Assert.Equal(2, SpecialTests.Lines(screen, received));
				Assert.Equal(1, SpecialTests.Lines(screen, receive));
				Assert.Contains("scrollViewItemPrefab(Clone)/revivalEventPointBonusViewModel/contentViewModel/ContentTypeNameAndCount [UILabel] " + SpecialTests.Text("PresentCoinTitle", 50), screen);
				// The yellow sprite marks receive-all as usable while something is still
				// receivable.
				Assert.Contains("receiveAllPointBonusesButton [UISprite] sprite:btn_smallyellow", screen);

				// the third is a story: received, it is unlocked
				game.Send("tap scrollViewItemPrefab(Clone)[3]/RevivalEventPointBonusScrollViewItem.OnClickReceive");
				screen = game.ShowUntil("UnlockStoryView/Description [LocalizedLabel] \"Moonlit Knights Festival 1 The Full Moon\"");
				// After the third is received, all three read as received and receive-all turns
				// gray.
				Assert.Equal(3, SpecialTests.Lines(screen, received));
				Assert.Contains("receiveAllPointBonusesButton [UISprite] sprite:btn_smallgray", screen);

				screen = game.Show("tap eventBonusMenu/rankingBonusButton", "wait 0.5");
				Assert.Contains("RevivalEventPointBonusesController/scrollViewHeader [UILabel] " + GameRun.Text("RevivalEventPointBonusRankingTitle"), screen);
				// The ranking tab has its own single receivable bonus.
				Assert.Equal(1, SpecialTests.Lines(screen, receive));

				// Receive-all takes that one, so none is left to receive and the button turns
				// gray.
				screen = game.Show("tap RevivalEventPointBonusesController.OnClickReceiveAllBonuses", "wait 0.5");
				Assert.Equal(0, SpecialTests.Lines(screen, receive));
				Assert.Equal(1, SpecialTests.Lines(screen, received));
				Assert.Contains("receiveAllPointBonusesButton [UISprite] sprite:btn_smallgray", screen);
			}
		}
	}
}
