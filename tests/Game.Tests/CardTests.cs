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

		public static string[] ToMapAnd(params string[] commands)
		{
			return ToMap.Concat(commands).ToArray();
		}

		/// <summary>The tap target ("path#n") of the list item whose label at labelPath shows the text.</summary>
		public static string Item(string screen, string itemPath, string labelPath, string text)
		{
			var labels = screen.Split('\n').Where(_line => _line.Contains(itemPath + "/" + labelPath + " [UILabel] ")).ToList();
			int index = labels.FindIndex(_line => _line.TrimEnd().EndsWith("[UILabel] " + text));
			Assert.True(index >= 0, text + " is not in the list:\n" + screen);
			return itemPath + "#" + (index + 1);
		}

		/// <summary>The card of user/cards.json with the id.</summary>
		public static JsonNode Card(int cardId)
		{
			return GameRun.Answer("user/cards.json")["user_cards"].AsArray().First(_card => (int)_card["card_id"] == cardId);
		}

		public static string FullName(JsonNode card)
		{
			return "[" + (string)card["title"] + "]" + (string)card["name"];
		}
	}

	/// <summary>
	/// The card screens as a user goes through them from the map: the card list with its sorting, exchange and archive.
	/// </summary>
	public class CardTests
	{
		const string Items = "exScrollView/scrollView/scrollViewItemPrefab(Clone)";

		[Fact]
		public void CardListShowsTheCardsAndSortsThemByTheChosenOrder()
		{
			var cards = GameRun.Answer("user/cards.json")["user_cards"].AsArray();
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickCard", "wait CardMenuController"));

				foreach (JsonNode card in cards)
					Assert.Contains(Items + "/FullName [UILabel] " + Route.FullName(card), screen);
				Assert.Contains("cardCountLabel [UILabel] " + cards.Count + "/", screen);
				Assert.Contains("orderTypeSelector/currentLabel [UILabel] " + GameRun.Text("CardSortRareOrderByDescending"), screen);

				screen = game.Show("tap PopupTextSelector.ShowSelectList", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, "scrollView/itemPrefabTextType(Clone)", "label", GameRun.Text("CardSortRareOrder")), "wait 0.5");

				Assert.Contains("orderTypeSelector/currentLabel [UILabel] " + GameRun.Text("CardSortRareOrder"), screen);
				int lowest = cards.Min(_card => (int)_card["rare_type_id"]);
				string first = screen.Split('\n').First(_line => _line.Contains(Items + "/FullName "));
				Assert.Contains(cards.Where(_card => (int)_card["rare_type_id"] == lowest).Select(Route.FullName), _name => first.EndsWith(_name));
			}
		}

		// A card of a locked unit is not taken into the selection; a rare card asks first, then the exchange is sent.
		[Fact]
		public void ExchangeRefusesACardOfALockedUnitAndWarnsOfRareCards()
		{
			JsonNode locked = Route.Card(601), common = Route.Card(102), rare = Route.Card(201);
			Assert.True((bool)locked["card_unit_info"]["in_locked_unit"]);
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickCard", "wait CardMenuController",
					"tap CardListNavigationMenu.OnClickExchange", "wait 0.5"));
				screen = game.Show("tap " + Route.Item(screen, Items, "FullName", Route.FullName(locked)), "wait 0.5");

				Assert.Contains(Items + "/inLockedUnitLabel [UISprite]", screen);
				Assert.Contains("submitButton [UIButton] button disabled", screen);

				screen = game.Show("tap " + Route.Item(screen, Items, "FullName", Route.FullName(common)),
					"tap " + Route.Item(screen, Items, "FullName", Route.FullName(rare)), "wait 0.5",
					"tap CardListNavigationMenu.OnClickSubmit", "wait 1");
				Assert.Contains("CardExchangeConfirmView/characters [UILabel] " + Route.FullName(common) + GameRun.Text("CardListArchiveCardSeparator")
					+ Route.FullName(rare), screen);
				int points = (int)common["exchange_point"] + (int)rare["exchange_point"];
				Assert.Contains("CardExchangeConfirmView/message [UILabel] " + string.Format(GameRun.Text("CardExchangeConfirmMessageFormat"), points), screen);

				screen = game.Show("tap CardExchangeConfirmView.OnClickSubmit", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("CardExchangeRareWarningMessage"), screen);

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
				Assert.Contains("CardArchiveConfirmView/message [UILabel] " + GameRun.Text("CardArchiveConfirmMessageFormat"), screen);

				screen = game.Show("tap CardArchiveConfirmView.OnClickSubmit", "wait 1.5");
				Assert.DoesNotContain("CardArchiveConfirmView", screen);
				Assert.Contains("archiveButton [UIButton] button disabled", screen);
			}
		}
	}
}
