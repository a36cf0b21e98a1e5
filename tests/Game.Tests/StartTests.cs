/*
 * Starts the game and checks what the title, My Page and the map show for given server answers,
 * among them error, maintenance, update and redirect codes. WithAnswer builds a GameRun whose
 * named answer gets its status code, message and controller name overwritten, one helper for the
 * codes 1, 1000, 1005 and 2000 used below. Each test waits for a controller or a dialog line
 * before asserting, so the checks run on the screen the last step ended on.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start as a user goes through it: the server stand-in and the Player run as processes, and the screen after
	/// the taps shows what the data says.
	/// </summary>
	public class StartTests
	{
		const string TapStart = "tap TitleController.OnClickStart";

		/// <summary>
		/// Message and controller are written even when null, so the answer then holds explicit
		/// null values for them.
		/// </summary>
		static GameRun WithAnswer(string answer, int code, string message = null, string controller = null)
		{
			return new GameRun(answer: answer, change: _json =>
			{
				_json["app_status_code"] = code;
				_json["app_message"] = message;
				_json["app_controller_name"] = controller;
			});
		}

		[Fact]
		public void ReturningUserReachesMyPageWithNameAndPresents()
		{
			// The expected name and present count come from the same answer My Page is loaded
			// with.
			JsonNode myPage = GameRun.Answer("mypage.json");
			using (var game = new GameRun())
			{
				string screen = game.Show("wait TitleController", TapStart, "wait MyPageController");

				Assert.Contains("MyPageController/userName [UILabel] " + (string)myPage["user"]["name"], screen);
				Assert.Contains("MyPageController/presentButton/iconBadge/badgeLabel [UILabel] " + (int)myPage["presents_count"], screen);
			}
		}

		[Fact]
		public void BackOnMyPageAsksToQuitAndOkEndsTheProgram()
		{
			using (var game = new GameRun())
			{
				// Back on My Page shows the quit dialog instead of leaving.
				game.Show("wait TitleController", TapStart, "wait MyPageController", "back");
				game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("AppExitConfirmMessage"));
				game.Send("tap DialogView/okButton");

				// After OK the program's only remaining output is the quit line.
				Assert.Equal("quit", game.Exit().Trim());
			}
		}

		[Fact]
		public void ErrorOnMyPageShowsTheServerMessage()
		{
			const string message = "The producer office is closed today.";
			using (var game = WithAnswer("mypage.json", 1, message))
			{
				game.Show("wait TitleController", TapStart);
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + message);

				Assert.Contains("DialogView/Title [UILabel] " + GameRun.Text("Info"), screen);
			}
		}

		// The title loads the preload answer with a validator that lets every code through and handles them itself.
		[Fact]
		public void MaintenanceOnPreloadShowsItsMessageOnTheTitle()
		{
			const string message = "Maintenance until 15:00.";
			using (var game = WithAnswer("assets/preload.json", 1000, message))
			{
				// Code 1000 on preload shows the maintenance view with the server's text while the
				// title stays.
				string screen = game.ShowUntil("MaintenanceDialogView/message [UILabel] " + message);

				Assert.StartsWith("UI Root/TitleController/", screen);
			}
		}

		[Fact]
		public void ClientUpdateOnPreloadAsksForTheUpdateOnTheTitle()
		{
			// The message of code 1005 is not shown; the dialog uses the localized update texts.
			using (var game = WithAnswer("assets/preload.json", 1005, "https://example.com/store"))
			{
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("UpdateRequiredMessage"));

				Assert.Contains("DialogView/Title [UILabel] " + GameRun.Text("UpdateRequiredTitle"), screen);
				Assert.StartsWith("UI Root/TitleController/", screen);
			}
		}

		// Any other request goes through AppResponseValidator: the program starts again from the splash.
		[Theory]
		[InlineData(1000)]
		[InlineData(1005)]
		public void MaintenanceOrUpdateOnMyPageRelaunchesToSplash(int code)
		{
			using (var game = WithAnswer("mypage.json", code, "Back soon."))
			{
				// These codes restart the program: splash first, then the title again.
				game.Show("wait TitleController", TapStart, "wait SplashController");
				string screen = game.Show("wait TitleController");

				Assert.StartsWith("UI Root/TitleController/", screen);
				// The restarted title shows no dialog from the failed request.
				Assert.DoesNotContain("Dialog", screen);
			}
		}

		[Fact]
		public void RedirectOnMyPageLandsOnTheNamedScreen()
		{
			using (var game = WithAnswer("mypage.json", 2000, controller: "MapController"))
			{
				// Code 2000 lands on the controller the answer names, skipping My Page.
				string screen = game.Show("wait TitleController", TapStart, "wait MapController");

				Assert.StartsWith("UI Root/MapController/", screen);
				Assert.DoesNotContain("MyPageController", screen);
			}
		}

		[Fact]
		public void MapButtonsOpenTheirScreensAndBackReturnsToTheMap()
		{
			// Each pair is a map button suffix, tapped as MapController.OnClick plus the suffix,
			// and the controller it must open.
			var buttons = new[]
			{
				("Boards", "TopicListController"), ("Card", "CardMenuController"), ("Character", "CharacterListController"),
				("Circle", "TeamMenuController"), ("Drefes", "DrefesLeagueTopController"), ("Gacha", "GachaListController"),
				("Live", "LiveListController"), ("Locker", "ItemListController"), ("RevivalEvent", "RevivalEventListController"),
				("SchoolGate", "CharacterListOtherSchoolController"), ("Settings", "SettingsController"),
				("Shop", "ShopSelectController"), ("Story", "StoryTopController"), ("Unit", "UnitCategoryListController"),
			};
			using (var game = new GameRun())
			{
				game.Show("wait TitleController", TapStart, "wait MyPageController", "tap MyPageController.OnClickGround", "wait MapController");
				foreach (var (button, controller) in buttons)
				{
					game.Show("tap MapController.OnClick" + button, "wait " + controller);
					string screen = game.Show("back", "wait MapController");

					Assert.StartsWith("UI Root/MapController/", screen);
					// After back the opened controller must be gone from the dump, not just hidden
					// behind the map.
					Assert.DoesNotContain(controller, screen);
				}
			}
		}

		// The tutorial's stories and the gacha animation run on time: the waits are what their scenes take.
		[Fact]
		public void NewUserGoesThroughTheTutorialToMyPage()
		{
			// The name is read from the new user's My Page answer and typed in, so My Page must
			// end up showing it.
			string name = (string)GameRun.Answer("mypage.json", GameRun.NewUser)["user"]["name"];
			const string next = "tap StoryController.OnClickNext";
			using (var game = new GameRun(GameRun.NewUser))
			{
				game.Show("wait TitleController", TapStart, "wait 3", next, "wait 2.5", next, "wait TutorialSelectUnitController", "wait 2", next, "wait 1",
					"input TutorialInputNameView/nickNameInput " + name, "input TutorialInputNameView/storyNameInput " + name,
					"tap TutorialInputNameView.OnClickSubmit", "wait 3", next, "wait 2.5", next, "wait 1",
					"tap TutorialPopupView/background", "wait 0.5", "tap TutorialPopupView/background", "wait 2.5", next, "wait 1",
					"tap scrollView/scrollViewItemPrefab(Clone)", "wait 1", "tap DialogView/okButton", "wait 3", next, "wait 8");
				// Up to 20 rounds, each a 0.5 second check and a tap with 3.5 seconds more, about
				// 80 seconds at most; if the decide button never shows, the tap below fails.
				for (int i = 0; i < 20 && !game.Show("wait 0.5").Contains("TutorialGachaResultController/decideButton"); i++)
					game.Send("tap TouchScreenView", "wait 3.5");
				string screen = game.Show("tap TutorialGachaResultController.OnClickDecide", "wait MyPageController");

				Assert.Contains("MyPageController/userName [UILabel] " + name, screen);
			}
		}
}
}
