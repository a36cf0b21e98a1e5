/*
 * Drives the game through command strings (wait for a controller or a number of seconds, tap a
 * handler or path, back) and checks the returned screen text, one "path [Component] value" line
 * per element, against fields read from the answer files with GameRun.Answer. Most tests start
 * with the ToTheTop route through Then and go deeper from the Drefes league top. Others build
 * GameRun with an answer path and a change callback that edits that answer, to set up states such
 * as no LP, a unit with an empty place or the event's battle period. The shared routes
 * ToTheRivalDetail and ToTheEventDetail and the factories InBattlePeriod and RedirectedFromTheTop
 * keep those setups in one place, and Count counts labels to check how many buttons show a given
 * title.
 */
using System.Linq;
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
		/// <summary>
		/// Each tap is followed by a wait for the next controller, so the next tap reaches a screen
		/// that is already open. The last entry waits for the league top; the redirect tests drop
		/// it with Take(Length - 1) and wait for another controller instead.
		/// </summary>
		static readonly string[] ToTheTop =
		{
			"wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
			"tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickDrefes", "wait DrefesLeagueTopController",
		};

		/// <summary>
		/// Builds a new array, so neither ToTheTop nor the given commands change. For example,
		/// Then("tap X") gives the seven route steps plus "tap X" at index 7, and Then() gives a
		/// plain copy of the route.
		/// </summary>
		static string[] Then(params string[] commands)
		{
			var all = new string[ToTheTop.Length + commands.Length];
			ToTheTop.CopyTo(all, 0);
			// The commands are copied at offset ToTheTop.Length so that they run only after the
			// top is open.
			commands.CopyTo(all, ToTheTop.Length);
			return all;
		}

		[Fact]
		public void LeagueTopShowsTheLeagueAndTheEventOpenForApplication()
		{
			// The expected labels are read from the same answer the game gets, so the test follows
			// that file instead of fixed values.
			JsonNode top = GameRun.Answer("drefes/leagues/top.json");
			JsonNode user = top["drefes_league_user"];
			using (var game = new GameRun())
			{
				string screen = game.Show(ToTheTop);

				Assert.Contains("drefesLeagueDetailView/drefesLeagueUserViewModel/Name [UILabel] " + (string)user["name"], screen);
				Assert.Contains("drefesLeagueDetailView/drefesLeagueUserViewModel/point [UILabel] " + (int)user["point"], screen);
				// The label is max_point followed directly by the DrefesLeaguePointSuffix text,
				// with no space between them.
				Assert.Contains("drefesLeagueDetailView/nextLeaguePoint [UILabel] " + (int)user["max_point"] + GameRun.Text("DrefesLeaguePointSuffix"), screen);
				// The free battle count is shown as a sprite whose name ends in the number, so a
				// count of 3 is expected as text_lpnum3.
				Assert.Contains("drefesLeagueFreeBattleCountView/count [UISprite] sprite:text_lpnum" + (int)top["remaining_free_battle_count"], screen);
				Assert.Contains("DrefesLeagueTopController/drefesEventApplicationPeriodButton [UIButton]", screen);
				// Only the application-period button may appear, because the applied button must
				// not show up in this answer's state.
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
				// ShowUntil waits until the popup is on the screen, because the tap's own screen
				// may be taken before it opens. "1/2" means two rule pages.
				Assert.Contains("EventRulePopupView/currentPageInTotalLabel [UILabel] 1/2", game.ShowUntil("EventRulePopupView"));
				// A single next-page tap must reach the last page.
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
				// The bonus list must not show up until its tab is chosen, which is checked on the
				// next lines.
				string screen = game.Show(Then("tap DrefesLeagueTopController.OnClickLeagueDetailButton", "wait DrefesLeagueDetailController"));
				Assert.Contains("drefesLeagueDetailView/drefesLeagueBonusViewModel/LeagueRank [UILabel] " + (int)detail["next_league_bonus"]["league_rank"], screen);
				Assert.DoesNotContain("bonusListScrollViewItemPrefab(Clone)", screen);

				// The half-second wait lets the tab switch finish; afterwards the detail view must
				// be gone.
				screen = game.Show("tap drefesLeagueMenu/leagueBonusButton", "wait 0.5");
				Assert.DoesNotContain("drefesLeagueDetailView", screen);
				// ranks 1 and 2 are received (received_bonus_map), the higher ones not yet reached
				Assert.Equal(2, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle")));
				// Every bonus that is not received counts as not achieved: with five bonuses, for
				// example, 5 - 2 = 3 labels.
				Assert.Equal(detail["drefes_league_bonuses"].AsArray().Count - 2, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventNotAchievedButtonTitle")));

				// StartsWith checks the first line of the screen, which names the root controller
				// that is open.
				screen = game.Show("back", "wait DrefesLeagueTopController");
				Assert.StartsWith("UI Root/DrefesLeagueTopController/", screen);
			}
		}

		/// <summary>
		/// Used after Then, so it runs from the league top through the rivals list to one rival's
		/// detail.
		/// </summary>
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
				// Every rival in the answer must have a name label in the list.
				foreach (JsonNode each in rivals["rival_drefes_league_users"].AsArray())
					Assert.Contains("rivalScrollViewItemPrefab(Clone)/drefesUserViewModel/Name [UILabel] " + (string)each["name"], screen);
				Assert.Contains("DrefesLeagueRivalsController/unitViewModel/Name [UILabel] " + (string)rivals["unit"]["name"], screen);
				// The footer is two texts joined with no separator: the select-rival message, then
				// the free-LP format filled with the remaining free battle count.
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + GameRun.Text("DrefesDetailSelectRivalMessage")
					+ string.Format(GameRun.Text("DrefesLeagueFreeLpMessageFormat"), (int)rivals["remaining_free_battle_count"]), screen);

				// the last rival of the list
				JsonNode rival = rivals["rival_drefes_league_users"][1];
				// The expectations below use the rival at index 1, so the tap is expected to open
				// that item.
				screen = game.Show("tap DrefesLeagueRivalScrollViewItem.OnClickItem", "wait DrefesLeagueRivalDetailController");
				Assert.Contains("rivalUnitViewModel/Name [UILabel] " + (string)rival["unit"]["name"], screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + string.Format(GameRun.Text("DrefesConfirmMessageFormat"), (string)rival["name"]), screen);
				// With free battles left, the free-LP message shows;
				// LeagueBattleWithoutLpOffersTheRecoveryFirst sets the count to 0 and expects the
				// use-LP message instead.
				Assert.Contains("DrefesLeagueRivalDetailController/useLpMessage [UILabel] " + GameRun.Text("DrefesLeagueRivalDetailFreeLpMessage"), screen);

				// Back from the rival detail returns to the rivals list, not to the top.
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
				// The route array is passed as Then's whole params array.
				game.Show(Then(ToTheRivalDetail));
				game.Show("tap DrefesLeagueRivalDetailController.OnClickBattleExecuteButton", "wait DrefesLeagueBattleExecuteController");
				// The turn takes input once the fifth card button (index 4) is enabled.
				game.ShowUntil("selectCardButtons4/button [UIButton] button enabled");
				// Send issues both taps one after the other without reading a screen in between.
				game.Send("tap BattleSelectCardButton.OnClickButton", "tap BattleSelectCardButton.OnClickButton");
				// The rival's point label marks that the chosen turn has resolved; the next wait
				// is for the following turn before skipping.
				game.ShowUntil("BattleTurnView/rivalPointLabel");
				game.ShowUntil("selectCardButtons0/button [UIButton] button enabled");
				// The skip button plays the remaining turns; after two seconds a tap on the touch
				// listener moves past the end of the battle.
				game.Show("tap BattleSceneManager.OnClickSkipButton", "wait 2", "tap DrefesLeagueBattleExecuteController/touchEventListener");

				string screen = game.ShowUntil("DrefesLeagueBattleResultView/touchScreenSprite");
				// The gained point carries a leading plus sign, so got_point 30 is expected as
				// "+30".
				Assert.Contains("DrefesLeagueBattleResultView/gotPointLabel [UILabel] +" + (int)result["got_point"], screen);
				Assert.Contains("DrefesLeagueBattleResultView/pointLabel [UILabel] " + (int)result["drefes_league_user"]["point"], screen);

				screen = game.Show("tap DrefesLeagueBattleResultView/touchEventListener", "wait DrefesLeagueBattleResultController");
				Assert.Contains("DrefesLeagueBattleResultController/winLabel", screen);
				Assert.Contains("PresentListNoticeView/title [UILabel] " + GameRun.Text("DrefesLeagueReceivedPresentsTitle"), screen);
				// Each received present is one list item, counted by the prefix of its Id label.
				Assert.Equal(result["received_presents"].AsArray().Count, Count(screen, "PresentListNoticeView/listScrollView/scrollViewItemPrefab(Clone)/Id "));

				// The present notice has to be closed before the OK button leads back to the
				// rivals list.
				screen = game.Show("tap PresentListNoticeView.OnClickClose", "wait 0.5", "tap DrefesLeagueBattleResultController.OnClickOkButton", "wait DrefesLeagueRivalsController");
				Assert.StartsWith("UI Root/DrefesLeagueRivalsController/", screen);
			}
		}

		// No free battle and no LP: the battle button offers the LP recovery instead; a candy recovers it and the battle starts.
		[Fact]
		public void LeagueBattleWithoutLpOffersTheRecoveryFirst()
		{
			// Edits the rivals answer: no free battles left and a user taken from the My Page
			// answer with lp 0. DeepClone is needed because a JsonNode that already has a parent
			// cannot be attached to another one.
			using (var game = new GameRun(answer: "drefes/leagues/1/rivals.json", change: _json =>
			{
				_json["remaining_free_battle_count"] = 0;
				JsonNode user = GameRun.Answer("mypage.json")["user"].DeepClone();
				user["lp"] = 0;
				// The LP time stamp is set to the current_time of the preload answer.
				user["lp_updated_at"] = (string)GameRun.Answer("assets/preload.json")["current_time"];
				_json["user"] = user;
			}))
			{
				string screen = game.Show(Then(ToTheRivalDetail));
				// Without free battles, the detail shows the use-LP message instead of the free
				// one.
				Assert.Contains("DrefesLeagueRivalDetailController/useLpMessage [UILabel] " + GameRun.Text("DrefesLeagueRivalDetailUseLpMessage"), screen);

				// Send is used because the dialog opens only after the tap; ShowUntil then waits
				// for its title.
				game.Send("tap DrefesLeagueRivalDetailController.OnClickBattleExecuteButton");
				screen = game.ShowUntil("ItemDialogView/title");
				Assert.Contains("ItemDialogView/title [UILabel] " + GameRun.Text("LPRecoverConfirmTitleBeforeLive"), screen);
				Assert.Contains("itemConsumeScrollViewItemPrefab(Clone)/itemViewModel/Name [UILabel] Candy", screen);
				// The battle must not start before LP is recovered.
				Assert.DoesNotContain("DrefesLeagueBattleExecuteController", screen);

				// Uses the candy from the item list, then confirms in the dialog that follows.
				game.Send("tap ItemDialogView/scrollView/itemConsumeScrollViewItemPrefab(Clone)/useButton");
				game.ShowUntil("DialogView/okButton");
				game.Send("tap DialogView/okButton");
				// The loop body is empty and the condition does the work: it waits in half-second
				// steps until ItemDialogView is gone, at most 20 times (10 seconds).
				for (int i = 0; i < 20 && game.Show("wait 0.5").Contains("ItemDialogView"); i++) { }
				// With LP recovered, the same battle button now opens the battle.
				screen = game.Show("tap DrefesLeagueRivalDetailController.OnClickBattleExecuteButton", "wait DrefesLeagueBattleExecuteController");
				Assert.StartsWith("UI Root/DrefesLeagueBattleExecuteController/", screen);
			}
		}

		// The unit editor (its own work is the unit area's) opens from the rivals and back returns to them.
		[Fact]
		public void LeagueRivalsChangeTheUnitInTheUnitEditorAndBackReturns()
		{
			using (var game = new GameRun())
			{
				game.Show(Then("tap DrefesLeagueTopController.OnClickLeagueButton", "wait DrefesLeagueRivalsController"));
				// The rivals list opens the unit editor as a root controller of its own.
				string screen = game.Show("tap DrefesLeagueRivalsController.OnClickChangeUnit", "wait DrefesUnitController");
				Assert.StartsWith("UI Root/DrefesUnitController/", screen);

				screen = game.Show("back", "wait DrefesLeagueRivalsController");
				Assert.StartsWith("UI Root/DrefesLeagueRivalsController/", screen);
			}
		}

		// A unit with an empty place cannot battle: the rival is refused with a message.
		[Fact]
		public void LeagueRivalIsRefusedWhileTheUnitIsNotFull()
		{
			// Setting card5_id to 0 leaves one place in the unit empty.
			using (var game = new GameRun(answer: "drefes/leagues/1/rivals.json", change: _json => _json["unit"]["card5_id"] = 0))
			{
				// There is no wait after the tap, because the refusal dialog is awaited with
				// ShowUntil.
				game.Show(Then("tap DrefesLeagueTopController.OnClickLeagueButton", "wait DrefesLeagueRivalsController", "tap DrefesLeagueRivalScrollViewItem.OnClickItem"));
				string screen = game.ShowUntil("DialogView/Message");

				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("DrefesUnitNotFullMessage"), screen);
				// The dialog appears over the rivals list; no detail is opened.
				Assert.StartsWith("UI Root/DrefesLeagueRivalsController/", screen);
			}
		}

		// While the event's battles run for a joined user the league pauses: the top shows the event and leads to its detail.
		[Fact]
		public void LeagueTopInTheEventsBattlePeriodLeadsToTheEventDetail()
		{
			// The event and event user of this answer are copied into the top answer, so that the
			// top shows the event's battle period.
			JsonNode rivals = GameRun.Answer("drefes/events/1/rivals.json");
			using (var game = new GameRun(answer: "drefes/leagues/top.json", change: _json =>
			{
				_json["drefes_event"] = rivals["drefes_event"].DeepClone();
				_json["drefes_event_user"] = rivals["drefes_event_user"].DeepClone();
			}))
			{
				string screen = game.Show(ToTheTop);
				// The event button replaces the league button.
				Assert.Contains("DrefesLeagueTopController/drefesEventButton [UIButton]", screen);
				Assert.DoesNotContain("DrefesLeagueTopController/drefesLeagueButton", screen);
				Assert.Contains("drefesEventDetailView/drefesEventGradeViewModel/name [UILabel] " + (string)rivals["drefes_event_user"]["drefes_event_grade"]["name"], screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + GameRun.Text("DrefesLeagueTopEventHeldMessage"), screen);

				// For a user who has joined, the event button leads straight to the event detail,
				// not to the application screen.
				screen = game.Show("tap DrefesLeagueTopController.OnClickEventButton", "wait DrefesEventDetailController");
				Assert.StartsWith("UI Root/DrefesEventDetailController/", screen);
			}
		}

		/// <summary>
		/// From the league top through the application screen: choose a grade, confirm the
		/// application, then wait for the event detail.
		/// </summary>
		static readonly string[] ToTheEventDetail =
		{
			"tap DrefesLeagueTopController.OnClickEventButton", "wait DrefesEventApplyController",
			"tap DrefesEventApplyEventGradeItem.OnClickEventGrade", "tap DrefesEventApplyConfirmView.OnClickApplyButton", "wait DrefesEventDetailController",
		};

		// The event's own answer in its battle period, with the user's points of the rivals answer: the rivals are open.
		static GameRun InBattlePeriod()
		{
			// The rivals answer is read once, when the GameRun is built, and its event nodes are
			// cloned into the event answer by the change callback.
			JsonNode rivals = GameRun.Answer("drefes/events/1/rivals.json");
			return new GameRun(answer: "drefes/events/1.json", change: _json =>
			{
				_json["drefes_event"] = rivals["drefes_event"].DeepClone();
				_json["drefes_event_user"] = rivals["drefes_event_user"].DeepClone();
			});
		}

		[Fact]
		public void EventApplicationJoinsTheChosenGradeAndCanBeCancelled()
		{
			JsonNode grades = GameRun.Answer("drefes/events/1/grades.json");
			// The grade at index 1 is the one the apply taps are expected to pick, and its name is
			// checked in the confirm and detail texts.
			string grade = (string)grades["drefes_event_grades"][1]["name"];
			using (var game = new GameRun())
			{
				string screen = game.Show(Then("tap DrefesLeagueTopController.OnClickEventButton", "wait DrefesEventApplyController"));
				// the first grade is beyond the user, the second open
				Assert.Contains("scrollView/drefesEventGradeItemPrefab(Clone)/eventGradeButton [UIButton] button disabled", screen);
				// Both a disabled and an enabled grade button must be present.
				Assert.Contains("scrollView/drefesEventGradeItemPrefab(Clone)/eventGradeButton [UIButton] button enabled", screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + GameRun.Text("DrefesEventApplyFooterMessage"), screen);

				// Tapping a grade opens a confirm view that names the grade in the format text.
				screen = game.Show("tap DrefesEventApplyEventGradeItem.OnClickEventGrade");
				Assert.Contains("DrefesEventApplyConfirmView/messageLabel [UILabel] " + string.Format(GameRun.Text("DrefesEventApplyConfirmViewMessageFormat"), grade), screen);

				// After applying, the detail shows the grade and a cancel button, but no rivals
				// button yet.
				screen = game.Show("tap DrefesEventApplyConfirmView.OnClickApplyButton", "wait DrefesEventDetailController");
				Assert.Contains("DrefesEventDetailController/drefesEventGradeViewModel/name [UILabel] " + grade, screen);
				Assert.Contains("DrefesEventDetailController/cancelButton", screen);
				Assert.DoesNotContain("DrefesEventDetailController/rivalsButton", screen);

				screen = game.Show("tap DrefesEventDetailController.OnClickCancel");
				Assert.Contains("DrefesEventCancelConfirmView/message [UILabel] " + string.Format(GameRun.Text("DrefesEventCancelViewMessageFormat"), grade), screen);
				// Confirming the cancel returns to the top, which offers the application again.
				screen = game.Show("tap DrefesEventCancelConfirmView.OnClickOK", "wait DrefesLeagueTopController");
				Assert.Contains("DrefesLeagueTopController/drefesEventApplicationPeriodButton", screen);
			}
		}

		[Fact]
		public void EventGradeBonusesShowThePointAndRankingBonusesOfTheGrade()
		{
			JsonNode points = GameRun.Answer("drefes/events/1/point_bonuses.json");
			JsonNode rankings = GameRun.Answer("drefes/events/1/ranking_bonuses.json");
			using (var game = new GameRun())
			{
				// OnClickBonus opens the grade's bonuses straight from the application screen,
				// without applying.
				string screen = game.Show(Then("tap DrefesLeagueTopController.OnClickEventButton", "wait DrefesEventApplyController",
					"tap DrefesEventApplyEventGradeItem.OnClickBonus", "wait DrefesEventDetailMenuController"));
				foreach (JsonNode bonus in points["bonuses"].AsArray())
					Assert.Contains("pointBonusScrollViewItemPrefab(Clone)/point [UILabel] " + (int)bonus["point"] + "\n", screen);
				// The list title is the format text filled with the answer's page number.
				Assert.Contains("pointBonusView/pointBonusTitle [UILabel] " + string.Format(GameRun.Text("DrefesEventPointBonusListTitle"), (int)points["page"]), screen);
				// The gray receive-all sprite means there is nothing to receive.
				Assert.Contains("pointBonusView/receiveAllPointBonusesButton [UISprite] sprite:btn_basicgray", screen);
				// in the application period there is no ranking yet
				Assert.DoesNotContain("bonusMenu/rankingButton", screen);

				// Each ranking bonus is one item, counted by the prefix of its rankRangeEnd label;
				// the point bonus view must be gone after the switch.
				screen = game.Show("tap bonusMenu/rankingBonusButton", "wait 0.5");
				Assert.Equal(rankings["bonuses"].AsArray().Count, Count(screen, "rankingBonusScrollViewItemPrefab(Clone)/rankRangeEnd "));
				Assert.DoesNotContain("pointBonusView", screen);

				// Back returns to the application screen it was opened from.
				screen = game.Show("back", "wait DrefesEventApplyController");
				Assert.StartsWith("UI Root/DrefesEventApplyController/", screen);
			}
		}

		// In the battle period with 320 points: the bonuses up to 300 are reached, 100 received; the last one is received
		// alone, then the rest all at once; the ranking opens.
		[Fact]
		public void EventPointBonusesAreReceivedOneAndAllAndTheRankingShows()
		{
			JsonNode received = GameRun.Answer("drefes/events/1/receive_point_bonus.json");
			JsonNode ranking = GameRun.Answer("drefes/events/1/ranking.json");
			using (var game = new GameRun(answer: "drefes/events/1/point_bonuses.json", change: _json =>
			{
				_json["drefes_event"] = received["drefes_event"].DeepClone();
				JsonNode user = received["drefes_event_user"].DeepClone();
				// Only the 100 bonus is marked as received, so of three reached bonuses two show a
				// receive button and one shows received.
				user["received_point_bonus_map"] = new JsonObject { ["100"] = true };
				_json["drefes_event_user"] = user;
				_json["receivable_point_bonus_count"] = 2;
			}))
			{
				// Concat appends the bonus steps to Then's array, and ToArray turns the result
				// back into an array.
				string screen = game.Show(Then(ToTheEventDetail).Concat(new[] { "tap DrefesEventDetailController.OnClickPointBonus", "wait DrefesEventDetailMenuController" }).ToArray());
				// Both labels end in "\n" so that only exact button titles are counted.
				string receive = "navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle") + "\n";
				string done = "navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle") + "\n";
				Assert.Equal(2, Count(screen, receive));
				Assert.Equal(1, Count(screen, done));

				// After one bonus is received the counts become 1 and 2, and the receive-all
				// button turns yellow while something is left.
				screen = game.Show("tap PointBonusScrollViewItem.OnClickReceive", "wait 1");
				Assert.Equal(1, Count(screen, receive));
				Assert.Equal(2, Count(screen, done));
				Assert.Contains("pointBonusView/receiveAllPointBonusesButton [UISprite] sprite:btn_basicyellow", screen);

				// Receive-all takes the last one: 0 and 3, and the button turns gray again.
				screen = game.Show("tap DrefesEventPointBonusView.OnReceiveAllItems", "wait 1");
				Assert.Equal(0, Count(screen, receive));
				Assert.Equal(3, Count(screen, done));
				Assert.Contains("pointBonusView/receiveAllPointBonusesButton [UISprite] sprite:btn_basicgray", screen);

				// The ranking tab exists here; in the application period it does not.
				screen = game.Show("tap bonusMenu/rankingButton", "wait 1");
				foreach (JsonNode user in ranking["ranking"].AsArray())
					Assert.Contains("rankingScrollViewItemPrefab(Clone)/nameLabel [UILabel] " + (string)user["name"], screen);
			}
		}

		// After the battle period the reached ranking bonus (rank 30 of 11 to 50) is received.
		[Fact]
		public void EventRankingBonusIsReceivedAfterTheBattles()
		{
			JsonNode after = GameRun.Answer("drefes/events/1/receive_ranking_bonus.json");
			using (var game = new GameRun(answer: "drefes/events/1/ranking_bonuses.json", change: _json =>
			{
				_json["drefes_event"] = after["drefes_event"].DeepClone();
				JsonNode user = after["drefes_event_user"].DeepClone();
				// An empty received map leaves the reached ranking bonus open to receive.
				user["received_ranking_bonus_map"] = new JsonObject();
				_json["drefes_event_user"] = user;
			}))
			{
				string screen = game.Show(Then(ToTheEventDetail).Concat(new[] { "tap DrefesEventDetailController.OnClickRankingBonus", "wait DrefesEventDetailMenuController" }).ToArray());
				// Exactly one ranking bonus can be received.
				Assert.Equal(1, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle") + "\n"));

				// After receiving it, the same row shows received and no receive button is left.
				screen = game.Show("tap DrefesEventRankingBonusScrollViewItem.OnClickReceive", "wait 1");
				Assert.Equal(1, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventAlreadyReceivedButtonTitle") + "\n"));
				Assert.Equal(0, Count(screen, "navigationButton/label [UILabel] " + GameRun.Text("EventReceiveButtonTitle") + "\n"));
			}
		}

		[Fact]
		public void EventRivalsListTheRivalsOfTheGradeWithTheBattleHistory()
		{
			JsonNode rivals = GameRun.Answer("drefes/events/1/rivals.json");
			JsonNode histories = GameRun.Answer("drefes/events/1/histories.json");
			// In the battle period the detail offers rivals instead of cancelling.
			using (var game = InBattlePeriod())
			{
				string screen = game.Show(Then(ToTheEventDetail));
				Assert.Contains("DrefesEventDetailController/rivalsButton", screen);
				Assert.DoesNotContain("DrefesEventDetailController/cancelButton", screen);

				screen = game.Show("tap DrefesEventDetailController.OnClickRivals", "wait DrefesEventRivalsController");
				foreach (JsonNode rival in rivals["rival_drefes_event_users"].AsArray())
					Assert.Contains("rivalScrollViewItemPrefab(Clone)/drefesUserViewModel/Name [UILabel] " + (string)rival["name"], screen);
				// Here the free-LP text comes first and the event rivals message after it, the
				// reverse of the league rivals footer.
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + string.Format(GameRun.Text("DrefesLeagueFreeLpMessageFormat"), (int)rivals["remaining_free_battle_count"])
					+ GameRun.Text("DrefesEventRivalsMessage"), screen);

				screen = game.Show("tap DrefesEventRivalsController.OnClickHistoryButton", "wait 1");
				foreach (JsonNode history in histories["drefes_event_battle_histories"].AsArray())
					Assert.Contains("DrefesEventBattleHistoryView/scrollView/scrollViewItemPrefab(Clone)/rivalUserName [UILabel] " + (string)history["rival_user_name"], screen);
				// A fixed "+25" has to be found among the history rows from the histories answer.
				Assert.Contains("scrollViewItemPrefab(Clone)/matchingScoreDiff [UILabel] +25", screen);

				// the unit editor, whose back returns to the rivals
				screen = game.Show("tap DrefesEventBattleHistoryView.Close", "wait 0.5", "tap DrefesEventRivalsController.OnClickChangeUnit", "wait DrefesUnitController");
				Assert.StartsWith("UI Root/DrefesUnitController/", screen);

				// Back returns to the rivals; the footer of the opened detail names the rival at
				// index 1.
				screen = game.Show("back", "wait DrefesEventRivalsController", "tap DrefesEventRivalScrollViewItem.OnClickItem", "wait DrefesEventRivalDetailController");
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + string.Format(GameRun.Text("DrefesConfirmMessageFormat"), (string)rivals["rival_drefes_event_users"][1]["name"]), screen);
				// The event rival detail shows the free battle count with the same numbered sprite
				// as the league top.
				Assert.Contains("DrefesEventRivalDetailController/freeBattleCountView/count [UISprite] sprite:text_lpnum" + (int)rivals["remaining_free_battle_count"], screen);
			}
		}

		[Fact]
		public void EventBattlePlaysToItsEndAndTheResultShowsThePoints()
		{
			JsonNode result = GameRun.Answer("drefes/events/1/battle_result.json");
			using (var game = InBattlePeriod())
			{
				game.Show(Then(ToTheEventDetail).Concat(new[] { "tap DrefesEventDetailController.OnClickRivals", "wait DrefesEventRivalsController",
					"tap DrefesEventRivalScrollViewItem.OnClickItem", "wait DrefesEventRivalDetailController",
					"tap DrefesEventRivalDetailController.OnClickBattleExecuteButton", "wait DrefesEventBattleExecuteController" }).ToArray());
				// Unlike the league battle, no turn is played by hand: the skip comes as soon as
				// the first card button is enabled.
				game.ShowUntil("selectCardButtons0/button [UIButton] button enabled");
				game.Show("tap BattleSceneManager.OnClickSkipButton", "wait 2", "tap DrefesEventBattleExecuteController/touchEventListener");

				string screen = game.ShowUntil("DrefesEventBattleResultView/touchScreen");
				// The event result shows the gained point without a plus sign.
				Assert.Contains("DrefesEventBattleResultView/gotPointLabel [UILabel] " + (int)result["got_point"], screen);
				Assert.Contains("DrefesEventBattleResultView/gotMatchingScoreLabel [UILabel] " + (int)result["got_matching_score"], screen);

				screen = game.Show("tap DrefesEventBattleResultView/touchEventListener", "wait DrefesEventBattleResultController");
				Assert.Contains("DrefesEventBattleResultController/winLabel", screen);
				// The notice lists the first received present by its description.
				Assert.Contains("PresentListNoticeView/listScrollView/scrollViewItemPrefab(Clone)/Description [UILabel] " + (string)result["received_presents"][0]["description"], screen);

				screen = game.Show("tap PresentListNoticeView.OnClickClose", "wait 0.5", "tap DrefesEventBattleResultController.OnClickOkButton", "wait DrefesEventRivalsController");
				Assert.StartsWith("UI Root/DrefesEventRivalsController/", screen);
			}
		}

		/// <summary>
		/// Builds a GameRun whose league top answer carries app_status_code 2000 with a controller
		/// name and its parameters; ErrorHandlingTests shows this code switching to the named
		/// controller. With no parameters the field is set to JSON null.
		/// </summary>
		static GameRun RedirectedFromTheTop(string controller, JsonNode parameters = null)
		{
			return new GameRun(answer: "drefes/leagues/top.json", change: _json =>
			{
				_json["app_status_code"] = 2000;
				_json["app_controller_name"] = controller;
				_json["app_controller_params"] = parameters;
			});
		}

		// The older battle on /drefeses, where the server hands the Drefes top over to it.
		[Fact]
		public void OlderDrefesBattleRunsFromItsDetailToItsResult()
		{
			JsonNode detail = GameRun.Answer("drefeses/1.json");
			JsonNode result = GameRun.Answer("drefeses/1/battle_result.json");
			using (var game = RedirectedFromTheTop("DrefesDetailController", new JsonObject { ["DrefesId"] = 1 }))
			{
				// The route without its last wait, which is for a top that never opens here,
				// followed by a wait for the controller that replaces it.
				string screen = game.Show(Then().Take(ToTheTop.Length - 1).Append("wait DrefesDetailController").ToArray());
				foreach (JsonNode rival in detail["rival_users"].AsArray())
					Assert.Contains("rivalsScrollView/scrollView/scrollViewItemPrefab(Clone)/userName [UILabel] " + (string)rival["name"], screen);
				Assert.Contains("DrefesDetailController/drefesRankView/rankingLabel [UILabel] " + (int)detail["ranking"], screen);

				string rivalName = (string)detail["rival_users"][0]["name"];
				// The tap names the item by its path, not by a handler.
				screen = game.Show("tap rivalsScrollView/scrollView/scrollViewItemPrefab(Clone)", "wait DrefesConfirmController");
				Assert.Contains("DrefesConfirmController/drefesRivalView/userName [UILabel] " + rivalName, screen);
				Assert.Contains("LiveFooterView/MessageLabel [UILabel] " + string.Format(GameRun.Text("DrefesConfirmMessageFormat"), rivalName), screen);

				game.Show("tap DrefesConfirmController.OnClickBattleExecuteButton", "wait DrefesBattleController");
				game.ShowUntil("selectCardButtons0/button [UIButton] button enabled");
				// The result is reached by tapping SendFinishRequest after the skip.
				screen = game.Show("tap BattleSceneManager.OnClickSkipButton", "wait 2", "tap DrefesBattleController.SendFinishRequest", "wait DrefesResultController");
				Assert.Contains("DrefesResultController/winLabel", screen);
				Assert.Contains("PresentListNoticeView/title [UILabel] " + GameRun.Text("DrefesPresentTitle"), screen);
				Assert.Contains("PresentListNoticeView/listScrollView/scrollViewItemPrefab(Clone)/Description [UILabel] " + (string)result["present"]["description"], screen);

				// After the result, OK returns to the older detail.
				screen = game.Show("tap PresentListNoticeView.OnClickClose", "wait 0.5", "tap DrefesResultController.OnClickOkButton", "wait DrefesDetailController");
				Assert.StartsWith("UI Root/DrefesDetailController/", screen);
			}
		}

		// The two first battle screens: the one shows nothing, the other's button leads to My Page.
		[Theory]
		[InlineData("BattleController", "wait 0.5")]
		[InlineData("BattleResultController", "tap BattleResultController.OnClickCategory")]
		public void FirstBattleScreensOpenWhereTheServerNamesThem(string controller, string tap)
		{
			using (var game = RedirectedFromTheTop(controller))
			{
				// Same route as the older battle: the top is replaced by the controller under
				// test.
				game.Show(Then().Take(ToTheTop.Length - 1).Append("wait " + controller).ToArray());
				string screen = game.Show(tap, "wait 1");

				// Compares two booleans: only for BattleResultController must the screen start on
				// My Page, and for BattleController it must not.
				Assert.Equal(controller == "BattleResultController", screen.StartsWith("UI Root/MyPageController/"));
			}
		}

		/// <summary>
		/// The next search starts one character after each match, so overlapping matches count too:
		/// "aa" is found twice in "aaa".
		/// </summary>
		static int Count(string screen, string text)
		{
			int count = 0;
			for (int i = screen.IndexOf(text); i >= 0; i = screen.IndexOf(text, i + 1))
				count++;
			return count;
		}
	}
}
