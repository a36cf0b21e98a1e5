using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The unit screens as a user goes through them from the map: the unit categories, the quest, live and Drefes unit
	/// editors with their card picker, and the official units.
	/// </summary>
	public class UnitTests
	{
		const string Panel = "panelParent/panelPrefab(Clone)/", Picker = "UnitSelectCardController/cardListView/exScrollView/scrollView/scrollViewItemPrefab(Clone)";

		static int Strength(params JsonNode[] cards)
		{
			return cards.Sum(_card => (int)_card["vocal"] + (int)_card["dance"] + (int)_card["perf"]);
		}

		// A card picked into an empty slot joins the unit and its strength; a second card of a character in the unit is
		// refused; leaving with changes asks to save and sends the unit.
		[Fact]
		public void QuestUnitTakesAPickedCardRefusesASecondOfACharacterAndSavesOnLeaving()
		{
			JsonNode unit = GameRun.Answer("quest/units.json")["units"][0];
			var members = unit["user_cards"].AsArray().ToArray();
			JsonNode added = Route.Card(601), sameCharacter = Route.Card(102);
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickUnit", "wait UnitCategoryListController",
					"tap UnitCategoryListController.OnClickQuestUnitButton", "wait QuestUnitController"));
				foreach (JsonNode card in members)
					Assert.Contains(Panel + "UnitCardListItems" + members.ToList().IndexOf(card) + "/cardViewModel/FullName [UILabel] " + Route.FullName(card), screen);
				Assert.Contains(Panel + "UnitCardListItems" + members.Length + "/blankCard [UISprite]", screen);
				Assert.Contains(Panel + "totalPoint [UILabel] " + Strength(members).ToString("#,0"), screen);
				Assert.Contains(Panel + "nameInput [UIInput] input:" + (string)unit["name"], screen);

				screen = game.Show("tap " + Panel + "UnitCardListItems" + members.Length + "/blankCard", "wait UnitSelectCardController", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, Picker, "FullName", Route.FullName(added)), "wait 1.5");
				Assert.Contains(Panel + "UnitCardListItems" + members.Length + "/cardViewModel/FullName [UILabel] " + Route.FullName(added), screen);
				Assert.Contains(Panel + "totalPoint [UILabel] " + Strength(members.Append(added).ToArray()).ToString("#,0"), screen);

				screen = game.Show("tap " + Panel + "UnitCardListItems1/cardViewModel", "wait UnitSelectCardController", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, Picker, "FullName", Route.FullName(sameCharacter)), "wait 1.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("UnitSameCharacterExistsMessage"), screen);
				Assert.Contains(Panel + "UnitCardListItems1/cardViewModel/FullName [UILabel] " + Route.FullName(members[1]), screen);

				screen = game.Show("tap DialogView/okButton", "wait 0.5", "tap QuestUnitController.OnClickBackButton", "wait 1");
				Assert.Contains("unitNotSavedDialogLayer/unitNotSavedDialog/Message [UILabel] " + GameRun.Text("UnitNotSavedMessage"), screen);

				screen = game.Show("tap unitNotSavedDialogLayer/unitNotSavedDialog/okButton", "wait UnitCategoryListController");
				Assert.StartsWith("UI Root/UnitCategoryListController/", screen);
			}
		}
	}
}
