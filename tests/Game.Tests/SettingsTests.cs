using System;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Settings and the account, as a user goes: Map -> Settings and what its buttons open, the app settings, the user
	/// settings, the title's utilities, and the screens a server answer names (language, time zone, help, contact).
	/// </summary>
	public class SettingsTests
	{
		const string Settings = "UI Root/SettingsController/localRootGameObject/";

		// Title -> My Page -> Map -> Settings
		static string ToSettings(GameRun game)
		{
			return game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
				"tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickSettings", "wait SettingsController");
		}

		// The lines of the app settings item with that title, up to the next item's title.
		static string Item(string screen, string title)
		{
			// The title is matched together with its line end, so a title that is the start of a
			// longer one is not taken for it. The last item runs to the end of the screen.
			int start = screen.IndexOf("/titleLabel [UILabel] " + GameRun.Text(title) + "\n");
			int end = screen.IndexOf("/titleLabel [UILabel] ", start + 1);
			// This check comes before Substring, so a missing title fails with the whole screen in
			// the message instead of an out-of-range error.
			Assert.True(start >= 0, "no item " + title + ":\n" + screen);
			return screen.Substring(start, (end < 0 ? screen.Length : end) - start);
		}

		[Fact]
		public void SettingsListsItsActionsAndSetsTheTakeOverPassword()
		{
			// Both the send-key view and the registered view must show the code from this answer.
			string code = (string)GameRun.Answer("settings/take_over.json")["take_over_account"]["take_over_code"];
			using (var game = new GameRun())
			{
				string screen = ToSettings(game);
				foreach (string title in new[] { "AppSettingTitle", "UserSettingTitle", "OfficialUnitTitle", "HelpTitle", "TakeOverPasswordUpdate", "SettingsTwitterTitle" })
					Assert.Contains("buttonPrefab(Clone)/label [UILabel] " + GameRun.Text(title), screen);
				Assert.Contains("characterViewModel/Name [UILabel] " + (string)GameRun.Answer("settings.json")["character"]["name"], screen);

				screen = game.Show("tap SettingsController.OnClickTakeOverPasswordUpdate", "wait 0.5");
				Assert.Contains("TakeOverSendKeyInfoView/takeOverCodeLabel [UILabel] " + code, screen);

				screen = game.Show("input TakeOverSendKeyInfoView/password anzu0401", "tap TakeOverSendKeyInfoView.OnClickPassword", "wait 0.5");
				Assert.Contains("TakeOverRegisterdView/takeOverCode [UILabel] " + code, screen);
				Assert.Contains("TakeOverRegisterdView/password [UILabel] anzu0401", screen);

				// help opens the help page in the device's browser
				game.Send("tap SettingsController.OnClickHelp", "wait 1", "quit");
				Assert.Contains("open " + GameRun.Text("URLHelp"), game.Exit());
			}
		}

		// Nobody is signed in to Twitter or Google Play here: the Twitter view tells the login failed, the Google Play one
		// stays on "connect" after the user tries.
		[Fact]
		public void TwitterAndGooglePlayLinksWithoutSignIn()
		{
			string name = (string)GameRun.Answer("twitter_accounts.json")["twitter_account"]["twitter_screen_name"];
			using (var game = new GameRun())
			{
				ToSettings(game);
				string screen = game.Show("tap SettingsController.OnClickTwitter", "wait 0.5");
				Assert.Contains("TwitterAccountFabricAuthorizationView/twitterScreenName [UILabel] " + string.Format(GameRun.Text("SettingsTwitterScreenNameFormat"), name), screen);

				screen = game.Show("tap TwitterAccountFabricAuthorizationView.OnClickDisconnectButton", "wait 0.5");
				Assert.Contains("TwitterAccountFabricAuthorizationView/connectButton", screen);
				Assert.DoesNotContain("twitterScreenName", screen);

				game.Send("tap TwitterAccountFabricAuthorizationView.OnClickConnectButton");
				// The login failure arrives only after the try, so ShowUntil waits for its dialog.
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("SettingsTwitterLoginFailedMessage"));

				screen = game.Show("tap DialogView/okButton", "back", "wait 0.5", "tap SettingsController.OnClickSocialAccountButton", "wait 0.5",
					"tap GooglePlayAccountView.OnClickGoogleLogin", "wait 0.5");
				Assert.DoesNotContain("TwitterAccountFabricAuthorizationView", screen);
				Assert.Contains("GooglePlayAccountView/connectButton", screen);
				Assert.Contains("GooglePlayAccountView/disabledAchievementButton", screen);
				Assert.DoesNotContain("GooglePlayAccountView/disconnectButton", screen);
				Assert.Contains("GET /user_reload", game.ServerLog);
			}
		}

		[Fact]
		public void InquiryListsTheSubjectsAndWritesAMailOnTheChosenOne()
		{
			using (var game = new GameRun())
			{
				ToSettings(game);
				string screen = game.Show("tap SettingsController.OnClickInquiry", "wait 0.5", "tap PreInquiryView.OnClickMail", "wait 0.5");
				foreach (string subject in new[] { "MailAboutCoinError", "MailAboutBug", "MailAboutGeneral" })
					Assert.Contains("InquirySelectOneView/scrollView/scrollView/scrollViewItemPrefab(Clone)/label [UILabel] " + GameRun.Text(subject), screen);
				// A tap without an index takes the first subject, the coin error one. Its subject
				// goes into the mailto link escaped by Uri.EscapeDataString.
				game.Send("tap InquirySelectOneView/scrollView/scrollView/scrollViewItemPrefab(Clone)", "wait 0.5", "quit");

				Assert.Contains("open mailto:" + GameRun.Text("MailAddress") + "?subject=" + Uri.EscapeDataString(GameRun.Text("MailCoinErrorSubject")), game.Exit());
			}
		}

		// What the user sets is kept on the device: it shows again when the screen opens again.
		[Fact]
		public void AppSettingKeepsTheVolumesSwitchesAndPowerSaving()
		{
			const string items = "UI Root/AppSettingController/itemsGrid/";
			using (var game = new GameRun())
			{
				ToSettings(game);
				string screen = game.Show("tap SettingsController.OnClickAppSetting", "wait AppSettingController");
				// The slider value shows with two decimals: 0.5 shows as "0.50".
				Assert.Contains(items + "bgmSliderItemPrefab(Clone)/slider [UISlider] value:0.50", screen);
				// The disabled button of a segmented control is the one chosen. Item limits the
				// search to one item's lines, because several items have the same child names.
				Assert.Contains("segmentedButton/buttons1 [UIButton] button disabled", Item(screen, "AppSettingPowerSavingSwitch"));
				Assert.Contains("switchButton/onBackground", Item(screen, "AppSettingRotationSwitch"));

				// The first toggle is the rotation switch, as the check below shows. Leaving and
				// opening the screen again makes the values come from what was kept, not from the
				// open screen.
				screen = game.Show("input bgmSliderItemPrefab(Clone)/slider 0.8", "tap toggleItemPrefab(Clone)/switchButton", "tap segmentedButton/buttons2",
					"back", "wait SettingsController", "tap SettingsController.OnClickAppSetting", "wait AppSettingController");

				Assert.Contains(items + "bgmSliderItemPrefab(Clone)/slider [UISlider] value:0.80", screen);
				Assert.Contains("segmentedButton/buttons2 [UIButton] button disabled", Item(screen, "AppSettingPowerSavingSwitch"));
				Assert.Contains("switchButton/offBackground", Item(screen, "AppSettingRotationSwitch"));
			}
		}

		[Fact]
		public void UserSettingChangesTheNicknameAndTheStoryName()
		{
			string name = (string)GameRun.Answer("mypage.json")["user"]["name"];
			using (var game = new GameRun())
			{
				ToSettings(game);
				string screen = game.Show("tap SettingsController.OnClickUserSetting", "wait UserSettingController");
				Assert.Contains("UserSettingController/nickName [UIInput] input:" + name, screen);

				screen = game.Show("input UserSettingController/nickName Anzu P", "tap UserSettingController.OnClickChangeNickName", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("ChangeCompletionMessage"), screen);
				// The completion dialog has to be closed before the next input can reach the
				// screen.
				game.Show("tap DialogView/okButton", "input UserSettingController/storyName Producer", "tap UserSettingController.OnClickChangeStoryName", "wait 0.5");

				Assert.Contains("POST /settings/name -> 200", game.ServerLog);
				Assert.Contains("POST /settings/story -> 200", game.ServerLog);
			}
		}

		// The server refuses an empty name; its message shows and nothing is said to be saved.
		[Fact]
		public void UserSettingShowsTheRefusalOfAnEmptyName()
		{
			const string message = "Please enter a nickname.";
			// A status of 1 with app_message is a refusal, and the app shows that message in a
			// dialog.
			using (var game = new GameRun(answer: "settings/name.json", change: _json => { _json["app_status_code"] = 1; _json["app_message"] = message; }))
			{
				ToSettings(game);
				// Nothing after the input's name types an empty nickname.
				game.Show("tap SettingsController.OnClickUserSetting", "wait UserSettingController", "input UserSettingController/nickName ", "tap UserSettingController.OnClickChangeNickName");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + message);

				Assert.DoesNotContain(GameRun.Text("ChangeCompletionMessage"), screen);
			}
		}

		// A screen the server names in its answer to My Page (status 2000): the user lands on it from the title.
		internal static GameRun Redirected(string controller, Action<JsonObject> change = null)
		{
			// Status 2000 with app_controller_name sends the user to that controller instead of My
			// Page. change runs last, so it can override any key.
			return new GameRun(answer: "mypage.json", change: _json =>
			{
				_json["app_status_code"] = 2000;
				_json["app_controller_name"] = controller;
				change?.Invoke(_json);
			});
		}

		internal static string Start(GameRun game, string controller)
		{
			return game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait " + controller);
		}

		// Twin screens. The user's own choice (UTC for the time zone, not the default Tokyo) is applied when the user arrives
		// (AppApplication.OnReceiveUser) and shows checked; the first item is chosen and sent.
		[Theory]
		[InlineData("LanguageController", "lauguageListViewGameObject/languageListItemPrefab(Clone)", "localeNameLabel", "locale", "en", "English", "日本語", "/user/locale.mpac")]
		[InlineData("TimezoneController", "timezoneListViewGameObject/timezoneListItemPrefab(Clone)", "timezoneNameLabel", "timezone", "UTC", "UTC", "Tokyo (UTC+9)", "/user/timezone.mpac")]
		public void LanguageAndTimezoneShowTheUsersChoiceAndSendTheChosenOne(string controller, string item, string label, string key, string value, string shown, string first, string request)
		{
			string list = "UI Root/" + controller + "/" + item + "/";
			using (var game = Redirected(controller, _json => _json["user"][key] = value))
			{
				string screen = Start(game, controller);
				// A row is ticked when its selectLabel line follows its name line directly.
				Assert.Contains(list + label + " [UILabel] " + shown + "\n" + list + "selectLabel", screen);

				screen = game.Show("tap " + item, "tap " + controller + ".OnClickUpdateButton", "wait 0.5");

				Assert.Contains(list + label + " [UILabel] " + first + "\n" + list + "selectLabel", screen);
				Assert.Contains("POST " + request + " -> 200", game.ServerLog);
			}
		}

		// 日本語 chosen in the language picker (named by the Map's settings answer) holds on the screens after it: the character
		// list shows the Japanese texts.
		[Fact]
		public void JapaneseChosenInTheLanguagePickerShowsTheJapaneseTexts()
		{
			// The redirect is set on the Map's settings answer, so tapping Settings lands on the
			// language picker instead of SettingsController.
			using (var game = new GameRun(answer: "settings.json", change: _json => { _json["app_status_code"] = 2000; _json["app_controller_name"] = "LanguageController"; }))
			{
				game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController", "tap MyPageController.OnClickGround",
					"wait MapController", "tap MapController.OnClickSettings", "wait LanguageController", "tap languageListItemPrefab(Clone)",
					"tap LanguageController.OnClickUpdateButton", "wait 0.5", "tap FooterView.OnClickMenu", "wait 0.5");
				string screen = game.Show("tap GlobalMenuView.OnClickCharacter", "wait CharacterListController");

				// The format is taken from the Japanese dictionary, so this line matches only
				// while the Japanese texts are in use.
				Assert.Contains("characterViewModel/HeightWithFormat [UILabel] " + string.Format(GameRun.Text("HeightFormat", "BoysLanguageDictionary_ja.json"), 170), screen);
			}
		}

		// UTC chosen in the time zone picker (named by the Map's settings answer) is still ticked when the picker opens again after
		// My Page, whose answer holds no time zone; Tokyo is chosen back.
		[Fact]
		public void TimezoneChosenInThePickerStaysAfterMyPageAndIsChosenBack()
		{
			const string list = "UI Root/TimezoneController/timezoneListViewGameObject/timezoneListItemPrefab(Clone)/";
			string[] toPicker = { "tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickSettings", "wait TimezoneController" };
			using (var game = new GameRun(answer: "settings.json", change: _json => { _json["app_status_code"] = 2000; _json["app_controller_name"] = "TimezoneController"; }))
			{
				game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController");
				game.Show(toPicker);
				// Row 2 is UTC and row 1 is Tokyo, as the ticks checked below show.
				game.Show("tap timezoneListItemPrefab(Clone)[2]", "tap TimezoneController.OnClickUpdateButton", "wait 0.5",
					"tap FooterView.OnClickMenu", "wait 0.5", "tap GlobalMenuView.OnClickMyPage", "wait MyPageController");
				// The My Page answer holds no time zone, so the tick can only come from the choice
				// already kept.
				string screen = game.Show(toPicker);
				Assert.Contains(list + "timezoneNameLabel [UILabel] UTC\n" + list + "selectLabel", screen);

				screen = game.Show("tap timezoneListItemPrefab(Clone)[1]", "tap TimezoneController.OnClickUpdateButton", "wait 0.5");
				Assert.Contains(list + "timezoneNameLabel [UILabel] Tokyo (UTC+9)\n" + list + "selectLabel", screen);
			}
		}

		// The help menu replaces itself with the detail, which opens the contact view. These screens show no text of their own:
		// each wait and tap fails the Show when its screen or view is not the one shown.
		[Fact]
		public void HelpMenuOpensTheDetailAndTheContactView()
		{
			using (var game = Redirected("HelpMenuController"))
			{
				Start(game, "HelpMenuController");
				// These screens show no text to check. A wait or tap that finds nothing fails the
				// Show, so this one call checks the whole path.
				game.Show("tap HelpMenuController.OnClickDetail", "wait HelpDetailController", "tap HelpDetailController.OnClickDetail", "wait 0.5", "tap ContactView.Close", "wait 0.5");

				// The second close fails with "not found", which shows that the first close took
				// the contact view away.
				Assert.Contains("not found: ContactView.Close", Assert.ThrowsAny<Exception>(() => game.Show("tap ContactView.Close")).Message);
			}
		}

		[Fact]
		public void ContactShowsTheFooterWhoseMenuLeadsToTheMap()
		{
			using (var game = Redirected("ContactController"))
			{
				Start(game, "ContactController");
				string screen = game.Show("tap FooterView.OnClickMenu", "wait 0.5", "tap GlobalMenuView.OnClickGround", "wait MapController");

				Assert.StartsWith("UI Root/MapController/", screen);
			}
		}

		[Fact]
		public void TakeOverByCodeSendsTheCodeAndReloadsTheUser()
		{
			using (var game = new GameRun())
			{
				game.Show("wait TitleController", "tap TitleController.OnClickChange", "wait 0.5", "input TakeOverView/takeOverCode ABCD1234",
					"input TakeOverView/password anzu0401", "tap TakeOverView.OnClickTakeOverbyCodeDone", "wait 0.5");

				// Show with no steps returns the screen as it stands.
				Assert.DoesNotContain("TakeOverView", game.Show());
				Assert.Contains("POST /take_over -> 200", game.ServerLog);
				Assert.Contains("GET /user_reload", game.ServerLog);
			}
		}

		[Fact]
		public void TakeOverByAWrongCodeShowsTheRefusalAndKeepsTheView()
		{
			const string message = "The transfer code or password is wrong.";
			using (var game = new GameRun(answer: "take_over.json", change: _json => { _json["app_status_code"] = 1; _json["app_message"] = message; }))
			{
				game.Show("wait TitleController", "tap TitleController.OnClickChange", "wait 0.5", "input TakeOverView/takeOverCode WRONG000",
					"input TakeOverView/password anzu0401", "tap TakeOverView.OnClickTakeOverbyCodeDone");
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + message);

				// After a refusal the view stays with its input as typed, and the user is not
				// reloaded.
				Assert.Contains("TakeOverView/password [UIInput] input:anzu0401", screen);
				Assert.DoesNotContain("GET /user_reload", game.ServerLog);
			}
		}

		// The title's own utilities: the terms in the browser view, the inquiry, the opening movie and clearing the cache.
		[Fact]
		public void TitleShowsTheTermsTheInquiryTheMovieAndClearsTheCache()
		{
			using (var game = new GameRun())
			{
				string screen = game.Show("wait TitleController", "tap TitleController.OnClickRule", "wait 0.5");
				Assert.Contains("WebView/titleLabel [UILabel] " + GameRun.Text("TitleUserPolicyButtonLabel"), screen);

				screen = game.Show("back", "wait 0.5", "tap TitleController.OnClickInquiry", "wait 0.5", "tap PreInquiryView.OnClickMail", "wait 0.5");
				Assert.DoesNotContain("WebView", screen);
				Assert.Contains("InquirySelectOneView/title [UILabel] " + GameRun.Text("MailSelectSubjectMessage"), screen);

				screen = game.Show("back", "wait 0.5", "tap TitleController.OnClickMovie", "wait 0.5");
				// The movie covers the title, so the title's root is not on the screen while it
				// plays.
				Assert.DoesNotContain("localRootGameObject", screen);

				screen = game.Show("tap TitleController.OnClickClearCache", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("ClearCacheConfirmMessage"), screen);
				screen = game.Show("tap DialogView/okButton", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("ClearCacheEndMessage"), screen);
			}
		}
	}

	/// <summary>A changed app setting is applied to the device at once (AppApplication listens to AppSetting.OnChange).</summary>
	public class AppSettingTests : EngineTest
	{
		[Fact]
		public void ChangedSettingsApplyTheFrameRateAndOrientation()
		{
			// This builds the start scene so that an AppApplication exists and listens to
			// AppSetting.OnChange. Without it, the frame rate and orientation would not change.
			BuildStartScene();
			var setting = new AppSetting();

			// Low power saving sets 20 frames a second and High sets 60, at the moment each value
			// is set.
			setting.PowerSaving = AppSetting.PowerSavingState.Low;
			Assert.Equal(20, UnityEngine.Application.targetFrameRate);
			setting.PowerSaving = AppSetting.PowerSavingState.High;
			Assert.Equal(60, UnityEngine.Application.targetFrameRate);

			setting.ScreenOrientation = UnityEngine.ScreenOrientation.Portrait;
			Assert.Equal(UnityEngine.ScreenOrientation.Portrait, UnityEngine.Screen.orientation);
		}
	}
}
