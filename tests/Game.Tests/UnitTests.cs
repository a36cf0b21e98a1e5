/*
 * Drives the game through GameRun from the map to each unit screen and checks the text dump that
 * each game.Show call returns, whose lines read as a path, a component in brackets and its text.
 * Each test reads the server answers it needs with GameRun.Answer, computes the expected names and
 * totals from them, then taps and waits its way through the screens inside one using block. Route
 * builds the path from the title to the map, card names and the tappable path of a list item. The
 * Drefes test also hands GameRun a change hook that edits the unit answer before the screens use
 * it.
 */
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
		/// <summary>
		/// Panel prefixes every path on the quest unit panel, and Picker is the path of one item in
		/// the card picker list, which Route.Item searches to find the item whose FullName matches.
		/// </summary>
		const string Panel = "panelParent/panelPrefab(Clone)/", Picker = "UnitSelectCardController/cardListView/exScrollView/scrollView/scrollViewItemPrefab(Clone)";

		/// <summary>
		/// Sums vocal, dance and perf over all the given cards, so one card of 100, 200 and 300
		/// gives 600 and no cards give 0; the quest screen's total is compared with it formatted as
		/// "#,0", which groups digits as in 12,345.
		/// </summary>
		static int Strength(params JsonNode[] cards)
		{
			return cards.Sum(_card => (int)_card["vocal"] + (int)_card["dance"] + (int)_card["perf"]);
		}

		// A card picked into an empty slot joins the unit and its strength; a second card of a character in the unit is
		// refused; leaving with changes asks to save and sends the unit.
		[Fact]
		public void QuestUnitTakesAPickedCardRefusesASecondOfACharacterAndSavesOnLeaving()
		{
			// The first unit of the quest answer is the one the quest unit screen is expected to
			// show.
			JsonNode unit = GameRun.Answer("quest/units.json")["units"][0];
			// Copied into an array so IndexOf and Append work on plain nodes; a member's slot
			// number is its position, and the first free slot is members.Length.
			var members = unit["user_cards"].AsArray().ToArray();
			// sameCharacter is later tapped in place of slot 1 and must be refused, so it has to
			// share a character with a card in the unit.
			JsonNode added = Route.Card(601), sameCharacter = Route.Card(102);
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickUnit", "wait UnitCategoryListController",
					"tap UnitCategoryListController.OnClickQuestUnitButton", "wait QuestUnitController"));
				foreach (JsonNode card in members)
					Assert.Contains(Panel + "UnitCardListItems" + members.ToList().IndexOf(card) + "/cardViewModel/FullName [UILabel] " + Route.FullName(card), screen);
				// With four members, slots 0 to 3 hold cards and UnitCardListItems4 shows the
				// blank card that the next step taps.
				Assert.Contains(Panel + "UnitCardListItems" + members.Length + "/blankCard [UISprite]", screen);
				Assert.Contains(Panel + "totalPoint [UILabel] " + Strength(members).ToString("#,0"), screen);
				Assert.Contains(Panel + "nameInput [UIInput] input:" + (string)unit["name"], screen);

				// The half-second wait lets the picker list fill before its dump is searched for
				// the card.
				screen = game.Show("tap " + Panel + "UnitCardListItems" + members.Length + "/blankCard", "wait UnitSelectCardController", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, Picker, "FullName", Route.FullName(added)), "wait 1.5");
				Assert.Contains(Panel + "UnitCardListItems" + members.Length + "/cardViewModel/FullName [UILabel] " + Route.FullName(added), screen);
				// The total now counts the added card as well, so the screen must have recomputed
				// it after the pick.
				Assert.Contains(Panel + "totalPoint [UILabel] " + Strength(members.Append(added).ToArray()).ToString("#,0"), screen);

				// Taps a filled slot, which replaces its card rather than adding one.
				screen = game.Show("tap " + Panel + "UnitCardListItems1/cardViewModel", "wait UnitSelectCardController", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, Picker, "FullName", Route.FullName(sameCharacter)), "wait 1.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("UnitSameCharacterExistsMessage"), screen);
				// After the refusal slot 1 still shows its original card.
				Assert.Contains(Panel + "UnitCardListItems1/cardViewModel/FullName [UILabel] " + Route.FullName(members[1]), screen);

				// The card added earlier leaves unsaved changes, so leaving the screen brings up
				// the not-saved dialog.
				screen = game.Show("tap DialogView/okButton", "wait 0.5", "tap QuestUnitController.OnClickBackButton", "wait 1");
				Assert.Contains("unitNotSavedDialogLayer/unitNotSavedDialog/Message [UILabel] " + GameRun.Text("UnitNotSavedMessage"), screen);

				screen = game.Show("tap unitNotSavedDialogLayer/unitNotSavedDialog/okButton", "wait UnitCategoryListController");
				// StartsWith holds only when the category list is at the top of the dump, that is,
				// the screen actually returned there.
				Assert.StartsWith("UI Root/UnitCategoryListController/", screen);
			}
		}
			// A live unit is edited on its own screen; the live units show its new strength and leaving asks to save them all.
		[Fact]
		public void LiveUnitEditTakesAPickedCardAndTheLiveUnitsSaveIt()
		{
			var units = GameRun.Answer("raid_live/units.json")["units"].AsArray();
			// The unit with idol type 1 and type 1 is the one expected in unitViews0 of the dance
			// panel and behind edit button 1.
			JsonNode unit = units.First(_unit => (int)_unit["idol_type_id"] == 1 && (int)_unit["type_id"] == 1);
			var members = unit["user_cards"].AsArray().ToArray();
			JsonNode added = Route.Card(201);
			const string Views = "unitPanelParent/danceUnitPanelPrefab(Clone)/unitViews0/";
			// The dance panel totals only the dance stat, unlike Strength, which adds all three.
			int dance = members.Sum(_card => (int)_card["dance"]);
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickUnit", "wait UnitCategoryListController",
					"tap UnitCategoryListController.OnClickLiveUnitButton", "wait LiveUnitController"));
				Assert.Contains(Views + "totalValue [UILabel] " + dance.ToString("#,0"), screen);
				Assert.Contains("LiveUnitController/danceButton [UIButton] button disabled", screen);

				screen = game.Show("tap LiveUnitPanel.OnClickEditButton1", "wait LiveUnitEditController");
				Assert.Contains("unitEditPanel/UnitCardListItems0/cardViewModel/FullName [UILabel] " + Route.FullName(members[0]), screen);

				// As on the quest screen, the blank slot follows the last member.
				screen = game.Show("tap unitEditPanel/UnitCardListItems" + members.Length + "/blankCard", "wait UnitSelectCardController", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, Picker, "FullName", Route.FullName(added)), "wait 1.5");
				Assert.Contains("unitEditPanel/UnitCardListItems" + members.Length + "/cardViewModel/FullName [UILabel] " + Route.FullName(added), screen);

				screen = game.Show("tap LiveUnitEditController.OnClickOkayButton", "wait LiveUnitController");
				// Confirming the edit raises the total by the added card's dance alone, so 3,000
				// plus 450 shows 3,450.
				Assert.Contains(Views + "totalValue [UILabel] " + (dance + (int)added["dance"]).ToString("#,0"), screen);

				screen = game.Show("tap LiveUnitController.OnClickBackButton", "wait 1");
				// The live units hold the edited unit unsaved, so back asks before leaving.
				Assert.Contains("unitNotSavedDialog/Message [UILabel] " + GameRun.Text("UnitNotSavedMessage"), screen);
				screen = game.Show("tap unitNotSavedDialogLayer/unitNotSavedDialog/okButton", "wait UnitCategoryListController");
				Assert.StartsWith("UI Root/UnitCategoryListController/", screen);
			}
		}

		// The leader unit is refused while a slot is empty; filled, it is saved; another unit is chosen for the Drefes.
		[Fact]
		public void DrefesLeaderUnitIsRefusedWithAnEmptySlotAndAnotherUnitCanBeChosen()
		{
			// The same file is read here for expected values and passed to GameRun below, where
			// the change hook edits it.
			JsonNode answer = GameRun.Answer("drefes/units.json");
			var units = answer["units"].AsArray();
			JsonNode leader = units.First(_unit => (int)_unit["type_id"] == 1), second = units.First(_unit => (int)_unit["type_id"] == 2);
			// Index of the last card; with five cards it is 4, the fifth slot, matching card5_id
			// being cleared.
			int empty = leader["user_cards"].AsArray().Count - 1;
			const string Edit = "unitPanelParent/unitEditPanelPrefab(Clone)/";
			// the leader unit without its fifth card
			using (var game = new GameRun(answer: "drefes/units.json", change: _json =>
			{
				// Both the first list entry and the single unit object lose the card, so every
				// view of the leader unit shows the slot empty.
				foreach (JsonNode unit in new[] { _json["units"][0], _json["unit"] })
				{
					unit["user_cards"].AsArray().RemoveAt(empty);
					unit["card5_id"] = 0;
				}
			}))
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickUnit", "wait UnitCategoryListController",
					"tap UnitCategoryListController.OnClickBattleUnitButton", "wait DrefesUnitController"));
				// The answer's type_id of 1 is the leader unit, so the screen opens on it and its
				// select button shows the selecting label.
				Assert.Equal(1, (int)answer["type_id"]);
				Assert.Contains(Edit + "nameInput [UIInput] input:" + (string)leader["name"], screen);
				Assert.Contains(Edit + "UnitCardListItems" + empty + "/blankCard [UISprite]", screen);
				Assert.Contains("unitSelectButton/label [UILabel] " + GameRun.Text("DrefesUnitSelectingButtonLabel"), screen);

				// Saving with an empty slot is refused with the lack-of-cards message.
				screen = game.Show("tap UnitEditPanel.OnClickSaveButton", "wait 1");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("UnitLackOfCardsErrorMessage"), screen);

				// The dialog is dismissed before the empty slot is tapped and filled from the
				// picker.
				screen = game.Show("tap DialogView/okButton", "wait 0.5", "tap " + Edit + "UnitCardListItems" + empty + "/blankCard", "wait UnitSelectCardController", "wait 0.5");
				screen = game.Show("tap " + Route.Item(screen, Picker, "FullName", Route.FullName(Route.Card(501))), "wait 1.5",
					"tap UnitEditPanel.OnClickSaveButton", "wait 1");
				// No dialog after the second save means the full unit was accepted.
				Assert.DoesNotContain("DialogView", screen);
				Assert.Contains(Edit + "UnitCardListItems" + empty + "/cardViewModel/FullName [UILabel] " + Route.FullName(Route.Card(501)), screen);

				// Unit button 2 opens the second unit, whose button offers selecting it instead of
				// showing it as chosen.
				screen = game.Show("tap DrefesUnitController.OnClickUnitButton2", "wait 1.5");
				Assert.Contains(Edit + "nameInput [UIInput] input:" + (string)second["name"], screen);
				Assert.Contains("unitSelectButton/label [UILabel] " + GameRun.Text("DrefesUnitSelectButtonLabel"), screen);

				screen = game.Show("tap DrefesUnitController.OnSelectUnit", "wait 1");
				// Choosing it names the unit in the message, and its button switches to the
				// selecting label.
				Assert.Contains("DialogView/Message [UILabel] " + string.Format(GameRun.Text("DrefesUnitSelectedMessageFormat"), (string)second["name"]), screen);
				Assert.Contains("unitSelectButton/label [UILabel] " + GameRun.Text("DrefesUnitSelectingButtonLabel"), screen);
			}
		}
			// Settings open the official units: the unit with its leader first among its members; the arrow goes to the next.
		[Fact]
		public void OfficialUnitDetailShowsTheMembersLeaderFirstAndGoesToTheNextUnit()
		{
			JsonNode first = GameRun.Answer("units/1.json"), second = GameRun.Answer("units/2.json");
			const string Members = "characterScrollView/characterScrollViewItemPrefab(Clone)/viewModel/Name [UILabel] ";
			using (var game = new GameRun())
			{
				string screen = game.Show(Route.ToMapAnd("tap MapController.OnClickSettings", "wait SettingsController",
					"tap SettingsController.OnClickOfficialUnits", "wait UnitOfficialDetailController"));
				Assert.Contains("unitViewModel/Name [UILabel] " + (string)first["unit"]["name"], screen);
				Assert.Contains("unitViewModel/CatchPhrase [UILabel] " + (string)first["unit"]["catch_phrase"], screen);
				// Keeps the text after "] " on each member line, with Trim dropping trailing
				// spaces or carriage returns, so names keep their screen order.
				var names = screen.Split('\n').Where(_line => _line.Contains(Members)).Select(_line => _line.Split("] ")[1].Trim()).ToList();
				var characters = first["characters"].AsArray();
				Assert.Equal(characters.Count, names.Count);
				// The character whose id is the unit's leader_character_id must head the list.
				Assert.Equal((string)characters.First(_character => (int)_character["id"] == (int)first["unit"]["leader_character_id"])["name"], names[0]);
				// The next unit is already listed in the unit scroll view, which the right arrow
				// moves to.
				Assert.Contains("unitScrollViewItemPrefab(Clone)/viewModel/Name [UILabel] " + (string)second["unit"]["name"], screen);

				screen = game.Show("tap ArrowButton.OnClickRight", "wait UnitOfficialDetailController");
				Assert.Contains("unitViewModel/Name [UILabel] " + (string)second["unit"]["name"], screen);
				foreach (JsonNode character in second["characters"].AsArray())
					Assert.Contains(Members + (string)character["name"], screen);

				// The detail was opened from settings, so back returns there.
				screen = game.Show("back", "wait SettingsController");
				Assert.StartsWith("UI Root/SettingsController/", screen);
			}
		}

		// A character's detail and its profile's relationships open the official unit of the character; back returns to each.
		[Fact]
		public void CharacterDetailAndProfileOpenTheCharactersOfficialUnit()
		{
			// Unit 3 is the official unit the character's detail and profile are expected to open.
			JsonNode unit = GameRun.Answer("units/3.json")["unit"];
			using (var game = new GameRun())
			{
				game.Show(Route.ToMapAnd("tap MapController.OnClickCharacter", "wait CharacterListController", "tap CharacterButton.OnClickCharacter",
					"wait CharacterDetailController", "tap CharacterDetailController.OnClickUnit", "wait UnitOfficialDetailController"));
				game.ShowUntil("unitViewModel/Name [UILabel] " + (string)unit["name"]);
				// Back returns to the character's detail, and the profile's relationship view
				// opens the same unit a second time.
				game.Show("back", "wait CharacterDetailController", "tap CharacterDetailController.OnClickProfile", "wait CharacterProfileController",
					"tap CharacterProfileRelationshipView.OnClickUnitDetail", "wait UnitOfficialDetailController");
				game.ShowUntil("unitViewModel/Name [UILabel] " + (string)unit["name"]);
				// This time back must return to the profile, the screen that opened the unit.
				Assert.StartsWith("UI Root/CharacterProfileController/", game.Show("back", "wait CharacterProfileController"));
			}
		}

		// The official unit list, named by a campaign banner of My Page, opens the tapped unit; back returns to the list.
		[Fact]
		public void OfficialUnitListOpensTheTappedUnit()
		{
			var campaigns = GameRun.Answer("mypage.json")["campaigns"].AsArray();
			// My Page's campaign banner for the official unit list is found by its
			// controller_name.
			JsonNode campaign = campaigns.First(_campaign => (string)_campaign["controller_name"] == "UnitOfficialListController");
			var units = GameRun.Answer("units.json")["units"].AsArray();
			using (var game = new GameRun())
			{
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
					"tap CampaignListButton.OnClickCampaignList", "wait 1",
					"tap CampaignListView/scrollView/scrollViewItemPrefab(Clone)[" + (campaigns.IndexOf(campaign) + 1) + "]/CampaignListScrollviewItem.OnClickCampaign", "wait UnitOfficialListController");
				foreach (JsonNode unit in units)
					Assert.Contains("scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)unit["name"], screen);

				// Tapping the second unit rather than the first shows that the detail follows the
				// tap and not a default.
				screen = game.Show("tap " + Route.Item(screen, "scrollView/scrollViewItemPrefab(Clone)", "Name", (string)units[1]["name"]), "wait UnitOfficialDetailController");
				Assert.Contains("unitViewModel/Name [UILabel] " + (string)units[1]["name"], screen);

				screen = game.Show("back", "wait UnitOfficialListController");
				Assert.StartsWith("UI Root/UnitOfficialListController/", screen);
			}
		}
	}
}
