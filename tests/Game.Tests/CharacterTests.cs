/*
 * Drives the game program through scripted taps and waits, and checks the text dump of each screen
 * it reaches for the character list, detail, profile, bond, cards, room, mini costumes, stories,
 * stills, voices, birthdays and photo studio. Each test opens a GameRun in a using block and walks
 * from the title through My Page with the helpers FromMap, FromDetail and OnAnotherCharacter.
 * Expected strings come from GameRun.Answer and GameRun.Text, so the asserts follow the answer
 * files and localized texts rather than fixed copies. Some tests rewrite My Page's answer through
 * a change callback, either to name a screen to open or to add a birthday. PhotoCaptureTests sets
 * the static NativeGallery.UserAnswer and resets it in a finally block.
 */
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The character screens as a user reaches them from My Page and the Map: the screen after the taps shows what the
	/// server stand-in's data says.
	/// </summary>
	public class CharacterTests
	{
		// the last character button shown on the list's first page (year 1): Hinata, of 1-B
		const string TapCharacter = "tap CharacterButton.OnClickCharacter";

		/// <summary>The program with My Page's answer sending the user on to the named screen with the parameters.</summary>
		static GameRun RedirectedFromMyPage(string controller, JsonObject parameters)
		{
			// The change callback edits the parsed My Page answer before the program receives it.
			// Tests built on this helper expect the named controller, not My Page, after the
			// title's start tap.
			return new GameRun(answer: "mypage.json", change: _json =>
			{
				// The status code, controller name and parameters are set together; each caller
				// passes the parameter its controller reads, such as CharacterId or
				// CharacterBirthdayId.
				_json["app_status_code"] = 2000;
				_json["app_controller_name"] = controller;
				_json["app_controller_params"] = parameters;
			});
		}

		/// <summary>
		/// Reads the "character" node of characters/{id}.json; for example, Character(7) reads
		/// "characters/7.json". Tests compare screen labels with its "name" and "first_name", so a
		/// change to the answer file does not break them.
		/// </summary>
		static JsonNode Character(int id)
		{
			return GameRun.Answer("characters/" + id + ".json")["character"];
		}

		/// <summary>From the title through My Page and the Map to the screen the Map's button opens.</summary>
		static string FromMap(GameRun game, string button, string controller)
		{
			// The steps run in order and the returned dump is the screen after the last wait. The
			// button is appended to the Map handler's name: "Character" gives "tap
			// MapController.OnClickCharacter".
			return game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
				"tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClick" + button, "wait " + controller);
		}

		/// <summary>
		/// From the Map's character list to the detail of the last character of the year's page (year 1: Hinata, year 2: Mao), then
		/// the detail's button.
		/// </summary>
		static string FromDetail(GameRun game, string handler, string controller, string year = "year1")
		{
			// The list screen returned here is not used; only the screen after the detail opens is
			// returned.
			FromMap(game, "Character", "CharacterListController");
			// The list opens on year 1 with no tap (the first list test sees 1-A without tapping),
			// so only other pages, such as "year2" or "ob", need "tap navigation/" plus the year.
			if (year != "year1")
				game.Send("tap navigation/" + year);
			game.Show(TapCharacter, "wait CharacterDetailController");
			// With a null handler, Show() with no steps returns the detail screen itself and the
			// controller argument is ignored. Otherwise "OnClickProfile" becomes "tap
			// CharacterDetailController.OnClickProfile", followed by a wait for the controller.
			return handler == null ? game.Show() : game.Show("tap CharacterDetailController." + handler, "wait " + controller);
		}

		/// <summary>Back from the detail's screen to the detail, the arrow ("Left", "Right") to the character of the id, and its button.</summary>
		static string OnAnotherCharacter(GameRun game, string arrow, int id, string handler, string controller)
		{
			// This works from any screen one "back" away from the detail. Callers also use it from
			// the stories list, the room and the mini costume list.
			game.Send("back", "wait CharacterDetailController", "tap ArrowButton.OnClick" + arrow);
			// Waiting for the new character's name keeps the handler tap below from reaching the
			// previous character's detail while the arrow's change is still under way.
			game.ShowUntil("CharacterDetailController/characterViewModel/Name [UILabel] " + (string)Character(id)["name"]);
			return game.Show("tap CharacterDetailController." + handler, "wait " + controller);
		}

		[Fact]
		public void CharacterListShowsEachYearByClassAndTheTeachers()
		{
			using (var game = new GameRun())
			{
				// The list opens on the year 1 page, so 1-A's first and last characters are both
				// expected without a tap.
				string screen = FromMap(game, "Character", "CharacterListController");

				Assert.Contains("scrollViewItemPrefab(Clone)/className [UISprite] sprite:img_roomNum_1A", screen);
				Assert.Contains("characterViewModel/Name [UILabel] Tsukasa Suou", screen);
				Assert.Contains("characterViewModel/CvWithFormat [UILabel] CV: Haru Ogawa", screen);
				Assert.Contains("characterViewModel/Name [UILabel] Hinata Aoi", screen);

				// After the year 2 tab, the year 1 name must be gone, so the page's items are
				// replaced and not added to the previous ones.
				screen = game.Show("tap navigation/year2", "wait 0.5");
				Assert.Contains("className [UISprite] sprite:img_roomNum_2B", screen);
				Assert.Contains("characterViewModel/Name [UILabel] Mao Isara", screen);
				Assert.DoesNotContain("Tsukasa Suou", screen);

				// The "ob" tab lists the teachers, whose school line shows a subject instead of a
				// class.
				screen = game.Show("tap navigation/ob", "wait 0.5");
				Assert.Contains("className [UISprite] sprite:img_roomNum_OB", screen);
				Assert.Contains("schoolAndYearAndClass [UILabel] Yumenosaki Academy Music teacher", screen);
			}
		}

		[Fact]
		public void OtherSchoolListShowsASchoolATabAndBackToTheList()
		{
			using (var game = new GameRun())
			{
				// The Map's SchoolGate button opens the other schools' list, whose first tab shows
				// the first school.
				string screen = FromMap(game, "SchoolGate", "CharacterListOtherSchoolController");

				Assert.Contains("characterViewModel/Name [UILabel] Hiyori Tomoe", screen);
				Assert.Contains("schoolAndYearAndClass [UILabel] Reimei Academy 3rd year", screen);

				// The tab buttons are addressed by index; buttons2 holds a school without the
				// first tab's characters.
				screen = game.Show("tap navigationMenu/buttons2", "wait 0.5");
				Assert.Contains("characterViewModel/Name [UILabel] Tetora Nagumo", screen);
				Assert.DoesNotContain("Hiyori Tomoe", screen);

				// StartsWith checks that the dump begins under the named controller, once after
				// moving to the main list and once after "back" returns to the other-school list.
				screen = game.Show("tap CharacterListOtherSchoolController.OnClickCharacterList", "wait CharacterListController");
				Assert.StartsWith("UI Root/CharacterListController/", screen);
				screen = game.Show("back", "wait CharacterListOtherSchoolController");
				Assert.StartsWith("UI Root/CharacterListOtherSchoolController/", screen);
			}
		}

		// The server's answer makes Hinata the My Room character: the button turns to the current state, a second tap clears the
		// My Room; then the next one, Eichi. No label shows a value of the answer that is not text (a background's unlock condition).
		[Fact]
		public void CharacterDetailShowsTheCharacterAndSetsTheMyRoomCharacter()
		{
			// The three update_my_room answers are keyed by character_id: 7 sets character 7, 0
			// clears the My Room, 8 sets character 8. Their messages are what the dialog must show
			// after each tap.
			string hinata = (string)GameRun.Answer("user/character_rooms/update_my_room/character_id=7.json")["app_message"];
			string cleared = (string)GameRun.Answer("user/character_rooms/update_my_room/character_id=0.json")["app_message"];
			string eichi = (string)GameRun.Answer("user/character_rooms/update_my_room/character_id=8.json")["app_message"];
			// Each message must begin with the character's first name and a space, so a dialog
			// that matches it also identifies whose update it answers.
			Assert.StartsWith((string)Character(7)["first_name"] + " ", hinata);
			Assert.StartsWith((string)Character(8)["first_name"] + " ", eichi);
			using (var game = new GameRun())
			{
				// A null handler leaves the test on character 7's detail, the last button of the
				// year 1 page.
				string screen = FromDetail(game, null, null);

				Assert.Contains("CharacterDetailController/characterViewModel/Name [UILabel] " + (string)Character(7)["name"], screen);
				Assert.Contains("characterLoveViewModel/Rank [UILabel] 2", screen);
				Assert.Contains("setMyRoomButton/label [UILabel] " + GameRun.Text("CharacterDetailSetMyRoomButtonLabel"), screen);
				Assert.DoesNotContain("UnlockConditionHash [UILabel]", screen);

				// Send returns no screen, so ShowUntil is used to reach the dialog before its
				// label is checked.
				game.Send("tap setMyRoomButton");
				screen = game.ShowUntil("DialogView/Message [UILabel] " + hinata);
				// After the set, the button label switches from the "set" text to the "current"
				// text.
				Assert.Contains("setMyRoomButton/label [UILabel] " + GameRun.Text("CharacterDetailCurrentMyRoomButtonLabel"), screen);

				// The dialog is closed before the second tap on the same button, which sends the
				// clear (character_id 0); the label then returns to the "set" text.
				game.Send("tap DialogView/okButton", "tap setMyRoomButton");
				screen = game.ShowUntil("DialogView/Message [UILabel] " + cleared);
				Assert.Contains("setMyRoomButton/label [UILabel] " + GameRun.Text("CharacterDetailSetMyRoomButtonLabel"), screen);

				// The right arrow moves from character 7 to character 8, whose set answer has its
				// own message.
				game.Send("tap DialogView/okButton", "tap ArrowButton.OnClickRight");
				game.ShowUntil("characterViewModel/Name [UILabel] " + (string)Character(8)["name"]);
				game.Send("tap setMyRoomButton");
				game.ShowUntil("DialogView/Message [UILabel] " + eichi);
				// One "back" from the detail ends on the character list.
				Assert.StartsWith("UI Root/CharacterListController/", game.Show("tap DialogView/okButton", "back", "wait CharacterListController"));
			}
		}
	
		[Fact]
		public void ProfileShowsRelationshipsVoicesAndTheNextCharacter()
		{
			// The profile answer for character 4 supplies the name, the unit shown as the current
			// relationship, and every group listed in the selector.
			JsonNode profile = GameRun.Answer("characters/4/profile.json");
			using (var game = new GameRun())
			{
				// The year 2 page's last character is character 4, so the profile opens for him.
				string screen = FromDetail(game, "OnClickProfile", "CharacterProfileController", "year2");

				Assert.Contains("characterViewModels0/Name [UILabel] " + (string)profile["character"]["name"], screen);
				Assert.Contains("playVoiceButtons0/label [UILabel] Voice 1", screen);
				Assert.Contains("relationshipSelector/currentLabel [UILabel] " + (string)profile["unit"]["name"], screen);
				Assert.Contains("CharacterProfileRelationshipView(Clone)/scrollView/characterButtonPrefab(Clone)/viewModel/Name [UILabel] Hokuto Hidaka", screen);

				// The selector opens a list, and every group of the answer must appear as a text
				// item in it.
				screen = game.Show("tap CharacterProfileController.OnClickRelationshipSelector", "wait 0.5");
				foreach (JsonNode group in profile["character_groups"].AsArray())
					Assert.Contains("itemPrefabTextType(Clone)/label [UILabel] " + (string)group["name"], screen);

				// Picking the first text item closes the list; the right arrow then moves the
				// profile on to the next character, whose unit label differs.
				game.Send("tap ListScrollTweenView/scrollView/itemPrefabTextType(Clone)", "wait 0.5", "tap ArrowButton.OnClickRight");
				screen = game.ShowUntil("characterViewModels0/Name [UILabel] Leo Tsukinaga");
				Assert.Contains("relationshipSelector/currentLabel [UILabel] Knights", screen);
				// "back" from the profile returns to the character detail.
				Assert.StartsWith("UI Root/CharacterDetailController/", game.Show("back", "wait CharacterDetailController"));
			}
		}
	
		// Makoto's bond, his song and his cards; then Mao's: rank 1's song received, rank 2's story to receive, rank 3's coins locked.
		[Fact]
		public void BondShowsItsBonusesReceivesAStoryAndListsTheBondCards()
		{
			// This bond answer has no character_id and is the one shown for character 4. Bonus 0
			// is received, bonus 1 is a story to receive, and a later bonus is locked behind rank
			// 3.
			JsonNode bonuses = GameRun.Answer("user/character_loves.json")["love_bonuses"];
			// Shared prefix of a bond bonus row; assertions append a child path to it.
			const string item = "scrollView/scrollView/scrollViewItemPrefab(Clone)/";
			using (var game = new GameRun())
			{
				// The left arrow from the year 2 page's last character (id 4) reaches character 3,
				// whose bond and card answers carry character_id=3.
				FromDetail(game, null, null, "year2");
				game.Send("tap ArrowButton.OnClickLeft");
				game.ShowUntil("characterViewModel/Name [UILabel] " + (string)Character(3)["name"]);
				string screen = game.Show("tap CharacterDetailController.OnClickCharacterLove", "wait CharacterLoveController",
					"tap CharacterLoveController.OnClickCharacterLoveDetail", "wait 1");
				// Character 3's first bonus comes from his own answer, not the shared one read
				// above.
				Assert.Contains(item + "contentViewModel/ContentTypeName [UILabel] " + (string)GameRun.Answer("user/character_loves/character_id=3.json")["love_bonuses"][0]["content"]["name"], screen);
				foreach (JsonNode card in GameRun.Answer("user/character_loves/detail/character_id=3.json")["user_cards"].AsArray())
					Assert.Contains("CharacterLoveCardListView/scrollView/scrollView/scrollViewItemPrefab(Clone)/Title [UILabel] [" + (string)card["title"] + "]", screen);

				// The card list is closed before "back", which leaves the bond screen for the
				// detail, and the right arrow returns to character 4.
				game.Send("tap CharacterLoveCardListView.OnClickClose", "wait 0.5", "back", "wait CharacterDetailController", "tap ArrowButton.OnClickRight");
				game.ShowUntil("characterViewModel/Name [UILabel] " + (string)Character(4)["name"]);
				screen = game.Show("tap CharacterDetailController.OnClickCharacterLove", "wait CharacterLoveController");

				Assert.Contains(item + "contentViewModel/ContentTypeName [UILabel] " + (string)bonuses[0]["content"]["name"], screen);
				Assert.Contains(item + "receivedMark [UISprite]", screen);
				Assert.Contains(item + "receiveButton [UISprite]", screen);
				// The locked row's requirement is the rank message formatted with 3.
				Assert.Contains("lockScrollViewItemPrefab(Clone)/requirement [UILabel] " + string.Format(GameRun.Text("CharacterLoveRankBonusMessage"), 3), screen);

				// Character 4's card list is read from detail.json, the detail answer without a
				// character_id.
				screen = game.Show("tap CharacterLoveController.OnClickCharacterLoveDetail", "wait 1");
				foreach (JsonNode card in GameRun.Answer("user/character_loves/detail.json")["user_cards"].AsArray())
					Assert.Contains("CharacterLoveCardListView/scrollView/scrollView/scrollViewItemPrefab(Clone)/Title [UILabel] [" + (string)card["title"] + "]", screen);

				// The card list overlay is closed first so that the tap reaches the bonus row's
				// receive button.
				game.Send("tap CharacterLoveCardListView.OnClickClose", "wait 0.5", "tap scrollViewItemPrefab(Clone)/receiveButton");
				// The unlock message is formatted with bonus 1's story title and an empty second
				// argument, so the expected text matches the view's description exactly.
				screen = game.ShowUntil("UnlockStoryView/Description [LocalizedLabel] " + string.Format(GameRun.Text("UnlockCharacterStoryMessage"), (string)bonuses[1]["content"]["title"], ""));
				// After the receipt the row has no receive button, and the card list is not
				// reopened.
				Assert.DoesNotContain(item + "receiveButton", screen);
				Assert.DoesNotContain("CharacterLoveCardListView", screen);

				// Reading now opens the received story, whose first message is checked.
				game.Send("tap UnlockStoryView.OnClickReadNow");
				game.ShowUntil("messageWindow/defaultBackgroundObject/messageLabel [UILabel] Producer, got a minute?");
			}
		}

		// A character without bond bonuses (the teacher) keeps the user on the detail with a message.
		[Fact]
		public void BondOfACharacterWithoutBonusesIsRefused()
		{
			using (var game = new GameRun())
			{
				// The "ob" page's last button opens a teacher, and a teacher's bond has no
				// bonuses.
				FromDetail(game, null, null, "ob");
				game.Send("tap CharacterDetailController.OnClickCharacterLove");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("CharacterLoveNotImplementMessage"));

				// The refusal dialog appears over the detail, and no bond screen is opened.
				Assert.StartsWith("UI Root/CharacterDetailController/", screen);
			}
		}
	
		// Mao's cards, rarest first: one not yet met (no name, no touch), one seen in the album only, two owned; then Leo's.
		[Fact]
		public void CardListShowsOwnedAlbumAndUnknownCardsAndOpensACard()
		{
			// cards.json lists character 4's cards in the order of the buttons, so index i of the
			// answer is button i on screen.
			JsonNode cards = GameRun.Answer("cards.json")["cards"];
			using (var game = new GameRun())
			{
				string screen = FromDetail(game, "OnClickCard", "CharacterCardListController", "year2");

				// Button 0 is an unmet card: disabled and without a title label.
				Assert.Contains("characterCardButtons0/button [UIButton] button disabled", screen);
				Assert.DoesNotContain("characterCardButtons0/title", screen);
				// Button 1 is seen only in the album, so it shows its title but "-" instead of a
				// level ratio.
				Assert.Contains("characterCardButtons1/title [UILabel] [" + (string)cards[1]["title"] + "]", screen);
				Assert.Contains("characterCardButtons1/levelRatio [UILabel] -", screen);
				// Button 3 is owned and shows level 10 of 80.
				Assert.Contains("characterCardButtons3/title [UILabel] [" + (string)cards[3]["title"] + "]", screen);
				Assert.Contains("characterCardButtons3/levelRatio [UILabel] 10/80", screen);
				// All the cards fit on one page, so the page label is the format with 1 and 1.
				Assert.Contains("paginationViewModel/CurrentPageInTotal [UILabel] " + string.Format(GameRun.Text("CharacterCardListPageFormat"), 1, 1), screen);

				// the next character, Leo, lists his own cards
				game.Send("back", "wait CharacterDetailController", "tap ArrowButton.OnClickRight");
				// The right arrow from character 4 reaches character 5, whose cards come from
				// cards/character_id=5.json.
				game.ShowUntil("characterViewModel/Name [UILabel] " + (string)Character(5)["name"]);
				screen = game.Show("tap CharacterDetailController.OnClickCard", "wait CharacterCardListController");
				foreach (JsonNode card in GameRun.Answer("cards/character_id=5.json")["cards"].AsArray())
					Assert.Contains("/title [UILabel] [" + (string)card["title"] + "]", screen);
				// No title of character 4's list may remain after the switch to character 5.
				Assert.DoesNotContain((string)cards[3]["title"], screen);

				// The first card button's handler opens the card detail.
				game.Send("tap CharacterCardButton.OnClickCard");
				game.ShowUntil("UI Root/CardDetailController/");
			}
		}
	
		// Hinata's room: the uniform on, the stage outfit owned, the yukata locked behind a bond rank.
		[Fact]
		public void RoomChangesTheCostumeWithItsVoiceAndShowsHowToUnlockALockedOne()
		{
			// The room answer for character 7, whose first three costumes are the shown items in
			// the same order.
			JsonNode room = GameRun.Answer("user/character_rooms/top.json");
			// An index is appended to the prefix: costumeScrollViewItems0 is the first costume.
			const string costumes = "costumeListView/scrollView/scrollView/iconListScrollViewItemPrefab(Clone)/costumeScrollViewItems";
			using (var game = new GameRun())
			{
				string screen = FromDetail(game, "OnClickRoom", "CharacterRoomController");

				Assert.Contains("header/title [UILabel] " + GameRun.Text("CharacterChangeCostume"), screen);
				Assert.Contains("header/parentTitle [UILabel] " + (string)Character(7)["name"], screen);
				for (int i = 0; i < 3; i++)
					Assert.Contains(costumes + i + "/costumeViewModel/Name [UILabel] " + (string)room["costumes"][i]["name"], screen);
				// Costume 0 is worn and costume 2 is locked when the room opens.
				Assert.Contains(costumes + "0/nowWearing", screen);
				Assert.Contains(costumes + "2/lockSprite", screen);

				// Tapping costume 1 moves the worn mark to it and plays a line in the character's
				// message.
				screen = game.Show("tap " + costumes + "1", "wait 1");
				Assert.Contains(costumes + "1/nowWearing", screen);
				Assert.DoesNotContain(costumes + "0/nowWearing", screen);
				Assert.Contains("characterHelper/characterMessage [UILabel] How do I look?", screen);

				// Tapping the locked costume shows how to unlock it, a bond rank of 4, with a
				// button leading to the bond.
				screen = game.Show("tap " + costumes + "2", "wait 1");
				Assert.Contains("CostumeUnlockConditionView/conditionLabel [UILabel] " + string.Format(GameRun.Text("UnlockConditionLoveRankFormat"), 4), screen);
				Assert.Contains("CostumeUnlockConditionView/goButtonLabel [UILabel] " + GameRun.Text("UnlockConditionToLoveRank"), screen);

				// Tsukasa's room: his costumes, his words in the one changed to
				room = GameRun.Answer("user/character_rooms/top/character_id=6.json");
				// "back" leaves the room for the detail, and OnAnotherCharacter sends its own
				// "back" and waits for the detail again.
				game.Send("back", "wait 1");
				screen = OnAnotherCharacter(game, "Left", 6, "OnClickRoom", "CharacterRoomController");
				Assert.Contains("header/parentTitle [UILabel] " + (string)Character(6)["name"], screen);
				for (int i = 0; i < 3; i++)
					Assert.Contains(costumes + i + "/costumeViewModel/Name [UILabel] " + (string)room["costumes"][i]["name"], screen);
				screen = game.Show("tap " + costumes + "1", "wait 1");
				// The line expected after the costume change is the comment of voice 4 in
				// character 6's answer.
				Assert.Contains("characterHelper/characterMessage [UILabel] " + (string)room["voices"][4]["comment"], screen);
			}
		}

		// The room's background tab (a locked background opened with the one Room Ticket, the time of day) and its BGM tab.
		[Fact]
		public void RoomReleasesABackgroundChangesTheTimeOfDayAndPicksABgm()
		{
			// Prefixes of the background and BGM tab items; an index is appended, as with the
			// costumes.
			const string backgrounds = "iconListScrollViewItemPrefab(Clone)/backgroundScrollViewItems";
			const string bgms = "iconListScrollViewItemPrefab(Clone)/bgmScrollViewItems";
			using (var game = new GameRun())
			{
				FromDetail(game, "OnClickRoom", "CharacterRoomController");
				// tabs1 is the background tab, and it shows the time-of-day selector.
				string screen = game.Show("tap tabs1", "wait 1");

				Assert.Contains(backgrounds + "2/backgroundViewModel/Name [UILabel] Music room", screen);
				Assert.Contains(backgrounds + "2/lockSprite", screen);
				// The Room Ticket count starts at 1, and time type 1 is the current setting.
				Assert.Contains("itemViewModel/count [UILabel] " + string.Format(GameRun.Text("ItemHavingCountFormat"), 1), screen);
				Assert.Contains("BackgroundSelectTimeTypeView(Clone)/timeTypes1/nowSetting", screen);

				// The locked background's dialog names a user level of 20. Releasing it with the
				// ticket removes the lock and drops the count to 0.
				screen = game.Show("tap " + backgrounds + "2", "wait 1");
				Assert.Contains("BackgroundReleaseDialogView/conditionLabel [UILabel] " + string.Format(GameRun.Text("UnlockConditionUserLevelFormat"), 20), screen);
				screen = game.Show("tap BackgroundReleaseDialogView.OnClickRelease", "wait 1");
				Assert.DoesNotContain(backgrounds + "2/lockSprite", screen);
				Assert.Contains("itemViewModel/count [UILabel] " + string.Format(GameRun.Text("ItemHavingCountFormat"), 0), screen);

				// Time type 0 can be chosen, while time type 2 answers with the School Coin shop
				// condition instead.
				screen = game.Show("tap timeTypes0", "wait 1");
				Assert.Contains("BackgroundSelectTimeTypeView(Clone)/timeTypes0/nowSetting", screen);
				screen = game.Show("tap timeTypes2", "wait 1");
				Assert.Contains("UnlockConditionDialogView/Message [UILabel] " + GameRun.Text("UnlockConditionSchoolCoinShop"), screen);

				// The condition dialog is cancelled before the BGM tab (tabs2) is opened and BGM 1
				// is chosen.
				screen = game.Show("tap UnlockConditionDialogView/cancelButton", "tap tabs2", "wait 1", "tap " + bgms + "1", "wait 0.5");
				Assert.Contains("header/title [UILabel] " + GameRun.Text("CharacterChangeBgm"), screen);
				Assert.Contains(bgms + "1/nowSetting", screen);
				// The locked BGM 2 shows the level 20 condition in its own view.
				screen = game.Show("tap " + bgms + "2", "wait 1");
				Assert.Contains("BgmUnlockConditionView/conditionLabel [UILabel] " + string.Format(GameRun.Text("UnlockConditionUserLevelFormat"), 20), screen);
			}
		}
	
		// Nothing in the program opens the portrait but a screen the server names: Hinata's room character, turned. What he
		// says depends on the hour: a voice of the room's answer, or his main comment where the hour has none.
		[Fact]
		public void PortraitNamedByTheServerShowsTheRoomCharacter()
		{
			// My Page's answer names the portrait with CharacterId 7, and no tap opens it.
			using (var game = RedirectedFromMyPage("CharacterPortraitController", new JsonObject { ["CharacterId"] = 7 }))
			{
				// The start tap leads straight to the portrait, and StartsWith checks that it is
				// the screen the dump begins with.
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait CharacterPortraitController");

				Assert.StartsWith("UI Root/CharacterPortraitController/", screen);
				// The candidate lines are every voice comment of the room answer followed by the
				// character's main comment.
				var says = GameRun.Answer("user/character_rooms/top.json")["voices"].AsArray().Select(_voice => (string)_voice["comment"]).Append((string)Character(7)["comments_map"]["main"]);
				// Assert.Contains with a predicate passes when any candidate matches. The trailing
				// "\n" requires the whole label text, so a comment that is only the start of a
				// longer text does not count.
				Assert.Contains(says, _comment => screen.Contains("characterHelper/characterMessage [UILabel] " + _comment + "\n"));
			}
		}

		// The photo studio the server names opens over the device's rear camera with Hinata; a picture taken asks the photo
		// gallery, which the user allows: the picture is saved.
		[Fact]
		public void PhotoStudioNamedByTheServerTakesAPictureThatTheGallerySaves()
		{
			// The photo studio is named with FirstCharacterId 7, the character shown over the
			// camera picture.
			using (var game = RedirectedFromMyPage("CharacterPhotoStudioController", new JsonObject { ["FirstCharacterId"] = 7 }))
			{
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait CharacterPhotoStudioController");
				Assert.Contains("UI Root/CharacterPhotoStudioController/webCamManager/screenTexture [UITexture]", screen);
				// No dialog may be open before the capture, so the one after it belongs to the
				// capture.
				Assert.DoesNotContain("DialogView/Message", screen);

				game.Send("tap CharacterPhotoStudioController.OnClickTakePicture");
				// With the gallery allowed, the capture ends in the dialog with the saved text
				// (the Android key).
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("PhotoStudioCaptureSavedAndroid"));
			}
		}
	
		/// <summary>The list item (its clone's name) whose view model shows the name has the part shown (an item's lines are together).</summary>
		static void AssertItemShows(string screen, string item, string name, string part)
		{
			// The item name is escaped and given its "(Clone)/" suffix; for example,
			// "scrollViewItemPrefab" becomes "scrollViewItemPrefab\(Clone\)/".
			item = Regex.Escape(item + "(Clone)/");
			// The pattern finds the item's Name line with the name, then any lines of the same
			// item whose next segment is not "Name ", then a line of the same item with the part.
			// For example, X's Name line followed by a lockSprite line of the same item matches,
			// but another item's Name line in between ends the run. The part therefore belongs to
			// the item showing that name, not to a neighbour.
			Assert.Matches(item + @"\w+/Name \[UILabel\] " + Regex.Escape(name) + @"(\n[^\n]*" + item + @"\w+/(?!Name )[^\n]*)*\n[^\n]*" + item + part, screen);
		}

		// Hinata's mini costumes: the yukata locked, the uniform shown first, the stage outfit chosen, a motion played.
		[Fact]
		public void MiniCostumesShowTheReleasedOnesAndChangeTheShownOne()
		{
			JsonNode minis = GameRun.Answer("user/mini_costumes.json")["mini_costumes"];
			using (var game = new GameRun())
			{
				string screen = FromDetail(game, "OnClickMotion", "CharacterMiniCostumeListController");

				// Mini 0 is locked and mini 1 is the current one, also shown in the large view.
				// The third motion button is labelled 3.
				AssertItemShows(screen, "scrollViewItemPrefab", (string)minis[0]["name"], "lockSprite");
				AssertItemShows(screen, "scrollViewItemPrefab", (string)minis[1]["name"], "nowSettingSprite");
				Assert.Contains("miniCostumeListView/viewModel/Name [UILabel] " + (string)minis[1]["name"], screen);
				Assert.Contains("selectMotionView/buttonLabels2 [UILabel] 3", screen);

				// The costume tap goes to the first MiniCostumeScrollViewItem handler in the dump,
				// and this selects mini 2. The second motion button is then played.
				screen = game.Show("tap MiniCostumeScrollViewItem.OnClickCostume", "wait 1", "tap selectMotionView/buttons1", "wait 0.5");
				Assert.Contains("miniCostumeListView/viewModel/Name [UILabel] " + (string)minis[2]["name"], screen);
				AssertItemShows(screen, "scrollViewItemPrefab", (string)minis[2]["name"], "nowSettingSprite");

				// Tsukasa's: his own, his locked one first
				minis = GameRun.Answer("user/mini_costumes/character_id=6.json")["mini_costumes"];
				screen = OnAnotherCharacter(game, "Left", 6, "OnClickMotion", "CharacterMiniCostumeListController");
				AssertItemShows(screen, "scrollViewItemPrefab", (string)minis[0]["name"], "lockSprite");
				Assert.Contains("miniCostumeListView/viewModel/Name [UILabel] " + (string)minis[1]["name"], screen);
			}
		}
	
		// Hinata's stories by category: the bond tab first, one read and one locked that a Story Key opens; the event tab.
		[Fact]
		public void StoriesShowEachCategoryAndUnlockABondStoryWithAKey()
		{
			// The stories answer for character 7: story 2 is read and story 3 is locked on the
			// bond tab, story 1 is on the event tab, and the key count is shown.
			JsonNode answer = GameRun.Answer("stories.json");
			const string list = "StoryListView/scrollView/";
			using (var game = new GameRun())
			{
				string screen = FromDetail(game, "OnClickStory", "CharacterStoryListController");

				// The title joins the character's name and the chapter text, whose key is spelled
				// StoryCharacterChaper.
				Assert.Contains("StoryListView/title [UILabel] " + (string)Character(7)["name"] + " " + GameRun.Text("StoryCharacterChaper"), screen);
				Assert.Contains(list + "scrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + (string)answer["stories"][2]["title"], screen);
				Assert.Contains(list + "lockedScrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + (string)answer["stories"][3]["title"], screen);
				Assert.Contains("storyReleaseTicketCount [UILabel] " + (int)answer["story_release_tickets_count"], screen);

				// Waiting for the event story's title makes sure the tab change is done before the
				// locked items are checked for.
				game.Send("tap navigation/eventStoryButton");
				screen = game.ShowUntil(list + "scrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + (string)answer["stories"][1]["title"]);
				Assert.Contains("StoryListView/title [UILabel] " + (string)Character(7)["name"] + " " + GameRun.Text("StoryEventChapter"), screen);
				// The event tab has no locked item, so the bond tab's locked story was not kept.
				Assert.DoesNotContain("lockedScrollViewItemPrefab(Clone)", screen);

				// Back on the bond tab, the read tap on the locked story asks for confirmation
				// before using a key.
				game.Send("tap navigation/characterStoryButton");
				game.ShowUntil(list + "lockedScrollViewItemPrefab(Clone)");
				screen = game.Show("tap StoryScrollViewItem.OnClickRead", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("StoryReleaseConfirmMessage"), screen);
				game.Send("tap DialogView/okButton");
				// The unlock message is formatted with story 3's title and an empty second
				// argument.
				game.ShowUntil("UnlockStoryView/Description [LocalizedLabel] " + string.Format(GameRun.Text("UnlockCharacterStoryByTicketMessage"), (string)answer["stories"][3]["title"], ""));

				// Eichi's stories: his first read to its end, back on his list
				JsonNode story = GameRun.Answer("stories/character_id=8.json")["stories"][0];
				// OnAnotherCharacter's "back" leaves the stories list for the detail, and the
				// right arrow reaches character 8.
				screen = OnAnotherCharacter(game, "Right", 8, "OnClickStory", "CharacterStoryListController");
				Assert.Contains("StoryListView/title [UILabel] " + (string)Character(8)["name"] + " " + GameRun.Text("StoryCharacterChaper"), screen);
				game.Send("tap " + list + "scrollViewItemPrefab(Clone)/StoryScrollViewItem.OnClickRead");
				// Each paragraph's text must be shown before the next tap, so no paragraph is
				// skipped.
				foreach (JsonNode paragraph in GameRun.Answer("stories/" + (int)story["id"] + "/read.json")["story"]["paragraphs"].AsArray())
				{
					game.ShowUntil("defaultBackgroundObject/messageLabel [UILabel] " + (string)paragraph["message"]["text"]);
					game.Send("tap StoryController.OnClickNext");
				}
				// After the last paragraph, the check repeats a half second wait up to 20 more
				// times while the message window stays, which allows about 10 seconds of waits
				// before the assert.
				screen = game.Show("wait 0.5");
				for (int i = 0; i < 20 && screen.Contains("StyleController/messageWindow/"); i++)
					screen = game.Show("wait 0.5");
				Assert.DoesNotContain("StyleController/messageWindow/", screen);
				// The end of the story returns to character 8's list with the story read.
				Assert.Contains(list + "scrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + (string)story["title"], screen);
			}
		}

		// From Hinata's stories to his illustrations: two of three unlocked; the first shown with its message, then back.
		[Fact]
		public void StillsShowTheUnlockedShareAndAStillWithItsStory()
		{
			// The stills answer for character 7; still 0 has a message and a locked still shows
			// the placeholder text.
			JsonNode stills = GameRun.Answer("stills.json")["stills"];
			using (var game = new GameRun())
			{
				FromDetail(game, "OnClickStory", "CharacterStoryListController");
				// The stills list is reached from the stories list's navigation, not from the
				// detail.
				string screen = game.Show("tap navigation/characterStillButton", "wait CharacterStillListController");

				Assert.Contains("unlockedPercentagePointText [UILabel] 67", screen);
				// The detail view is closed until a still is tapped.
				Assert.DoesNotContain("detailView/", screen);

				// Tapping the first still opens the detail with its story message, the placeholder
				// for a locked one, and the full-view button.
				screen = game.Show("tap viewModels0", "wait 1");
				Assert.Contains("detailView/scrollView/itemPrefab(Clone)/stillMessageText [UILabel] " + (string)stills[0]["message"], screen);
				Assert.Contains("detailView/scrollView/itemPrefab(Clone)/stillMessageText [UILabel] ？？？？？？", screen);
				Assert.Contains("detailView/showFullStillButton [UIButton]", screen);

				// The first "back" closes only the detail view, and the second returns to the
				// stories list.
				screen = game.Show("back", "wait 0.5");
				Assert.DoesNotContain("detailView/", screen);
				Assert.StartsWith("UI Root/CharacterStoryListController/", game.Show("back", "wait CharacterStoryListController"));

				// Tsukasa's: his first still shown
				OnAnotherCharacter(game, "Left", 6, "OnClickStory", "CharacterStoryListController");
				screen = game.Show("tap navigation/characterStillButton", "wait CharacterStillListController", "tap viewModels0", "wait 1");
				Assert.Contains("detailView/scrollView/itemPrefab(Clone)/stillMessageText [UILabel] " + (string)GameRun.Answer("stills/character_id=6.json")["stills"][0]["message"], screen);
			}
		}

		// Hinata's voices: four his, the birthday one still locked; a voice played shows its words.
		[Fact]
		public void VoicesListTheCharactersVoicesAndPlayOne()
		{
			// The voices answer for character 7; index 4 is the locked voice.
			JsonNode voices = GameRun.Answer("voices/top.json")["voices"];
			// Prefix of a voice row; without its trailing slash it names the row itself for the
			// tap.
			const string item = "voiceScrollViewItemPrefab(Clone)/";
			using (var game = new GameRun())
			{
				string screen = FromDetail(game, "OnClickVoice", "CharacterVoiceListController");

				// Each row's label is the parenthesis format of the voice name and the character
				// name.
				foreach (JsonNode voice in voices.AsArray())
					Assert.Contains(item + "voiceViewModel/nameAndCharacterName [UILabel] " + string.Format(GameRun.Text("ParenthesisFormat"), (string)voice["name"], (string)Character(7)["name"]), screen);
				AssertItemShows(screen, "voiceScrollViewItemPrefab", (string)voices[4]["name"], "lockSprite");

				// TrimEnd turns the prefix into "voiceScrollViewItemPrefab(Clone)", so the first
				// row is tapped. Its comment, voice 0's, then shows as the character's message.
				screen = game.Show("tap " + item.TrimEnd('/'), "wait 0.5");
				Assert.Contains("characterHelper/characterMessage [UILabel] " + (string)voices[0]["comment"], screen);

				// Tsukasa's: his voices, his birthday one locked
				voices = GameRun.Answer("voices/top/character_id=6.json")["voices"];
				screen = OnAnotherCharacter(game, "Left", 6, "OnClickVoice", "CharacterVoiceListController");
				foreach (JsonNode voice in voices.AsArray())
					Assert.Contains(item + "voiceViewModel/nameAndCharacterName [UILabel] " + string.Format(GameRun.Text("ParenthesisFormat"), (string)voice["name"], (string)Character(6)["name"]), screen);
				AssertItemShows(screen, "voiceScrollViewItemPrefab", (string)voices[4]["name"], "lockSprite");
			}
		}
	
		/// <summary>Reads the shown story on, a tap each half second, until the screen shows the text.</summary>
		static void ReadUntil(GameRun game, string text)
		{
			// Up to 40 rounds of a half second wait, about 20 seconds of waits. It returns as soon
			// as a dump contains the text.
			for (int i = 0; i < 40; i++)
			{
				string screen = game.Show("wait 0.5");
				if (screen.Contains(text))
					return;
				// The next tap is sent only while the login-style story screen is shown, so
				// screens shown around the story, such as the cake room, get no taps.
				if (screen.Contains("UI Root/StoryLoginStyleController/"))
					game.Send("tap StoryController.OnClickNext");
			}
			// If the text never showed in 40 rounds, the test fails with the text it was waiting
			// for.
			Assert.Fail("the screen never showed " + text);
		}

		/// <summary>
		/// The program on Hinata's birthday: My Page's answer lists the birthday (the birthday answer's own) and the assets its
		/// bonus animation needs.
		/// </summary>
		static GameRun OnHinatasBirthday()
		{
			// The birthday answer supplies both the birthday entry and the assets added to My
			// Page's answer.
			JsonNode birthday = GameRun.Answer("characters/7/birthday.json");
			return new GameRun(answer: "mypage.json", change: _json =>
			{
				// My Page's current time is set to fall on the injected birthday, so the birthday
				// starts on this run.
				_json["current_time"] = "2025-08-17 12:00:00";
				// DeepClone is needed because a System.Text.Json node that already has a parent
				// cannot be added to a second one; the birthday answer keeps its own nodes.
				_json["character_birthdays"] = new JsonArray(birthday["character_birthday"].DeepClone());
				// The assets are appended to My Page's existing list, so the existing entries
				// stay.
				var assets = _json["assets"].AsArray();
				// The bonus animation's asset is added by hand, alongside each asset of the
				// birthday answer.
				assets.Add(new JsonObject { ["asset_code"] = "animation_character_birthday_bonus", ["path"] = "android/animation_character_birthday_bonus.unity3d",
					["version"] = 1, ["crc"] = "4100", ["preload"] = false });
				foreach (JsonNode asset in birthday["assets"].AsArray())
					assets.Add(asset.DeepClone());
			});
		}

		// On a birthday My Page plays the birthday bonus over itself, then opens the birthday (its rules first), and its present room.
		[Fact]
		public void BirthdayOnMyPagePlaysItsBonusThenOpensTheBirthdayAndItsPresentRoom()
		{
			JsonNode birthday = GameRun.Answer("characters/7/birthday.json");
			// The first birthday voice's comment is the line the bonus screen must show.
			string voice = (string)birthday["character_birthday"]["voices"][0]["comment"];
			using (var game = OnHinatasBirthday())
			{
				game.Send("wait TitleController", "tap TitleController.OnClickStart");
				// The bonus screen plays over My Page, so both controllers appear in the same
				// dump.
				string screen = game.ShowUntil("CharacterBirthdayLoginBonusController/characterHelper/characterMessage [UILabel] " + voice);
				Assert.Contains("CharacterBirthdayLoginBonusController/contentViewModel/ContentTypeName [UILabel] " + (string)birthday["character_birthday"]["bonuses"][0]["content"]["name"], screen);
				Assert.Contains("UI Root/MyPageController/", screen);

				// the stamp's animation ends before the screen takes a touch
				game.Send("wait 1", "tap CharacterBirthdayLoginBonusController/touchLayer");
				// The received dialog says the bonus went to the voice list; "back" closes it, and
				// the birthday screen follows.
				game.ShowUntil("ContentReceivedDialogView/body [UILabel] " + GameRun.Text("LoginBonusSendToVoiceListMessage"));
				screen = game.Show("back", "wait CharacterBirthdayController");
				Assert.Contains("CharacterBirthdayRuleView/characterBirthdayViewModel/Name [UILabel] " + (string)birthday["character_birthday"]["name"], screen);
				// My Page is gone once the birthday screen opens with its rules.
				Assert.DoesNotContain("MyPageController", screen);

				// the rules close on a touch of their canvas
				screen = game.Show("tap CharacterBirthdayRuleViewLayer", "wait 0.5");
				// The present points show with a thousands separator: 1250 is shown as "1,250".
				Assert.Contains("CharacterBirthdayController/presentPoint [UILabel] 1,250", screen);
				Assert.DoesNotContain("CharacterBirthdayRuleView", screen);

				// The present room shows the same points, and "back" returns to the birthday
				// screen.
				screen = game.Show("tap CharacterBirthdayController.OnClickPresentRoom", "wait CharacterBirthdayPresentRoomController");
				Assert.Contains("CharacterBirthdayPresentRoomController/presentPoint [UILabel] 1,250", screen);
				Assert.StartsWith("UI Root/CharacterBirthdayController/", game.Show("back", "wait CharacterBirthdayController"));
			}
		}

		// A day with no birthday (the returning user's usual My Page) starts none.
		[Fact]
		public void DayWithoutBirthdayStartsNoBirthday()
		{
			using (var game = new GameRun())
			{
				// The default GameRun's My Page answer is used unchanged, and one extra second
				// passes after My Page before the check.
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController", "wait 1");

				// No node or text in the whole dump contains "Birthday".
				Assert.DoesNotContain("Birthday", screen);
			}
		}

		// The 3rd-year birthday where the server names it: Hinata's cake room, a shortcake made and its stories, the cake shown.
		[Fact]
		public void ThirdYearBirthdayMakesACakeInTheCakeRoom()
		{
			// The cake room answer supplies the most cakes that can be made and the cakes listed
			// in the room.
			JsonNode room = GameRun.Answer("character/birthdays/7/cake_room.json");
			// My Page's answer names the 3rd-year birthday screen with CharacterBirthdayId 7.
			using (var game = RedirectedFromMyPage("CharacterBirthday3rdController", new JsonObject { ["CharacterBirthdayId"] = 7 }))
			{
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait CharacterBirthday3rdController");
				// The first material count reads 6.
				Assert.Contains("CharacterBirthday3rdController/materialCountView/materialCountLabels0 [UILabel] 6", screen);

				screen = game.Show("tap CharacterBirthday3rdController.OnClickRoomButton", "wait CharacterBirthdayCakeRoomController",
					"tap CharacterBirthdayCakeRoomController.OnClickMakeCake", "wait 0.5");
				// Only cake 0 has a make button, while cake 1 still shows its favourite hearts.
				Assert.Contains("CharacterBirthdayMakeCakeView/cakes0/makeButton [UIButton]", screen);
				Assert.DoesNotContain("CharacterBirthdayMakeCakeView/cakes1/makeButton", screen);
				Assert.Contains("CharacterBirthdayMakeCakeView/cakes1/favoriteHearts2 [UISprite] sprite:icon_birthday_heart_active", screen);
				// The remaining count equals max_makable_cake_count, because no cake has been made
				// yet.
				Assert.Contains("CharacterBirthdayMakeCakeView/remainingMakableCakeCount [UILabel] " + (int)room["max_makable_cake_count"], screen);

				// Making cake 0 starts a story, which ReadUntil taps through to its last line and
				// then to the room showing cake 0.
				game.Send("tap cakes0/makeButton");
				game.ShowUntil("messageWindow/defaultBackgroundObject/messageLabel [UILabel] A strawberry shortcake? For me?");
				ReadUntil(game, "messageWindow/defaultBackgroundObject/messageLabel [UILabel] Happy birthday, Hinata!");
				ReadUntil(game, "CharacterBirthdayCakeRoomController/cakeViewModels0/Name [UILabel] " + (string)room["character_birthday_cakes"][0]["name"]);
			}
		}
	}

	/// <summary>The photo studio's capture when the user refuses the photo gallery.</summary>
	public class PhotoCaptureTests : EngineTest
	{
		/// <summary>
		/// EngineTest provides RunFrames, which advances the engine so the capture's steps can run.
		/// </summary>
		[Fact]
		public void RefusedGalleryTellsTheRefusalAndTakesNoPicture()
		{
			// UserAnswer is static and outlives this test, so it is set inside try and reset in
			// finally even when an assert throws.
			NativeGallery.UserAnswer = NativeGallery.Permission.Denied;
			try
			{
				// Each callback adds a word, or the error text, to the list, so the assert sees
				// which callbacks ran and in what order.
				var calls = new System.Collections.Generic.List<string>();
				var captureMaker = new UnityEngine.GameObject("captureMaker").AddComponent<CaptureMaker>();
				// The four callbacks are, in order, saved, denied, should ask and error.
				captureMaker.Capture(() => calls.Add("saved"), () => calls.Add("denied"), () => calls.Add("should ask"), _error => calls.Add(_error));
				// Thirty frames give the capture its time before the calls are checked.
				RunFrames(30);

				// Exactly one call, "denied", is expected: no save, no request to ask, no error.
				Assert.Equal(new[] { "denied" }, calls);
			}
			finally
			{
				// Granted is restored after the test.
				NativeGallery.UserAnswer = NativeGallery.Permission.Granted;
			}
		}
	}
}
