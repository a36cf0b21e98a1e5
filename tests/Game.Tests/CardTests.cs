/*
 * These tests drive the running game through GameRun and check the text it shows. Show sends
 * commands such as "tap", "wait" or "back" and returns the screen as lines of the form "path
 * [Widget] text". Each test reads the expected cards, points and nodes from the JSON that
 * GameRun.Answer gives for a request path, and the expected wording from GameRun.Text. Route walks
 * from the title to the map and turns a label's text into the indexed tap target of its list item,
 * so the tests find items by what they show and not by a fixed position.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>The ways into the card and unit screens, and the list items of a screen, for the card and unit tests.</summary>
	static class Route
	{
		/// <summary>From the title over My Page to the map.</summary>
		public static readonly string[] ToMap =
		{
			"wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
			"tap MyPageController.OnClickGround", "wait MapController",
		};

		/// <summary>
		/// Puts the given commands after the walk to the map, so a single Show call covers the
		/// whole path.
		/// </summary>
		public static string[] ToMapAnd(params string[] commands)
		{
			return ToMap.Concat(commands).ToArray();
		}

		/// <summary>The tap target ("path[n]") of the list item whose label at labelPath shows the text.</summary>
		public static string Item(string screen, string itemPath, string labelPath, string text)
		{
			// Keeps only the label lines of the list's items, in screen order. The position among
			// them counts as the item's position only while each item shows exactly one such
			// label.
			var labels = screen.Split('\n').Where(_line => _line.Contains(itemPath + "/" + labelPath + " [UILabel] ")).ToList();
			// TrimEnd lets trailing spaces on a dump line still match, and the "[UILabel] " prefix
			// keeps the match on the whole label text.
			int index = labels.FindIndex(_line => _line.TrimEnd().EndsWith("[UILabel] " + text));
			Assert.True(index >= 0, text + " is not in the list:\n" + screen);
			// Tap targets are 1-based: a text found on the third matching label line gives
			// itemPath + "[3]".
			return itemPath + "[" + (index + 1) + "]";
		}

		/// <summary>The card of user/cards.json with the id.</summary>
		public static JsonNode Card(int cardId)
		{
			// First throws when no card has the id, so a missing fixture card fails the test here
			// rather than at a later tap.
			return GameRun.Answer("user/cards.json")["user_cards"].AsArray().First(_card => (int)_card["card_id"] == cardId);
		}

		public static string FullName(JsonNode card)
		{
			// A card titled "A" and named "B" gives "[A]B", the same form the list and the detail
			// show.
			return "[" + (string)card["title"] + "]" + (string)card["name"];
		}
	}

	/// <summary>
	/// The card screens as a user goes through them from the map: the card list with its sorting, exchange and archive.
	/// </summary>
	public class CardTests
	{
		/// <summary>
		/// The path of each card row in the card list's scroll view, used both for asserting labels
		/// and for building tap targets.
		/// </summary>
		const string Items = "exScrollView/scrollView/scrollViewItemPrefab(Clone)";

		[Fact]
		public void CardListShowsTheCardsAndSortsThemByTheChosenOrder()
		{
			// Every card of the answer must be listed, not just the ones visible on the first
			// screen.
			var cards = GameRun.Answer("user/cards.json")["user_cards"].AsArray();
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickCard", "wait CardMenuController"));

				foreach (JsonNode card in cards)
					Assert.Contains(Items + "/FullName [UILabel] " + Route.FullName(card), screen);
				// Only the owned count before the "/" is checked; the limit after it is left open.
				Assert.Contains("cardCountLabel [UILabel] " + cards.Count + "/", screen);
				// The list opens in the descending rarity order.
				Assert.Contains("orderTypeSelector/currentLabel [UILabel] " + GameRun.Text("CardSortRareOrderByDescending"), screen);

				screen = game.Show("tap PopupTextSelector.ShowSelectList", "wait 0.5");
				// Reads the selector's items from the screen that the open popup left behind, then
				// taps the one that shows the ascending rarity text.
				screen = game.Show("tap " + Route.Item(screen, "scrollView/itemPrefabTextType(Clone)", "label", GameRun.Text("CardSortRareOrder")), "wait 0.5");

				Assert.Contains("orderTypeSelector/currentLabel [UILabel] " + GameRun.Text("CardSortRareOrder"), screen);
				// When several cards share the lowest rarity, any of them may come first, so the
				// first row is matched against all of their names.
				int lowest = cards.Min(_card => (int)_card["rare_type_id"]);
				string first = screen.Split('\n').First(_line => _line.Contains(Items + "/FullName "));
				Assert.Contains(cards.Where(_card => (int)_card["rare_type_id"] == lowest).Select(Route.FullName), _name => first.EndsWith(_name));
			}
		}

		// A card of a locked unit is not taken into the selection; a rare card asks first, then the exchange is sent.
		[Fact]
		public void ExchangeRefusesACardOfALockedUnitAndWarnsOfRareCards()
		{
			// Card 601 must belong to a locked unit, or the first part of the test would not test
			// the refusal.
			JsonNode locked = Route.Card(601), common = Route.Card(102), rare = Route.Card(201);
			Assert.True((bool)locked["card_unit_info"]["in_locked_unit"]);
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickCard", "wait CardMenuController",
					"tap CardListNavigationMenu.OnClickExchange", "wait 0.5"));
				screen = game.Show("tap " + Route.Item(screen, Items, "FullName", Route.FullName(locked)), "wait 0.5");

				Assert.Contains(Items + "/inLockedUnitLabel [UISprite]", screen);
				// Submit stays disabled because the locked card was not taken in and nothing else
				// is selected.
				Assert.Contains("submitButton [UIButton] button disabled", screen);

				// Both tap targets are worked out from the same screen, taken before either card
				// is selected.
				screen = game.Show("tap " + Route.Item(screen, Items, "FullName", Route.FullName(common)),
					"tap " + Route.Item(screen, Items, "FullName", Route.FullName(rare)), "wait 0.5",
					"tap CardListNavigationMenu.OnClickSubmit", "wait 1");
				// The confirm view joins the chosen names with the separator text, in the order
				// they were tapped.
				Assert.Contains("CardExchangeConfirmView/characters [UILabel] " + Route.FullName(common) + GameRun.Text("CardListArchiveCardSeparator")
					+ Route.FullName(rare), screen);
				// The confirm message shows the sum of the two cards' exchange points, filled into
				// the format text.
				int points = (int)common["exchange_point"] + (int)rare["exchange_point"];
				Assert.Contains("CardExchangeConfirmView/message [UILabel] " + string.Format(GameRun.Text("CardExchangeConfirmMessageFormat"), points), screen);

				screen = game.Show("tap CardExchangeConfirmView.OnClickSubmit", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("CardExchangeRareWarningMessage"), screen);

				// Accepting the warning sends the exchange; both views then close and submit is
				// disabled again.
				screen = game.Show("tap DialogView/okButton", "wait 1.5");
				Assert.DoesNotContain("CardExchangeConfirmView", screen);
				Assert.DoesNotContain("DialogView", screen);
				Assert.Contains("submitButton [UIButton] button disabled", screen);
			}
		}

		[Fact]
		public void ArchiveConfirmsTheChosenCardsAndSendsThem()
		{
			JsonNode first = Route.Card(101), second = Route.Card(301);
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickCard", "wait CardMenuController",
					"tap CardListNavigationMenu.OnClickArchive", "wait 0.5"));
				screen = game.Show("tap " + Route.Item(screen, Items, "FullName", Route.FullName(first)),
					"tap " + Route.Item(screen, Items, "FullName", Route.FullName(second)), "wait 0.5",
					"tap CardListNavigationMenu.OnClickSubmit", "wait 1");

				Assert.Contains("CardArchiveConfirmView/characters [UILabel] " + Route.FullName(first) + GameRun.Text("CardListArchiveCardSeparator")
					+ Route.FullName(second), screen);
				// The archive message is compared with the raw format text, with no values filled
				// in.
				Assert.Contains("CardArchiveConfirmView/message [UILabel] " + GameRun.Text("CardArchiveConfirmMessageFormat"), screen);

				screen = game.Show("tap CardArchiveConfirmView.OnClickSubmit", "wait 1.5");
				Assert.DoesNotContain("CardArchiveConfirmView", screen);
				Assert.Contains("archiveButton [UIButton] button disabled", screen);
			}
		}

		// Opens the card list, then the detail of the card.
		static string OpenDetail(GameRun game, JsonNode card)
		{
			string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickCard", "wait CardMenuController"));
			// Returns the detail screen so that callers can assert on it straight away.
			return game.Show("tap " + Route.Item(screen, Items, "FullName", Route.FullName(card)), "wait CardDetailController");
		}

		// The detail shows the card of the list; the arrows go through the list's cards, the image switch asks the server.
		[Fact]
		public void CardDetailShowsTheCardSwitchesItsImageAndGoesToTheNextCard()
		{
			var cards = GameRun.Answer("user/cards.json")["user_cards"].AsArray();
			// The first two cards of the answer, in its order; the next arrow must lead from the
			// first to the second.
			JsonNode card = cards[0], next = cards[1];
			// Only a card that can evolve offers the image switch this test taps.
			Assert.True((bool)card["evolution"]);
			using (var game = new GameRun())
			{
				string screen = OpenDetail(game, card);

				Assert.Contains("cardDetailTitle/fullName [UILabel] " + Route.FullName(card), screen);
				Assert.Contains("userCardViewModel/Level [UILabel] " + (int)card["level"], screen);
				Assert.Contains("retrieveButtonGray [UIButton]", screen);
				Assert.Contains("setEvolvedImageButtonLabel [UILabel] " + GameRun.Text("CardDetailSetUnEvolvedImageButtonLabel"), screen);

				screen = game.Show("tap CardDetailController.OnSwitchEvolutionImage", "wait 1");
				// Each switch flips the button to offer the other image, and a second switch
				// further down turns it back.
				Assert.Contains("setEvolvedImageButtonLabel [UILabel] " + GameRun.Text("CardDetailSetEvolvedImageButtonLabel"), screen);

				// the zoom with its mini character, both images; the card's character and back
				game.Send("tap CardDetailController.OnClickZoomButton");
				// Waits until the zoom shows the card's title before going on.
				game.ShowUntil("CardDetailZoomView/Title [UILabel] " + (string)card["title"]);
				game.Send("tap CardDetailZoomView.OnSwitchEvolution", "wait 1", "tap CardDetailZoomView.OnClickCloseButton", "wait 1");

				// the switch goes back, and the zoom opens again
				screen = game.Show("tap CardDetailController.OnSwitchEvolutionImage", "wait 1");
				Assert.Contains("setEvolvedImageButtonLabel [UILabel] " + GameRun.Text("CardDetailSetUnEvolvedImageButtonLabel"), screen);
				game.Send("tap CardDetailController.OnClickZoomButton");
				game.ShowUntil("CardDetailZoomView/Title [UILabel] " + (string)card["title"]);
				game.Send("tap CardDetailZoomView.OnClickCloseButton", "wait 1", "tap CardDetailController.OnClickCharacterDetail");
				// The character detail must show the card's name; back then returns to the card
				// detail.
				game.ShowUntil("CharacterDetailController/characterViewModel/Name [UILabel] " + (string)card["name"]);
				game.Show("back", "wait CardDetailController");

				screen = game.Show("tap CardDetailController.OnClickNextCard", "wait 1");
				Assert.Contains("cardDetailTitle/fullName [UILabel] " + Route.FullName(next), screen);
				// After moving on from the first card, the left arrow is offered to go back.
				Assert.Contains("arrowButton/leftButton [UIButton]", screen);

				screen = game.Show("back", "wait CardMenuController");
				// Back from the detail lands on the card menu, whose path starts the screen dump.
				Assert.StartsWith("UI Root/CardMenuController/", screen);
			}
		}

		// The level is raised as far as the produce points reach, and the card shows the level the server answers.
		[Fact]
		public void LevelUpRaisesTheCardAsFarAsTheProducePointsReach()
		{
			// The level the card should show afterwards comes from the level-up answer, not from
			// the level picked on screen.
			JsonNode card = Route.Card(101), raised = GameRun.Answer("user/cards/level_up.json")["user_card"];
			int points = (int)GameRun.Answer("mypage.json")["user"]["produce_point"];
			using (var game = new GameRun())
			{
				OpenDetail(game, card);
				string screen = game.Show("tap CardDetailController.OnClickLevelUp", "wait 1");

				Assert.Contains("CardLevelUpView/currentLevelLabel [UILabel] " + (int)card["level"], screen);
				Assert.Contains("CardLevelUpView/targetLevelLabel [UILabel] " + ((int)card["level"] + 1), screen);
				// "#,0" adds group separators: 12345 gives "12,345" in an English or invariant
				// culture.
				Assert.Contains("CardLevelUpView/currentPointLabel [UILabel] " + points.ToString("#,0"), screen);
				// Decrease is disabled at first because the target starts one level above the
				// current level.
				Assert.Contains("CardLevelUpView/decreaseButton [UIButton] button disabled", screen);

				// Raises the target until increase is disabled, when no more points are left; the
				// cap of ten taps keeps the loop finite if it never disables.
				for (int i = 0; i < 10 && !screen.Contains("increaseButton [UIButton] button disabled"); i++)
					screen = game.Show("tap CardLevelUpView.OnClickIncrease");
				// Takes the text after the first "] " on the use-point line; AllowThousands lets
				// "1,200" parse as 1200.
				int used = int.Parse(screen.Split('\n').First(_line => _line.Contains("CardLevelUpView/usePointLabel ")).Split("] ")[1].Trim(), System.Globalization.NumberStyles.AllowThousands);
				// The points used must be at least one and no more than the user has.
				Assert.InRange(used, 1, points);

				screen = game.Show("tap CardLevelUpView.OnClickLevelUp", "wait 1.5");
				Assert.DoesNotContain("CardLevelUpView", screen);
				// The card shows the level from the server answer once the view closes.
				Assert.Contains("userCardViewModel/Level [UILabel] " + (int)raised["level"], screen);
			}
		}

		// Only a card the server marks retrievable offers the retrieval, which asks first.
		[Fact]
		public void RetrievableCardAsksBeforeItIsRetrieved()
		{
			JsonNode card = Route.Card(102);
			// The fixture must mark card 102 as retrievable, or no retrieve button would be
			// offered.
			Assert.True((bool)card["retrievable?"]);
			using (var game = new GameRun())
			{
				string screen = OpenDetail(game, card);
				Assert.Contains("CardDetailController/retrieveButton [UIButton]", screen);
				Assert.DoesNotContain("retrieveButtonGray", screen);

				screen = game.Show("tap CardDetailController.OnClickRetrieve", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("CardRetrieveConfirmMessage"), screen);

				screen = game.Show("tap DialogView/okButton", "wait 1.5");
				Assert.DoesNotContain("DialogView", screen);
				// After accepting, the detail still shows the same card.
				Assert.Contains("cardDetailTitle/fullName [UILabel] " + Route.FullName(card), screen);
			}
		}

		// The road shows the card's nodes; a locked node is refused with its reason, a candidate node is released.
		[Fact]
		public void RoadRefusesALockedNodeAndReleasesTheNextOne()
		{
			JsonNode card = Route.Card(101), road = GameRun.Answer("user/roads/101.json");
			var nodes = road["road"]["node_list"].AsArray();
			// The locked node is the first one whose entry in node_state_map is 1 and that names a
			// required level, so its reason can be checked.
			JsonNode locked = nodes.First(_node => (int)road["user_road"]["node_state_map"][((int)_node["id"]).ToString()] == 1 && _node["req_lvl"] != null);
			// The node to release is the one that the release answer names.
			JsonNode released = nodes.First(_node => (int)_node["id"] == (int)GameRun.Answer("user/roads/101/release.json")["released_node_id"]);
			const string Nodes = "scrollView/nodePrefab(Clone)", Dialog = "nodeDialogPrefabLayer/nodeDialogPrefab/";
			using (var game = new GameRun())
			{
				OpenDetail(game, card);
				string screen = game.Show("tap CardDetailController.OnClickRoad", "wait RoadController");

				Assert.Contains(Nodes + "/requiredLevelLabel [UILabel] " + string.Format(GameRun.Text("RoadRequiredLevel"), (int)locked["req_lvl"]), screen);
				Assert.Contains(Nodes + "/lockedSprite [UISprite]", screen);

				// the start node comes first, then the nodes in the board's order
				screen = game.Show("tap " + Nodes + "[" + (nodes.IndexOf(locked) + 2) + "]", "wait 1");
				Assert.Contains(Dialog + "ErrorMessage [UILabel] " + GameRun.Text("RoadDialogCannotRelease"), screen);
				Assert.Contains(Dialog + "ErrorDescription [UILabel] " + string.Format(GameRun.Text("RoadDialogErrorLevelLimit"), (int)locked["req_lvl"]), screen);
				// The release button is gray for a node that cannot be released.
				Assert.Contains(Dialog + "ButtonRelease [UISprite] sprite:btn_basicgray", screen);

				screen = game.Show("tap RoadNodeDialogView.Close", "wait 1", "tap " + Nodes + "[" + (nodes.IndexOf(released) + 2) + "]", "wait 1");
				Assert.Contains(Dialog + "Notification [UILabel] " + GameRun.Text("RoadDialogCanRelease"), screen);
				// Counts the released markers before the release, so that exactly one more must
				// appear afterwards.
				int releasedCount = screen.Split('\n').Count(_line => _line.Contains(Nodes + "/releasedSprite"));

				screen = game.Show("tap RoadNodeDialogView.onTapRelease", "wait 2");
				Assert.DoesNotContain("nodeDialogPrefabLayer", screen);
				Assert.Equal(releasedCount + 1, screen.Split('\n').Count(_line => _line.Contains(Nodes + "/releasedSprite")));
			}
		}
			// The album shows a card the user need not own; a campaign banner of My Page names the screen and the card.
		[Fact]
		public void AlbumCardDetailOpensFromItsCampaignBannerAndBackReturnsToMyPage()
		{
			var campaigns = GameRun.Answer("mypage.json")["campaigns"].AsArray();
			// The campaign whose banner opens the album detail; the card it names is read from the
			// card answer for that id.
			JsonNode campaign = campaigns.First(_campaign => (string)_campaign["controller_name"] == "AlbumCardDetailController");
			JsonNode card = GameRun.Answer("cards/show/card_id=" + (int)campaign["controller_params"]["UserCard"] + ".json")["user_card"];
			using (var game = new GameRun())
			{
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
					"tap CampaignListButton.OnClickCampaignList", "wait 1");
				Assert.Contains("campaignViewModel/Name [UILabel] " + (string)campaign["name"], screen);
				// Campaign rows are 1-based and follow the order of the campaigns in the My Page
				// answer.
				screen = game.Show("tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)[" + (campaigns.IndexOf(campaign) + 1) + "]/CampaignListScrollviewItem.OnClickCampaign", "wait AlbumCardDetailController");

				Assert.Contains("AlbumCardDetailController/cardDetailTitle/fullName [UILabel] " + Route.FullName(card), screen);
				Assert.Contains("AlbumCardDetailController/cardViewModel/Level [UILabel] " + (int)card["level"], screen);
				Assert.Contains("AlbumCardDetailController/characterRoomButton [UIButton]", screen);

				// Back from the album detail goes to My Page, where the banner was tapped, and not
				// to the card menu.
				screen = game.Show("back", "wait MyPageController");
				Assert.StartsWith("UI Root/MyPageController/", screen);
			}
		}
	}
}
