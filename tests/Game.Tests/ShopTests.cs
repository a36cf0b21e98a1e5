/*
 * Drives the running game through scripted taps, inputs and waits, and checks the screen dump it
 * returns against the JSON answers read with GameRun.Answer, so expected labels are built from the
 * answer files instead of being written out. The navigation helpers chain: ToShop reaches the shop
 * picker by way of GachaTests.FromTitle, and ToSchoolShop continues from the picker into the
 * school shop list. Tests that need a refusal or a given buyer age build GameRun with one answer
 * file and a change that rewrites fields of it. Each test owns one GameRun and disposes it when
 * its using block ends.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shops, the locker and the serial codes as a user reaches them: Map -> Shop (the school shop and the coin shop,
	/// whose store is not there), Map -> Locker, and the serial code campaign of My Page.
	/// </summary>
	public class ShopTests
	{
		/// <summary>
		/// The My Page step handed to FromTitle, so the route goes on from My Page to the map.
		/// </summary>
		const string ToMap = "tap MyPageController.OnClickGround";
		/// <summary>
		/// Path prefix of the school shop list's own labels; expected lines append a child name to
		/// it.
		/// </summary>
		const string Shop = "SchoolShopItemListController/";

		/// <summary>
		/// Read once for the class: items_count is the balance expected on the picker and in the
		/// list, and the limit that decides each buy button's color. An exception here fails the
		/// type initializer, so every test of the class fails.
		/// </summary>
		static readonly JsonNode Coins = GameRun.Answer("school_shop_items/balance_inquiry.json")["user_school_shop_coin"];

		/// <summary>
		/// Returns the dump taken once ShopSelectController is shown; callers that go further may
		/// ignore it.
		/// </summary>
		static string ToShop(GameRun game)
		{
			return game.Show(GachaTests.FromTitle(ToMap, "wait MapController", "tap MapController.OnClickShop", "wait ShopSelectController"));
		}

		static string ToSchoolShop(GameRun game)
		{
			ToShop(game);
			return game.Show("tap ShopSelectController.OnClickSchoolShop", "wait SchoolShopItemListController");
		}

		/// <summary>
		/// The school_shop_items array of an answer; AsArray throws if that node is not an array.
		/// </summary>
		static JsonArray Items(string answer)
		{
			return GameRun.Answer(answer)["school_shop_items"].AsArray();
		}

		/// <summary>
		/// The whole label line for an item's content name; callers prefix the prefab name so the
		/// match is tied to one kind of row.
		/// </summary>
		static string Name(JsonNode item)
		{
			return "schoolShopItemViewModel/contentViewModel/ContentTypeName [UILabel] " + (string)item["content"]["name"];
		}

		/// <summary>
		/// Fills a localized format with the given values in order, e.g. a count of 300 takes the
		/// first placeholder.
		/// </summary>
		static string Text(string key, params object[] values)
		{
			return string.Format(GameRun.Text(key), values);
		}

		// The buy button of the first item of the tab's list: yellow when the coins are enough, gray when they are short.
		[Fact]
		public void SchoolShopBuysWhatTheCoinsPayForAndGraysWhatCostsMore()
		{
			// The default list; only its rows of content type 1 belong to the first tab.
			JsonArray items = Items("school_shop_items.json");
			// The balance the buy answer reports, expected after the exchange instead of a balance
			// minus the price.
			JsonNode bought = GameRun.Answer("school_shop_items/_/buy.json")["user_school_shop_coin"];
			using (var game = new GameRun())
			{
				Assert.Contains("ShopSelectController/schoolCoinCount [UILabel] " + (int)Coins["items_count"], ToShop(game));

				string screen = game.Show("tap ShopSelectController.OnClickSchoolShop", "wait SchoolShopItemListController");
				Assert.Contains(Shop + "schoolCoinCount [UILabel] " + (int)Coins["items_count"], screen);
				// Every type 1 row must show, each with the color its price earns.
				foreach (JsonNode item in items.Where(_item => (int)_item["content"]["type_id"] == 1))
				{
					Assert.Contains("itemPrefabEventBgmType(Clone)/" + Name(item), screen);
					// The test is <=, so a price equal to the balance counts as payable: with 500
					// coins, 500 gives yellow and 600 gray.
					string sprite = (int)item["price"] <= (int)Coins["items_count"] ? "btn_smallyellow" : "btn_smallgray";
					Assert.Contains("itemPrefabEventBgmType(Clone)/buyButton [UISprite] sprite:" + sprite, screen);
				}

				// The tap goes to the first row of this prefab, and the message is checked with
				// items[0]'s price, so the answer's first entry must be the tab's first row.
				screen = game.Show("tap itemPrefabEventBgmType(Clone)/SchoolShopItemScrollViewItem.OnClickBuy", "wait 1");
				Assert.Contains("SchoolShopExchangeConfirmView/message [UILabel] " + Text("SchoolShopItemExchangeConfirmMessageFormat", (int)items[0]["price"]), screen);

				screen = game.Show("tap SchoolShopExchangeConfirmView.OnClickSubmit", "wait 1");
				// The sprite of the bought row stays unchecked; its label changes to the
				// already-bought title.
				Assert.Contains(Shop + "schoolCoinCount [UILabel] " + (int)bought["items_count"], screen);
				Assert.Contains("itemPrefabEventBgmType(Clone)/buyButton/label [UILabel] " + GameRun.Text("SchoolShopItemAlreadyBoughtButtonTitle"), screen);
				Assert.DoesNotContain("SchoolShopExchangeConfirmView", screen);

				// Back from the list returns to the picker, not to the map.
				screen = game.Show("back", "wait ShopSelectController");
				Assert.StartsWith("UI Root/ShopSelectController/", screen);
			}
		}

		// Each tab of the menu asks for its own list; the voices show the first idol's.
		[Fact]
		public void SchoolShopTabsListTheirOwnItems()
		{
			using (var game = new GameRun())
			{
				ToSchoolShop(game);
				// The tabs are navigationMenu/buttons1 to buttons4; this one lists the type 2 rows
				// of the default list.
				string screen = game.Show("tap navigationMenu/buttons1", "wait 1");
				foreach (JsonNode item in Items("school_shop_items.json").Where(_item => (int)_item["content"]["type_id"] == 2))
					Assert.Contains("itemPrefabUnitSongType(Clone)/" + Name(item), screen);

				screen = game.Show("tap navigationMenu/buttons2", "wait 1");
				foreach (JsonNode item in Items("school_shop_items/costumes.json"))
					Assert.Contains("itemPrefabCostumeType(Clone)/" + Name(item), screen);
				// The costume tab also shows how many exchanges are left, taken from the costume
				// answer.
				Assert.Contains(Shop + "exchangeableCostumeRemainCountLabel [UILabel] "
					+ (int)GameRun.Answer("school_shop_items/costumes.json")["exchangeable_costume_remain_count"], screen);

				// Kept as an array so the first voice's character can be indexed while all of them
				// are walked.
				JsonNode[] voices = Items("school_shop_items/voices.json").ToArray();
				screen = game.Show("tap navigationMenu/buttons3", "wait 1");
				foreach (JsonNode item in voices)
				{
					// Equal works both ways: rows of the first voice's character must show and
					// rows of any other character must not.
					bool first = (int)item["content"]["character_id"] == (int)voices[0]["content"]["character_id"];
					Assert.Equal(first, screen.Contains("itemPrefabVoiceType(Clone)/" + Name(item)));
				}

				// a background's other times of day are exchanged once the background is; those held show so
				screen = game.Show("tap navigationMenu/buttons4", "wait 1");
				// Background rows carry their name on a Name label instead of the content view
				// model line.
				foreach (JsonNode item in Items("school_shop_items/backgrounds.json"))
					Assert.Contains("itemPrefabBackgroundType(Clone)/Name [UILabel] " + (string)item["content"]["name"], screen);
				foreach (string key in new[] { "SchoolShopItemAlreadyBoughtButtonTitle", "SchoolShopItemExchangeCondition" })
					Assert.Contains("itemPrefabBackgroundType(Clone)/buyButton/label [UILabel] " + GameRun.Text(key), screen);
				// At least one background row can be bought with the coins held.
				Assert.Contains("itemPrefabBackgroundType(Clone)/buyButton [UISprite] sprite:btn_smallyellow", screen);
			}
		}

		[Fact]
		public void CostumeBeyondTheMonthsExchangesIsRefused()
		{
			// With no exchange left the buy tap must be refused before any confirmation.
			using (var game = new GameRun(answer: "school_shop_items/costumes.json", change: _json => _json["exchangeable_costume_remain_count"] = 0))
			{
				ToSchoolShop(game);
				game.Show("tap navigationMenu/buttons2", "wait 1", "tap itemPrefabCostumeType(Clone)/SchoolShopItemScrollViewItem.OnClickBuy");
				// ShowUntil waits for the refusal dialog, and the confirm view must not have
				// opened.
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("SchoolShopLimitedExchangeCostumeMessage"));

				Assert.DoesNotContain("SchoolShopExchangeConfirmView", screen);
			}
		}

		// A new buyer gives the birth date; at 15 the parents' consent is asked; then the store, which is not there.
		[Fact]
		public void CoinShopAsksTheBirthDateAndConsentThenTellsTheStoreIsUnavailable()
		{
			// Picks the first entry of whichever selector list is open.
			const string pick = "tap ListScrollTweenView/scrollView/itemPrefabTextType(Clone)";
			using (var game = new GameRun())
			{
				ToShop(game);
				game.Show("tap ShopSelectController.OnClickCoinShop", "wait PurchaseController", "wait 1");
				string screen = game.Show("tap yearSelector/PopupTextSelector.ShowSelectList", "wait 1", pick, "wait 1",
					"tap monthSelector/PopupTextSelector.ShowSelectList", "wait 1", pick, "wait 1",
					"tap daySelector/PopupTextSelector.ShowSelectList", "wait 1", pick, "wait 1");
				// The chosen year is read from the dump: the yearSelector/currentLabel line, last
				// space-separated word, so a line ending in 2010 gives "2010".
				string year = screen.Split('\n').First(_line => _line.Contains("yearSelector/currentLabel")).Split(' ').Last();
				// The OK button becomes enabled once year, month and day are all chosen.
				Assert.Contains("PurchasingAgeVerificationView/buttonOk [UIButton] button enabled", screen);

				screen = game.Show("tap PurchasingAgeVerificationView.OnSubmit", "wait 1");
				// Month and day are 1 because the pick takes each list's first entry.
				Assert.Contains("DialogView/Message [UILabel] " + Text("ShopAgeVerificationConfirm", year, 1, 1), screen);

				screen = game.Show("tap DialogView/okButton", "wait 1");
				// After this dialog the under-age consent view comes first; the store's error must
				// not show yet.
				Assert.DoesNotContain(GameRun.Text("ShopPurchaseNetworkErrorMessage"), screen);

				game.Show("tap PurchasingUnderAgeConfirmView.OnSubmit");
				// Submitting the consent reaches the store, which answers only with the network
				// error.
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("ShopPurchaseNetworkErrorMessage"));
				screen = game.Show("tap DialogView/okButton", "wait ShopSelectController");
				Assert.StartsWith("UI Root/ShopSelectController/", screen);
			}
		}

		[Fact]
		public void UnderAgeBuyerWithoutConsentIsSentBack()
		{
			// The key is written as it stands, question mark included.
			using (var game = new GameRun(answer: "purchase.json", change: _json =>
			{
				_json["birth_date_registered?"] = true;
				// An age of 15 sends the registered buyer straight to the consent view.
				_json["age"] = 15;
			}))
			{
				ToShop(game);
				// Refusing consent shows the parents' approval dialog instead of the store.
				game.Show("tap ShopSelectController.OnClickCoinShop", "wait PurchaseController", "tap PurchasingUnderAgeConfirmView.OnCancel");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("ShopParentsApprovalMessage"));
				Assert.Contains("DialogView/Title [UILabel] " + GameRun.Text("ShopUnderAgeConfirmTitle"), screen);

				screen = game.Show("tap DialogView/okButton", "wait ShopSelectController");
				Assert.StartsWith("UI Root/ShopSelectController/", screen);
			}
		}

		// A registered adult meets the store at once; the coins held split into bought and free ones.
		[Fact]
		public void RegisteredAdultSeesTheStoreUnavailableAndTheCoinsHeld()
		{
			// Total coins of the user; paid ones come from the remaining-paid answer and the free
			// ones are the difference, e.g. 1000 and 300 give 700.
			int coins = (int)GameRun.Answer("mypage.json")["user"]["coin"];
			int paid = (int)GameRun.Answer("purchase/remaining_paid_coin.json")["remaining_paid_coin"];
			using (var game = new GameRun(answer: "purchase.json", change: _json =>
			{
				_json["birth_date_registered?"] = true;
				_json["age"] = 20;
			}))
			{
				ToShop(game);
				game.Show("tap ShopSelectController.OnClickCoinShop", "wait PurchaseController");
				// No birth date step for an adult: the store's error dialog shows at once.
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("ShopPurchaseNetworkErrorMessage"));

				string screen = game.Show("tap PurchaseController.OnClickRemainingCoin", "wait 1");
				Assert.Contains("RemainingCoinView/purchasedCoinsCount [UILabel] " + Text("ShopPurchasedRemainingCoin", paid), screen);
				Assert.Contains("RemainingCoinView/notPurchasedCoinsCount [UILabel] " + Text("ShopNotPurchasedRemainingCoin", coins - paid), screen);
			}
		}

		// Items with a time limit show it; an item without one says so.
		[Fact]
		public void LockerListsTheItemsHeldWithTheirTimeLimits()
		{
			using (var game = new GameRun())
			{
				// The Locker route from the map shows ItemListController.
				string screen = game.Show(GachaTests.FromTitle(ToMap, "wait MapController", "tap MapController.OnClickLocker", "wait ItemListController"));
				foreach (JsonNode held in GameRun.Answer("user/items.json")["user_items"].AsArray())
				{
					Assert.Contains("itemScrollViewItemPrefab(Clone)/itemViewModel/Name [UILabel] " + (string)held["item"]["name"], screen);
					// Each held item shows its count through the item count format.
					Assert.Contains("itemScrollViewItemPrefab(Clone)/userItemViewModel/count [UILabel] " + Text("ItemHavingCountFormat", (int)held["items_count"]), screen);
				}
				// Both kinds of end date must appear: an unlimited item and one with a formatted
				// end time.
				Assert.Contains("itemViewModel/EndedAt [UILabel] " + GameRun.Text("ItemUnexpiredLabel"), screen);
				Assert.Contains("itemViewModel/EndedAt [UILabel] " + Text("ItemExpiredAtFormat", "2030/12/31 23:59"), screen);
			}
		}

		[Fact]
		public void SerialCodeSendsItsPresentToTheBox()
		{
			using (var game = new GameRun())
			{
				// Opens the campaign screen that BenefitController shows and returns its dump.
				string screen = GachaTests.ToCampaign(game, "BenefitController");
				foreach (JsonNode benefit in GameRun.Answer("present/campaigns.json")["campaigns"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)benefit["name"], screen);

				// Any typed code goes through; the receive answer decides the outcome.
				game.Show("tap scrollViewItemPrefab(Clone)", "wait 1", "input InputStringView/stringInput SPRING-2025", "tap InputStringView.OnClickSubmit");
				screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("SendPresentBoxMessage"));
				// On success the input view closes behind the present box dialog.
				Assert.DoesNotContain("InputStringView", screen);

				// Back from the campaign list returns to My Page.
				screen = game.Show("tap DialogView/okButton", "back", "wait MyPageController");
				Assert.StartsWith("UI Root/MyPageController/", screen);
			}
		}

		[Fact]
		public void WrongSerialCodeShowsTheServersReason()
		{
			const string message = "This code is not valid.";
			// Status code 1 on the receive answer makes its message the refusal shown.
			using (var game = new GameRun(answer: "present/campaigns/_/receive.json", change: _json =>
			{
				_json["app_status_code"] = 1;
				_json["app_message"] = message;
			}))
			{
				GachaTests.ToCampaign(game, "BenefitController");
				game.Show("tap scrollViewItemPrefab(Clone)", "wait 1", "input InputStringView/stringInput WRONG", "tap InputStringView.OnClickSubmit");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + message);

				// On a refusal the input view stays open so another code can be typed.
				Assert.Contains("InputStringView/stringInput", screen);
			}
		}
	}
}
