/*
 * Walks through the scout screens by sending scripted tap and wait commands to a GameRun and
 * checking the returned screen text. The expected lines are built from the same JSON answers the
 * run serves, so the checks follow the data; a few labels are fixed literals. Command helpers
 * build the route from the title (FromTitle, ToScout, ToCampaign), and label helpers build the
 * expected lines (Tab, Price, Text, FullName). Gachas, Drawn and Order are read once and shared by
 * every test. A scout's index in Order sets how many right-arrow taps ToScout sends. Each test
 * owns its GameRun in a using block, and WithExecuteAnswer gives a run whose draw answer a
 * callback has edited.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The scouts as a user goes through them: Map -> Gacha, its tabs, dialogs and detail, the draw and its result, and the
	/// revival scouts of a campaign.
	/// </summary>
	public class GachaTests
	{
		/// <summary>
		/// Gacha, Price and Order all read this one array, so a change to gachas.json moves the
		/// expected prices and the paging order together.
		/// </summary>
		static readonly JsonArray Gachas = GameRun.Answer("gachas.json")["gachas"].AsArray();
		/// <summary>
		/// The cards of the ten-draw answer. The result list is checked against all of them, and
		/// Drawn[1] is the card opened from the second result item.
		/// </summary>
		static readonly JsonArray Drawn = GameRun.Answer("gachas/_/execute.json")["user_cards"].AsArray();

		// the list shows the last scout of the answer first; the arrows page through the rest
		static readonly string[] Order = Gachas.Reverse().Select(_gacha => (string)_gacha["name"]).ToArray();

		/// <summary>The commands from the title to My Page, then the given ones.</summary>
		internal static string[] FromTitle(params string[] commands)
		{
			// The three title steps come first so every route starts at My Page. Concat keeps the
			// given commands in their order after them.
			return new[] { "wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController" }.Concat(commands).ToArray();
		}

		/// <summary>From the title over the map to the scout list, then the arrows to the scout of that name.</summary>
		static string ToScout(GameRun game, string name)
		{
			// For the first scout in Order the loop below runs zero times, so this list screen is
			// returned as it is.
			string screen = game.Show(FromTitle("tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickGacha", "wait GachaListController"));
			// One right tap per place in Order, so a scout at index 2 gets two taps. A name
			// missing from Order gives IndexOf -1, so no tap is sent and the first scout stays
			// shown.
			for (int i = 0; i < Array.IndexOf(Order, name); i++)
				screen = game.Show("tap ArrowButton.OnClickRight", "wait 0.5");
			return screen;
		}

		static string Tab(string name)
		{
			// The check is a substring match, so this suffix finds the scout's name label under
			// whichever content prefab holds the view model.
			return "(Clone)/gachaViewModel/Name [UILabel] " + name;
		}

		static JsonNode Gacha(string name)
		{
			// First throws when no scout has the name, so a misspelled name fails the test here
			// rather than in a later assertion.
			return Gachas.First(_gacha => (string)_gacha["name"] == name);
		}

		static string Price(string name, int count)
		{
			// The count becomes the map's string key, so 10 looks up "10". The "#,0" format groups
			// thousands, so 3000 gives "3,000" under a culture that groups with commas.
			return ((int)Gacha(name)["execute_count_price_map"][count.ToString()]["price"]).ToString("#,0");
		}

		static string Text(string key, params object[] values)
		{
			// GameRun.Text gives a format string for the key, and the values fill its placeholders
			// in order.
			return string.Format(GameRun.Text(key), values);
		}

		static string FullName(JsonNode card)
		{
			// For title "A" and name "B" this gives "[A]B", the form the FullName labels end with.
			return "[" + (string)card["title"] + "]" + (string)card["name"];
		}

		/// <summary>From the title to My Page's campaign list, then the campaign that opens the named screen.</summary>
		internal static string ToCampaign(GameRun game, string controller)
		{
			// FindIndex is zero-based while the list item index in the tap command is one-based,
			// hence the +1. A controller missing from the campaigns gives 0.
			int campaign = GameRun.Answer("mypage.json")["campaigns"].AsArray().ToList().FindIndex(_campaign => (string)_campaign["controller_name"] == controller) + 1;
			// The one-second wait lets the campaign list open before its numbered item is tapped.
			// The last command waits for the named controller.
			return game.Show(FromTitle("tap CampaignListButton.OnClickCampaignList", "wait 1",
				"tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)[" + campaign + "]/CampaignListScrollviewItem.OnClickCampaign", "wait " + controller));
		}

		static GameRun WithExecuteAnswer(Action<JsonObject> change)
		{
			// The callback edits the draw answer's JSON before the run uses it. The refusal test
			// uses it to add the app_message fields.
			return new GameRun(answer: "gachas/_/execute.json", change: change);
		}

		[Fact]
		public void ListShowsOneScoutATimeAndTheArrowsPageThroughThem()
		{
			using (var game = new GameRun())
			{
				string screen = ToScout(game, Order[0]);
				Assert.Contains(Tab(Order[0]), screen);

				// Two right taps from the first scout reach Order[2], which this test expects to
				// be Friend Scout.
				screen = game.Show("tap ArrowButton.OnClickRight", "wait 0.5", "tap ArrowButton.OnClickRight", "wait 0.5");
				Assert.Contains(Tab("Friend Scout"), screen);
				Assert.DoesNotContain(Tab(Order[0]), screen);
				// The ten-draw cost label must show the grouped price from Friend Scout's price
				// map.
				Assert.Contains("ppGachaContentViewPrefab(Clone)/gachaExecuteMax/consumeItemCount [UILabel] " + Price("Friend Scout", 10), screen);
			}
		}

		[Fact]
		public void HistoryButtonListsPastScoutsAndOpensTheCardsOfOne()
		{
			JsonNode history = GameRun.Answer("gachas/history_detail.json")["gacha_history"];
			using (var game = new GameRun())
			{
				ToScout(game, Order[0]);
				// Every past scout named in gachas.json must appear in the history list.
				string screen = game.Show("tap GachaHistoryButton.OnClick", "wait 1");
				foreach (JsonNode past in GameRun.Answer("gachas.json")["gacha_histories"].AsArray())
					Assert.Contains((string)past["gacha"]["name"], screen);

				// The unindexed tap opens a history item, and its cards must match
				// history_detail.json.
				screen = game.Show("tap GachaHistorySelectOneView/scrollView/scrollView/scrollViewItemPrefab(Clone)", "wait 1");
				Assert.Contains("GachaHistoryDetailView/title [UILabel] " + Text("GachaHistoryDetailTitleFormat", "03/31", "20:15:00", (string)history["gacha"]["name"]), screen);
				foreach (JsonNode card in history["cards"].AsArray())
					Assert.Contains("GachaHistoryDetailView/scrollView/scrollView/scrollViewItemPrefab(Clone)/cardViewModel/FullName [UILabel] " + FullName(card), screen);
			}
		}

		[Fact]
		public void DetailShowsRatesAndCardsZoomsThePickupAndBackReturnsToTheScout()
		{
			JsonNode detail = GameRun.Answer("gachas/1.json");
			using (var game = new GameRun())
			{
				ToScout(game, (string)detail["gacha"]["name"]);
				string screen = game.Show("tap GachaTabContentView.OnClickDetailButton", "wait GachaDetailController");
				// Each entry deconstructs into a rare type id and its name. The same id then looks
				// up the ratio string in the scout's own map.
				foreach (var (rareTypeId, name) in detail["gacha_rare_type_id_name_map"].AsObject())
				{
					Assert.Contains("GachaDetailTitleWithRatioScrollViewItem(Clone)/titleLabel [UILabel] " + (string)name, screen);
					Assert.Contains("GachaDetailTitleWithRatioScrollViewItem(Clone)/ratioLabel [UILabel] " + (string)detail["gacha"]["rare_type_id_ratio_str_map"][rareTypeId], screen);
				}
				foreach (JsonNode card in detail["cards"].AsArray())
					Assert.Contains("ScrollViewItem(Clone)/cardViewModel/FullName [UILabel] " + FullName(card), screen);
				Assert.Contains("GachaDetailCardBigScrollViewItem(Clone)/ratioLabel [UILabel] 1.500%", screen);

				screen = game.Show("tap GachaDetailCardBigScrollViewItem.OnClickDetail", "wait 1");
				// The first key of card_ratios names the pickup card, whose zoom answer file gives
				// the expected title. This relies on JsonObject keeping the file's key order.
				string pickup = "cards/big_image_and_sd/card_id=" + detail["card_ratios"].AsObject().First().Key + ".json";
				Assert.Contains("CardDetailZoomView/Title [UILabel] " + (string)GameRun.Answer(pickup)["card"]["title"], screen);

				// Back from the detail returns to the scout list on the same scout, not to the
				// map.
				screen = game.Show("back", "wait GachaListController");
				Assert.Contains(Tab((string)detail["gacha"]["name"]), screen);
			}
		}

		// A campaign banner of My Page opens the revival scouts of its group; a scout of the group asks with the revival text.
		[Fact]
		public void CampaignOpensTheGroupOfRevivalScoutsAndOneOfThemAsksToDraw()
		{
			JsonNode group = GameRun.Answer("gacha_groups/1.json");
			using (var game = new GameRun())
			{
				string screen = ToCampaign(game, "GachaGroupDetailController");
				Assert.Contains("GachaGroupDetailController/gachaGroupViewModel/Name [UILabel] " + (string)group["gacha_group"]["name"], screen);
				foreach (JsonNode gacha in group["gachas"].AsArray())
					Assert.Contains("listView/scrollView/itemPrefab(Clone)/viewModel/Name [UILabel] " + (string)gacha["name"], screen);

				// The assertions below expect the unindexed item tap to open the group's last
				// scout.
				string last = (string)group["gachas"].AsArray().Last()["name"];
				screen = game.Show("tap GachaListViewItem.OnClick", "wait 1", "tap GachaContentView/gachaExecuteMax/GachaExecuteButton.OnClickSubmit", "wait 1");
				Assert.Contains("GachaContentView/gachaViewModel/Name [UILabel] " + last, screen);
				// The revival message is filled with the coin word and the count 10 of the
				// ten-draw button.
				Assert.Contains("GachaConfirmView/description [UILabel] " + Text("GachaRevivalConfirmMessage", GameRun.Text("Coin"), 10), screen);
			}
		}

		// One card: the ticket dialog, then the animation waits for a touch at its start and at the card, and ends on the result.
		[Fact]
		public void SingleDrawWithTheTicketPlaysTheAnimationToTheResult()
		{
			// The first ticket usable for a single draw; its name fills the ticket dialog's
			// message.
			JsonNode ticket = Gacha("Spring Scout")["execute_count_usable_gacha_tickets_map"]["1"][0];
			// Single throws unless the one-draw answer holds exactly one card.
			JsonNode drawn = GameRun.Answer("gachas/_/execute/execute_count=1.json")["user_cards"].AsArray().Single();
			using (var game = new GameRun())
			{
				ToScout(game, "Spring Scout");
				string screen = game.Show("tap coinGachaContentViewPrefab(Clone)/gachaExecuteMin/GachaExecuteButton.OnClickSubmit", "wait 1");
				Assert.Contains("GachaTicketConfirmView/description [UILabel] " + Text("GachaTicketConfirmMessage", (string)ticket["name"]), screen);

				// Four seconds pass between the two touches, before the second one reaches the
				// card.
				screen = game.Show("tap GachaTicketConfirmView.OnClickUseTicket", "wait GachaExecuteController", "wait 1",
					"tap TouchScreenView", "wait 4", "tap TouchScreenView", "wait GachaResultController");
				Assert.Contains("GachaResultController/singleCardViewModel/FullName [UILabel] " + FullName(drawn), screen);
				// A single draw shows its card on its own, so no list item may appear.
				Assert.DoesNotContain("GachaResultController/scrollView/scrollView/scrollViewItemPrefab(Clone)", screen);
			}
		}

		[Fact]
		public void TenDrawsConfirmTheCostAndTheResultListsTheCardsAndOffersAnotherDraw()
		{
			using (var game = new GameRun())
			{
				ToScout(game, "Spring Scout");
				string screen = game.Show("tap coinGachaContentViewPrefab(Clone)/gachaExecuteMax/GachaExecuteButton.OnClickSubmit", "wait 1");
				// The confirmation names the count 10 and the ten-draw price.
				Assert.Contains("GachaConfirmView/executionInfoMessage [UILabel] " + Text("GachaExecutionInfoCoin", 10, Price("Spring Scout", 10)), screen);

				screen = game.Show("tap GachaConfirmView.OnClickSubmit", "wait GachaExecuteController", "wait 1",
					"tap GachaExecuteController.OnClickSkip", "wait GachaResultController");
				foreach (JsonNode card in Drawn)
					Assert.Contains("GachaResultController/scrollView/scrollView/scrollViewItemPrefab(Clone)/FullName [UILabel] " + FullName(card), screen);

				// a drawn card's detail, and back to the result
				game.Send("tap GachaResultController/scrollView/scrollView/scrollViewItemPrefab(Clone)[2]", "wait CardDetailController");
				// The tap index [2] is one-based and Drawn[1] is zero-based, so both name the same
				// second card.
				game.ShowUntil("cardDetailTitle/fullName [UILabel] " + FullName(Drawn[1]));
				game.Show("back", "wait GachaResultController");

				// The result offers a single draw again, so its confirmation uses count 1 and the
				// one-draw price.
				screen = game.Show("tap gachaMultiButtonMin/GachaExecuteButton.OnClickSubmit", "wait 1");
				Assert.Contains("GachaConfirmView/executionInfoMessage [UILabel] " + Text("GachaExecutionInfoCoin", 1, Price("Spring Scout", 1)), screen);

				// Back from this confirmation leaves the result and lands on the list, still on
				// Spring Scout.
				screen = game.Show("back", "wait GachaListController");
				Assert.Contains(Tab("Spring Scout"), screen);
			}
		}

		// The Choice UR Ticket asks for the card first: its list by school year, then the card's confirmation, then the draw
		// of that card.
		[Fact]
		public void ChoiceTicketListsTheCardsToChooseAndDrawsTheChosenOne()
		{
			JsonNode cards = GameRun.Answer("gachas/4/cards.json");
			using (var game = new GameRun())
			{
				ToScout(game, "Anniversary Scout");
				string screen = game.Show("tap coinGachaContentViewPrefab(Clone)/gachaExecuteMin/GachaExecuteButton.OnClickSubmit", "wait 1",
					"tap SelectableUrGachaTicketConfirmView.OnClickUseTicket", "wait 1");
				foreach (var (_, year) in cards["year_type_id_name_map"].AsObject())
					Assert.Contains("CardSelectView/listScrollView/scrollView/headerScrollViewItem(Clone)/headerLabel [UILabel] " + (string)year, screen);
				foreach (JsonNode card in cards["cards"].AsArray())
					Assert.Contains("scrollViewItem(Clone)/gridGo(Clone)/FullName [UILabel] " + FullName(card), screen);

				// the card of the next school year: the first place of the second row (a row holds six places)
				JsonNode chosen = cards["cards"][1];
				screen = game.Show("tap gridGo(Clone)[7]", "wait 1");
				Assert.Contains("CardSelectConfirmView/cardViewModel/FullName [UILabel] " + FullName(chosen), screen);

				screen = game.Show("tap CardSelectConfirmView.OnClickSubmit", "wait GachaExecuteController", "wait 1",
					"tap GachaExecuteController.OnClickSkip", "wait GachaResultController");
				// The single result must be the card chosen in the picker, not one from the draw
				// answer.
				Assert.Contains("GachaResultController/singleCardViewModel/FullName [UILabel] " + FullName(chosen), screen);
			}
		}

		// Ten draws of the pickup scout wait for an idol to be chosen.
		[Fact]
		public void PickupScoutOffersTenDrawsOnlyOnceAnIdolIsChosen()
		{
			const string tab = "gachaSelectableCharacterViewPrefab(Clone)/";
			JsonNode first = GameRun.Answer("gachas.json")["characters"][0];
			using (var game = new GameRun())
			{
				string screen = ToScout(game, "Pickup Scout");
				// Before an idol is chosen, only the disabled ten-draw button is present.
				Assert.Contains(tab + "gachaExecuteMaxDisable/executingCount", screen);
				Assert.DoesNotContain(tab + "gachaExecuteMax/", screen);

				screen = game.Show("tap GachaTabContentSelectableCharacterView.OnClickSelectCharacterButton", "wait 1");
				foreach (JsonNode character in GameRun.Answer("gachas.json")["characters"].AsArray())
					Assert.Contains("GachaSelectCharacterView/scrollView/scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)character["name"], screen);

				// The unindexed tap picks the first listed character, which matches characters[0].
				screen = game.Show("tap GachaSelectCharacterView/scrollView/scrollViewItemPrefab(Clone)", "wait 1");
				Assert.Contains(tab + "characterViewModel/Name [UILabel] " + (string)first["name"], screen);
				Assert.DoesNotContain(tab + "gachaExecuteMaxDisable/", screen);

				screen = game.Show("tap " + tab + "gachaExecuteMax/GachaExecuteButton.OnClickSubmit", "wait 1");
				// The ten-draw confirmation now carries the extra message line.
				Assert.Contains("GachaConfirmView/additionalMessage", screen);
			}
		}

		// The server refuses a draw the user cannot pay with a message and the screen that helps: the dialog goes there.
		[Fact]
		public void RefusedDrawOffersTheScreenTheServerNames()
		{
			const string message = "You do not have enough coins.";
			// The three fields give the refusal its message, its target controller and its button
			// label.
			using (var game = WithExecuteAnswer(_json =>
			{
				_json["app_message"] = message;
				_json["app_controller_name"] = "ShopSelectController";
				_json["app_controller_label"] = "To the shop";
			}))
			{
				ToScout(game, "Spring Scout");
				string screen = game.Show("tap coinGachaContentViewPrefab(Clone)/gachaExecuteMax/GachaExecuteButton.OnClickSubmit", "wait 1",
					"tap GachaConfirmView.OnClickSubmit");
				screen = game.ShowUntil("SwitchControllerConfirmDialogView/message [UILabel] " + message);
				Assert.Contains("SwitchControllerConfirmDialogView/switchButtonLabel [UILabel] To the shop", screen);
				// The refusal must use the switch dialog, not the plain message dialog.
				Assert.DoesNotContain("DialogView/Message", screen);

				screen = game.Show("tap SwitchControllerConfirmDialogView.OnClickSwitchController", "wait ShopSelectController");
				// StartsWith checks that the shop controller is now at the top of the screen tree.
				Assert.StartsWith("UI Root/ShopSelectController/", screen);
			}
		}
	}
}
