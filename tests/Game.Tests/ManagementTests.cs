using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Management (training), as a user reaches it: My Page names a finished training, its result shows, and a touch leads to
	/// the management top, from which the plan, the card picker, the journal and its lists open.
	/// </summary>
	public class ManagementTests
	{
		/// <summary>
		/// Prefix of every management top line in the screen dump; the asserts below append the
		/// view path to it.
		/// </summary>
		const string Top = "UI Root/ManagementTopController/";

		// My Page's answer names finished training 1, in a copy (with other answers changed too); the returning user's own
		// My Page stays as it is.
		static DataCopy WithFinishedTraining(params (string, Action<JsonObject>)[] changes)
		{
			// Slot 0 holds the My Page change and the caller's changes follow from index 1.
			// DataCopy applies them in array order.
			var all = new (string, Action<JsonObject>)[changes.Length + 1];
			// An array with the single id 1, which names training 1 as finished.
			all[0] = ("mypage.json", _json => _json["finished_management_ids"] = new JsonArray(1));
			changes.CopyTo(all, 1);
			return new DataCopy(all);
		}

		// Title -> My Page -> the result of the finished training -> its unlock message -> touch -> the top
		static string ToTop(GameRun game)
		{
			game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait ManagementResultController");
			// The unlock dialog comes after the result screen. Its ok button is awaited rather
			// than a fixed time, so the tap below lands on it.
			game.ShowUntil("DialogView/okButton");
			// The half second lets the dialog close before the touch screen is tapped.
			return game.Show("tap DialogView/okButton", "wait 0.5", "tap TouchScreenView", "wait ManagementTopController");
		}

		// My Page starts the result of the finished training; a touch leads to the top, where a plan in training shows its
		// training, a locked one its condition, and the finished one plays its result again.
		[Fact]
		public void MyPageShowsTheFinishedTrainingsResultAndTheTopItsPlans()
		{
			// Expected texts come from the same answers the game is served, so the test follows
			// the data.
			JsonNode result = GameRun.Answer("management/result.json");
			JsonNode top = GameRun.Answer("management/top.json");
			using (var data = WithFinishedTraining())
			using (var game = new GameRun(data.Folder))
			{
				game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait ManagementResultController");
				// Waiting for the first unlock message means the result labels checked below are
				// already drawn.
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + (string)result["unlock_messages"][0]);
				Assert.Contains("ManagementResultController/resultPanel/gotExp [UILabel] +" + (int)result["got_user_exp"], screen);
				Assert.Contains("ManagementResultController/activityViewModel/Name [UILabel] " + (string)result["management_activity"]["name"], screen);
				Assert.Contains("ManagementResultController/cardViewModel/Name [UILabel] " + (string)result["user_card"]["name"], screen);
				// The love point shows with a plus sign in parentheses; for example, 5 gives
				// "(+5)".
				Assert.Contains("ManagementResultController/addedLovePoint [UILabel] (+" + (int)result["added_love_point"] + ")", screen);
				Assert.Contains("DialogView/Title [UILabel] " + GameRun.Text("Management"), screen);

				screen = game.Show("tap DialogView/okButton", "wait 0.5", "tap TouchScreenView", "wait ManagementTopController");
				Assert.Contains(Top + "statusLabel [UILabel] " + (string)top["management_activities"][0]["text_map"]["normal_status"], screen);
				// Plan buttons count from 0. Plan 3 is locked and plan 2 is open.
				Assert.Contains(Top + "planButtons3/lockSprite", screen);
				Assert.DoesNotContain(Top + "planButtons2/lockSprite", screen);

				screen = game.Show("tap planButtons1/ManagementPlanButton.OnClickManagement", "wait 0.5");
				Assert.Contains(Top + "statusLabel [UILabel] " + (string)top["management_activities"][1]["text_map"]["normal_status"], screen);

				screen = game.Show("tap planButtons3/ManagementPlanButton.OnClickManagement", "wait 0.5");
				// The locked plan's condition is read under the key "4" of the map, not under the
				// button's index.
				Assert.Contains("ManagementUnlockConditionView/conditionLabel [UILabel] " + (string)top["required_action_to_unlock_map"]["4"], screen);

				// Plan 0 is the finished training, and OnClickFinish plays its result again.
				game.Show("back", "wait 0.5", "tap planButtons0/ManagementPlanButton.OnClickManagement", "tap ManagementTopController.OnClickFinish");
				game.ShowUntil("ManagementResultPlayerView/window/messageLabelPrefab(Clone) [UILabel] " + (string)result["management_result_actions"][0]["message"]);
				// Two taps of the player's button lead back to the result controller.
				screen = game.Show("tap ManagementResultPlayerView.OnClickButton", "wait 0.5", "tap ManagementResultPlayerView.OnClickButton", "wait ManagementResultController");

				Assert.StartsWith("UI Root/ManagementResultController/", screen);
			}
		}

		// The tap on that card in the card picker's list, as the picker shows its cards in its own order.
		static string TapCard(string screen, JsonNode card)
		{
			// Item indices in a tap command count from 1, while names[] counts from 0, hence n +
			// 1.
			const string item = "cardListView/exScrollView/scrollView/scrollViewItemPrefab(Clone)";
			var names = Array.FindAll(screen.Split('\n'), _line => _line.Contains(item + "/FullName [UILabel] "));
			// A name line ends in "[title]name"; for example, title T and name N give "[T]N". The
			// picker's order can differ from the answer's, so the index is taken from the shown
			// lines.
			int n = Array.FindIndex(names, _line => _line.EndsWith("[" + (string)card["title"] + "]" + (string)card["name"]));
			// A card missing from the picker fails here with the whole screen, instead of as a tap
			// that goes nowhere.
			Assert.True(n >= 0, "the card picker shows no " + card["name"] + ":\n" + screen);
			return "tap " + item + "[" + (n + 1) + "]";
		}

		// The plan refuses to start without a card; the card picker's card is then trained and the top opens again.
		[Fact]
		public void PlanAsksForACardThenTrainsThePickedOne()
		{
			JsonNode plan = GameRun.Answer("management/plan.json");
			using (var data = WithFinishedTraining())
			using (var game = new GameRun(data.Folder))
			{
				ToTop(game);
				string screen = game.Show("tap planButtons2/ManagementPlanButton.OnClickManagement", "wait ManagementPlanController");
				// Button planButtons2 shows activity 1 of the plan answer; the two indices differ.
				Assert.Contains("ManagementPlanController/scrollView/scrollViewItemPrefab(Clone)/managementActivityViewModel/Name [UILabel] " + (string)plan["management_activities"][1]["name"], screen);

				screen = game.Show("tap ManagementPlanController.OnClickExecute", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] " + GameRun.Text("ManagementSelectCardMessage"), screen);

				screen = game.Show("tap DialogView/okButton", "tap ManagementPlanController.OnClickChangeCard", "wait 0.5");
				screen = game.Show(TapCard(screen, plan["user_cards"][0]), "wait 0.5");
				Assert.Contains("ManagementPlanController/cardViewModel/Name [UILabel] " + (string)plan["user_cards"][0]["name"], screen);
				// RatioFormat is filled with card 301's love point and its maximum from the two
				// maps.
				Assert.Contains("ManagementPlanController/cardLoveRatio [UILabel] " + string.Format(GameRun.Text("RatioFormat"), (int)plan["card_id_love_point_map"]["301"], (int)plan["card_id_max_love_point_map"]["301"]), screen);
				// The picker has closed after the pick.
				Assert.DoesNotContain("ManagementSelectCardController", screen);

				game.Show("tap ManagementPlanController.OnClickExecute", "wait ManagementTopController");
				// The execute request reached the server and was answered with 200.
				Assert.Contains("POST /management/execute -> 200", game.ServerLog);
			}
		}

		// A card whose character trains elsewhere is refused.
		[Fact]
		public void PlanRefusesACharacterAlreadyInTraining()
		{
			// Characters 1 to 3 are marked as in training. The test expects the plan answer's
			// first card to belong to one of them.
			using (var data = WithFinishedTraining(("management/plan.json", _json => _json["current_management_character_ids"] = new JsonArray(1, 2, 3))))
			using (var game = new GameRun(data.Folder))
			{
				ToTop(game);
				string picker = game.Show("tap planButtons2/ManagementPlanButton.OnClickManagement", "wait ManagementPlanController", "tap ManagementPlanController.OnClickChangeCard", "wait 0.5");
				// Send rather than Show, because the refusal dialog is awaited by text just below.
				game.Send(TapCard(picker, GameRun.Answer("management/plan.json")["user_cards"][0]));
				string screen = game.ShowUntil("DialogView/Message [UILabel] " + GameRun.Text("ManagementSameCharacterMessage"));

				// The refused card is never set on the plan.
				Assert.DoesNotContain("ManagementPlanController/cardViewModel/Name", screen);
			}
		}

		// The journal counts the trainings and opens the activity list and the story list, locked items included; the
		// story list's switch asks for the locked ones only.
		[Fact]
		public void JournalOpensTheActivityListAndTheStoryList()
		{
			JsonNode top = GameRun.Answer("management/top.json");
			JsonNode stories = GameRun.Answer("management/stories.json");
			using (var data = WithFinishedTraining())
			using (var game = new GameRun(data.Folder))
			{
				ToTop(game);
				string screen = game.Show("tap ManagementTopController.OnClickJournal", "wait 0.5");
				Assert.Contains("ManagementJournalView/countLabel [UILabel] " + string.Format(GameRun.Text("CountFormat"), (int)top["total_managed_count"]), screen);
				Assert.Contains("ManagementJournalView/characterForListViewModels0/Name [UILabel] " + (string)top["characters"][0]["name"], screen);

				screen = game.Show("tap ManagementJournalView.OnClickActivityListButton", "wait ManagementActivityListController");
				Assert.Contains("scrollView/scrollViewItemPrefab(Clone)/managementActivityViewModel/Name [UILabel] " + (string)top["management_activities"][0]["name"], screen);
				// Activity 2 is listed with the locked item prefab.
				Assert.Contains("scrollView/lockedScrollViewItemPrefab(Clone)/managementActivityViewModel/Name [UILabel] " + (string)top["management_activities"][2]["name"], screen);

				// The journal is a view of the top, so after back it is opened again from there.
				screen = game.Show("back", "wait ManagementTopController", "tap ManagementTopController.OnClickJournal", "wait 0.5",
					"tap ManagementJournalView.OnClickStoryListButton", "wait ManagementStoryListController");
				const string storyTitle = "scrollView/scrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] ";
				Assert.Contains(storyTitle + (string)stories["stories"][0]["title"], screen);
				Assert.Contains("scrollView/lockedScrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + (string)stories["stories"][2]["title"], screen);

				screen = game.Show("tap SwitchButton.Switch", "wait 0.5");
				Assert.DoesNotContain(storyTitle + (string)stories["stories"][0]["title"], screen);
				// After the switch, only locked stories remain: story 0 is gone and story 2 shows
				// in the locked prefab.
				Assert.Contains(storyTitle.Replace("/scrollViewItemPrefab", "/lockedScrollViewItemPrefab") + (string)stories["stories"][2]["title"], screen);
				Assert.Contains("GET /management/stories?locked_only=true", game.ServerLog);
			}
		}
	}

	/// <summary>A copy of the returning user's data folder with some answers changed; deleted on Dispose.</summary>
	public sealed class DataCopy : IDisposable
	{
		/// <summary>
		/// A new GUID per instance ("N" gives 32 hex digits with no dashes), so tests running at
		/// once never share a folder.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));

		public DataCopy(params (string file, Action<JsonObject> change)[] changes)
		{
			// Every file of the returning user is copied, subfolders included, before any change
			// is made.
			foreach (string file in Directory.GetFiles(GameRun.ReturningUser, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(Folder, Path.GetRelativePath(GameRun.ReturningUser, file));
				// Creates nested folders as needed, and does nothing for a folder that already
				// exists.
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				// Without overwrite, File.Copy throws if the target exists; the folder is new, so
				// no target does.
				File.Copy(file, target);
			}
			foreach (var (file, change) in changes)
			{
				// Each change works on the answer as read with the copy's folder. Two changes to
				// one file therefore add up, the later one seeing the earlier.
				JsonObject json = GameRun.Answer(file, Folder).AsObject();
				change(json);
				// Written back as compact JSON under the same relative path.
				File.WriteAllText(Path.Combine(Folder, file), json.ToJsonString());
			}
		}

		public void Dispose()
		{
			// Recursive delete. An IOException, such as from a file still in use, leaves the
			// folder behind rather than failing the test; other exceptions still propagate.
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
