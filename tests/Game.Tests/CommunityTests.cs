/*
 * Drives the running game with GameRun command scripts ("wait", "tap", "input", "back") and checks
 * the screen text it returns and the server request log. Most tests start at the title, reach the
 * Map through ToMap, and open the team or topic screens from there. The others start on a screen
 * that the server names in its My Page answer: Redirected builds that answer and
 * SettingsTests.Start enters it. Expected labels are built from the JSON that GameRun.Answer
 * returns, so the checks follow whatever values those answers hold. Each GameRun is disposed when
 * its test ends, through a using block.
 */
using System;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Circles, friends and topics: Map -> Circle and Boards as a user goes, and the screens a server answer names.
	/// </summary>
	public class CommunityTests
	{
		/// <summary>
		/// Runs the fixed path Title -&gt; My Page -&gt; Map, waiting for each controller before
		/// tapping its button so that no tap lands on a screen still loading. It then runs the
		/// caller's steps and returns the screen text from that second Show. The first Show's text
		/// is discarded, so callers only assert on the state after their own steps.
		/// </summary>
		static string ToMap(GameRun game, params string[] then)
		{
			game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController", "tap MyPageController.OnClickGround", "wait MapController");
			return game.Show(then);
		}

		// A screen the server names in its answer to My Page, with its parameters.
		static GameRun Redirected(string controller, JsonObject parameters = null)
		{
			// Hands SettingsTests.Redirected an editor for the My Page answer that always sets
			// app_controller_params; when no parameters are given, the key is set to a null value
			// rather than left out.
			return SettingsTests.Redirected(controller, _json => _json["app_controller_params"] = parameters);
		}

		/// <summary>
		/// Lists the first two teams of teams.json on the menu, then creates a team. The edit view
		/// is expected to show the name from the same answer's "team" entry, and submitting is
		/// expected to send the create request, the edit fetch and the two updates.
		/// </summary>
		[Fact]
		public void TeamMenuListsTheTeamsAndCreatesOne()
		{
			JsonNode teams = GameRun.Answer("teams.json");
			using (var game = new GameRun())
			{
				string screen = ToMap(game, "tap MapController.OnClickCircle", "wait TeamMenuController");
				Assert.Contains("TeamMenuController/scrollView/scrollView/scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)teams["teams"][0]["name"], screen);
				Assert.Contains("TeamMenuController/scrollView/scrollView/scrollViewItemPrefab(Clone)/Name [UILabel] " + (string)teams["teams"][1]["name"], screen);

				// The half-second wait lets the edit view open before the screen is read; without
				// it the assertion on its name could run too early.
				screen = game.Show("tap TeamMenuController.OnClickCurrent", "tap TeamMenuController.OnClickCreateTeam", "wait 0.5");
				Assert.Contains("TeamEditView/teamViewModel/Name [UILabel] " + (string)teams["team"]["name"], screen);

				screen = game.Show("tap TeamEditView.OnClickSubmit", "wait 0.5");
				// The edit view's absence shows that submit closed it. The "-> 200" suffix pins
				// the status the log records for those requests, while GET /myteam and the edit
				// fetch are matched without one.
				Assert.DoesNotContain("TeamEditView", screen);
				Assert.Contains("GET /myteam", game.ServerLog);
				Assert.Contains("POST /teams -> 200", game.ServerLog);
				Assert.Contains("GET /teams/3/edit", game.ServerLog);
				Assert.Contains("POST /teams/3/update_name -> 200", game.ServerLog);
				Assert.Contains("POST /teams/3/update_introduction -> 200", game.ServerLog);
			}
		}

		// The detail's buttons each send their member or post request; no answer is refused.
		[Fact]
		public void TeamDetailShowsTheTeamAndSendsEachMembersRequest()
		{
			JsonNode team = GameRun.Answer("teams/_.json")["team"];
			using (var game = new GameRun())
			{
				// Tapping the list's item opens the detail, which is expected to show the name and
				// introduction of teams/_.json's team.
				string screen = ToMap(game, "tap MapController.OnClickCircle", "wait TeamMenuController", "tap scrollView/scrollView/scrollViewItemPrefab(Clone)", "wait TeamDetailController");
				Assert.Contains("TeamDetailController/teamViewModel/Name [UILabel] " + (string)team["name"], screen);
				Assert.Contains("TeamDetailController/teamViewModel/Introduction [UILabel] " + (string)team["introduction"], screen);

				foreach (string button in new[] { "Accept", "Reject", "ChangeMaster", "Members", "Join", "Leave", "Update", "TeamPostCreate", "TeamPostList" })
					game.Send("tap TeamDetailController.OnClick" + button);
				screen = game.Show("wait 1");
				// No DialogView means that none of the nine requests raised an error dialog.
				Assert.DoesNotContain("DialogView", screen);
				// The trailing space on the POST entries stops a shorter path from matching a
				// longer one: "POST /team/members/1 " would otherwise also match "POST
				// /team/members/1/accept". The GET entries are pinned by their team_id query
				// instead.
				foreach (string request in new[] { "POST /team/members/1/accept ", "POST /team/members/1/reject ", "POST /team/members/1/change_master ", "GET /team/members?team_id=1",
					"POST /team/members/join_request ", "POST /team/members/1/leave ", "POST /team/members/1 ", "POST /team/posts ", "GET /team/posts?team_id=1" })
					Assert.Contains(request, game.ServerLog);

				// Back from the detail must return to the team menu as the root controller of the
				// UI.
				Assert.StartsWith("UI Root/TeamMenuController/", game.Show("back", "wait TeamMenuController"));
			}
		}

		// The circle screens have no content of their own yet: they open where the server names them.
		[Theory]
		[InlineData("CircleMemberListController")]
		[InlineData("CircleSettingController")]
		public void CircleScreensOpenWhereTheServerNamesThem(string controller)
		{
			// No parameters are passed, so these screens open with app_controller_params set to
			// null.
			using (var game = Redirected(controller))
			{
				string screen = SettingsTests.Start(game, controller);

				// Only the redirect itself is checked: the screen left My Page and raised no
				// dialog.
				Assert.DoesNotContain("MyPageController", screen);
				Assert.DoesNotContain("DialogView", screen);
			}
		}

		[Fact]
		public void FriendListShowsItsItemsAndItsFooterLeadsToTheMap()
		{
			using (var game = Redirected("FriendListController"))
			{
				string screen = SettingsTests.Start(game, "FriendListController");
				// The list is expected to hold exactly labels 1 to 6 as its item texts,
				// independent of any answer file.
				for (int i = 1; i <= 6; i++)
					Assert.Contains("FriendListController/mScrollView/scrollView/scrollViewItemPrefab(Clone)/ItemLabel [UILabel] " + i, screen);

				// The footer's menu opens the global menu, whose Ground button must reach the Map,
				// the same target as My Page's OnClickGround.
				screen = game.Show("tap FooterView.OnClickMenu", "wait 0.5", "tap GlobalMenuView.OnClickGround", "wait MapController");
				Assert.StartsWith("UI Root/MapController/", screen);
			}
		}

		[Fact]
		public void TopicListShowsTheThreadsOfEachTypeAndOpensOne()
		{
			JsonNode topics = GameRun.Answer("topics.json");
			// Common path of a general list item's topic labels; title and latest post text are
			// appended to it.
			const string item = "generalTopicListView/scrollView/scrollView/scrollViewItemPrefab(Clone)/topicViewModel/";
			using (var game = new GameRun())
			{
				string screen = ToMap(game, "tap MapController.OnClickBoards", "wait TopicListController");
				Assert.Contains(item + "title [UILabel] " + (string)topics["topics"][0]["topic_title"]["name"], screen);
				Assert.Contains(item + "latestPostText [UILabel] " + (string)topics["topics"][1]["latest_post_text"], screen);
				// A topic without posts is expected to show the localized TopicNoPostYetMessage in
				// place of a latest post text. GameRun.Text reads that text, so the check follows
				// the localization.
				Assert.Contains(item + "latestPostText [UILabel] " + GameRun.Text("TopicNoPostYetMessage"), screen);

				// Switching to the character type must replace the general list with the character
				// list and fetch the list with topic_type_id=2.
				screen = game.Show("tap TopicTypeNavigatorMenu.OnClickCharacter", "wait 0.5");
				Assert.Contains("characterTopicListView/scrollView/scrollView/scrollViewItemPrefab(Clone)/topicViewModel/title [UILabel] "
					+ (string)GameRun.Answer("topics/topic_type_id=2.json")["topics"][1]["topic_title"]["name"], screen);
				Assert.DoesNotContain("generalTopicListView/", screen);
				Assert.Contains("GET /topics?topic_type_id=2", game.ServerLog);

				screen = game.Show("tap characterTopicListView/scrollView/scrollView/scrollViewItemPrefab(Clone)", "wait TopicDetailController");
				// The header is compared with the first topic of topics.json, even though the
				// tapped item came from the type 2 list.
				Assert.Contains("TopicDetailController/header [UILabel] " + (string)topics["topics"][0]["topic_title"]["name"], screen);
				Assert.StartsWith("UI Root/TopicListController/", game.Show("back", "wait TopicListController"));
			}
		}

		/// <summary>
		/// Opens the first general topic's detail from the Map; the two detail tests start from
		/// here.
		/// </summary>
		static string ToTopic(GameRun game)
		{
			return ToMap(game, "tap MapController.OnClickBoards", "wait TopicListController", "tap generalTopicListView/scrollView/scrollView/scrollViewItemPrefab(Clone)", "wait TopicDetailController");
		}

		// An empty post cannot be sent (its button is off); a written one is confirmed and sent. The user's own post is
		// deleted in the edit mode.
		[Fact]
		public void TopicDetailPostsAMessageAndDeletesTheUsersOwn()
		{
			JsonNode detail = GameRun.Answer("topics/_.json");
			using (var game = new GameRun())
			{
				string screen = ToTopic(game);
				// The answer's second post is expected in the user's own post prefab and its first
				// post in a friend's.
				Assert.Contains("myPostScrollViewItemPrefab(Clone)/postViewModel/PostText [UILabel] " + (string)detail["posts"][1]["post_text"], screen);
				Assert.Contains("friendPostScrollViewItemPrefab(Clone)/postViewModel/PostText [UILabel] " + (string)detail["posts"][0]["post_text"], screen);

				screen = game.Show("tap TopicDetailController.OnClickPost", "wait 0.5");
				// Before anything is typed, the submit button must be disabled.
				Assert.Contains("InputPostView/submitButton [UIButton] button disabled", screen);
				// the typed text reaches the view as the prefab wires it: the input's change calls OnValueChanged
				screen = game.Show("input InputPostView/stringInput Me too!", "tap InputPostView.OnValueChanged", "tap InputPostView.OnClickPost", "wait 0.5");
				Assert.Contains("InputPostView/submitButton [UIButton] button enabled", screen);
				// The confirm dialog echoes the typed text before anything is sent.
				Assert.Contains("postConfirmDialogPrefab/Message [UILabel] Me too!", screen);

				// OK in the confirm dialog sends POST /posts and closes the input view.
				screen = game.Show("tap postConfirmDialogPrefabLayer/postConfirmDialogPrefab/okButton", "wait 0.5");
				Assert.DoesNotContain("InputPostView", screen);
				Assert.Contains("POST /posts -> 200", game.ServerLog);

				screen = game.Show("tap editModeButton", "wait 0.5");
				// Edit mode shows itself by relabelling its button with the localized
				// TopicPostEditDoneButton text.
				Assert.Contains("editModeButton/label [UILabel] " + GameRun.Text("TopicPostEditDoneButton"), screen);
				game.Show("tap myPostScrollViewItemPrefab(Clone)/PostScrollViewItem.OnClickDeleteButton", "wait 0.5", "tap PostDeleteConfirmDialogView.OnClickDelete", "wait 0.5");
				// The delete path carries the id of the post that was shown as the user's own,
				// read from the answer as an int.
				Assert.Contains("POST /posts/" + (int)detail["posts"][1]["id"] + "/delete -> 200", game.ServerLog);
			}
		}

		// The first thread has no previous one: its button is off and asks nothing; the last has no next one.
		[Fact]
		public void TopicDetailMovesToThePreviousAndNextThreads()
		{
			string name = (string)GameRun.Answer("topics.json")["topics"][0]["topic_title"]["name"];
			using (var game = new GameRun())
			{
				string screen = ToTopic(game);
				// The opened thread's header carries the topic name with " - 2".
				Assert.Contains("TopicDetailController/header [UILabel] " + name + " - 2", screen);

				screen = game.Show("tap TopicDetailController.OnClickPreviousThread", "wait 0.5");
				// The "\n" after the name pins the end of the label, so a header that still ends
				// in " - 2" or another suffix does not match.
				Assert.Contains("TopicDetailController/header [UILabel] " + name + "\n", screen);
				// With no earlier thread, the previous button is expected to show the gray sprite.
				Assert.Contains("TopicDetailController/previousThreadButton [UISprite] sprite:9s_btn_square_gray", screen);
				game.Show("tap TopicDetailController.OnClickPreviousThread", "wait 0.5");
				// Assert.Single over the log's lines proves that the second tap, made on the gray
				// button, sent no further previous_thread request.
				Assert.Single(game.ServerLog.Split('\n'), _line => _line.Contains("/previous_thread"));

				// Next works the same way: after one move the header ends in " - 3" and the button
				// turns gray.
				screen = game.Show("tap TopicDetailController.OnClickNextThread", "wait 0.5");
				Assert.Contains("TopicDetailController/header [UILabel] " + name + " - 3", screen);
				Assert.Contains("TopicDetailController/nextThreadButton [UISprite] sprite:9s_btn_square_gray", screen);
				game.Show("tap TopicDetailController.OnClickNextThread", "wait 0.5");
				// The second tap on the gray next button must leave exactly one next_thread
				// request in the log.
				Assert.Single(game.ServerLog.Split('\n'), _line => _line.Contains("/next_thread"));
			}
		}

		// The older topic screen, named by the server with its topic: the posts, and the post view's refusal of an empty text.
		[Fact]
		public void TopicShowsThePostsAndPostsOnlyAWrittenMessage()
		{
			JsonNode detail = GameRun.Answer("topics/_.json");
			// DeepClone is needed because a JsonNode that already has a parent cannot be added to
			// another object; the copy of topics.json's first topic becomes the "Topic" parameter.
			var parameters = new JsonObject { ["Topic"] = GameRun.Answer("topics.json")["topics"][0].DeepClone() };
			using (var game = Redirected("TopicController", parameters))
			{
				string screen = SettingsTests.Start(game, "TopicController");
				Assert.Contains("TopicController/scrollView/scrollView/scrollViewItemPrefab(Clone)/PostText [UILabel] " + (string)detail["posts"][0]["post_text"], screen);

				// Tapping post with nothing typed is expected to leave the button disabled, keep
				// the localized placeholder shown and open no dialog.
				screen = game.Show("tap TopicController.OnClickPost", "wait 0.5", "tap TopicPostView.OnClickPost", "wait 0.5");
				Assert.Contains("TopicPostView/postButton [UIButton] button disabled", screen);
				Assert.Contains("TopicPostView/placeHolder [UILabel] " + GameRun.Text("TopicPostPlaceHolderText"), screen);
				Assert.DoesNotContain("DialogView", screen);

				// After input and OnValueChanged, the post goes through a DialogView that shows
				// the text, and only its OK sends POST /posts.
				screen = game.Show("input TopicPostView/postInput Hello!", "tap TopicPostView.OnValueChanged", "tap TopicPostView.OnClickPost", "wait 0.5");
				Assert.Contains("DialogView/Message [UILabel] Hello!", screen);
				game.Show("tap DialogView/okButton", "wait 0.5");
				Assert.Contains("POST /posts -> 200", game.ServerLog);
			}
		}
	}
}
