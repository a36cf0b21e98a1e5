/*
 * Drives the Player as a separate process through text commands, with one GameRun per test. The
 * tests move from the title to the story top and into its lists, and compare the printed screen
 * with the answer files read by GameRun.Answer. ToStoryTop, FromStoryTop and Open build the
 * command paths. OpenChapter and ReadThrough cover opening a chapter and reading a story to its
 * end. Some tests start GameRun on a copied data folder in which one answer file is changed, so
 * the same screens show a different state. Every check depends on the labels and the paths in the
 * dump matching the JSON.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Story browsing and the story player as a user goes: Title -> My Page -> Map -> Story, the lists, and a story read
	/// through on the server stand-in's story data.
	/// </summary>
	public class StoryTests
	{
		/// <summary>
		/// Each tap needs the screen that the wait before it has confirmed, so the order matters.
		/// </summary>
		static readonly string[] ToStoryTop = { "wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController",
			"tap MyPageController.OnClickGround", "wait MapController", "tap MapController.OnClickStory", "wait StoryTopController" };

		static string[] FromStoryTop(params string[] commands)
		{
			return ToStoryTop.Concat(commands).ToArray();
		}

		// From the program's start, the screen that a button of the story top opens.
		static string Open(GameRun game, string button, string controller)
		{
			// For example, Open(game, "Still", "StoryStillCharacterListController") sends the
			// seven commands above, then "tap StoryTopController.OnClickStill" and "wait
			// StoryStillCharacterListController", and returns the screen printed after them.
			return game.Show(FromStoryTop("tap StoryTopController.OnClick" + button, "wait " + controller));
		}

		static string Name(JsonNode node, string key = "name")
		{
			return (string)node[key];
		}

		static string Text(string key, params object[] values)
		{
			// The English text for the key is used as the format string, with values filling its
			// placeholders.
			return string.Format(GameRun.Text(key), values);
		}

		// The story list that a tap on a chapter list opens, showing the chapter's name.
		static string OpenChapter(GameRun game, JsonNode chapter)
		{
			string screen = game.Show("tap ChapterButton.OnClickChapter", "wait StoryListController");
			Assert.Contains("StoryListView/title [UILabel] " + Name(chapter["chapter"]), screen);
			return screen;
		}

		// Taps next at each message of the story once it is shown in full.
		static void ReadThrough(GameRun game, JsonNode story)
		{
			// For each paragraph in order, waits until its text appears and taps next, so the last
			// tap ends the story.
			foreach (JsonNode paragraph in story["paragraphs"].AsArray())
			{
				game.ShowUntil("messageLabel [UILabel] " + Name(paragraph["message"], "text"));
				game.Send("tap StoryController.OnClickNext");
			}
		}

		[Fact]
		public void StoryTopOpensTheLatestReadStoryWithItsDetail()
		{
			JsonNode detail = GameRun.Answer("stories/5.json"), story = detail["story"];
			using (var game = new GameRun())
			{
				Open(game, "LatestReadedStory", "StoryListController");
				// The detail view loads after the list, so the test polls until the title and
				// subtitle appear.
				string screen = game.ShowUntil("StoryDetailView/Title [UILabel] " + Name(story, "title") + " " + Name(story, "sub_title"));

				Assert.Contains("StoryListView/title [UILabel] " + Name(story["chapter"]), screen);
				Assert.Contains("storyWriterViewModel/Name [UILabel] " + Name(detail["writer"]), screen);
				foreach (JsonNode character in detail["characters"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/Name [UILabel] " + Name(character), screen);
				// The first back closes the detail view, and the second returns to the story top.
				game.Show("back", "wait 1");
				Assert.StartsWith("UI Root/StoryTopController/", game.Show("back", "wait StoryTopController"));
			}
		}

		[Fact]
		public void LatestReadButtonIsOffWithoutAReadStory()
		{
			// In the copied data, top.json has latest_readed_story set to null, so the story top
			// has no read story to open.
			using (var game = new GameRun(answer: "stories/top.json", change: _top => _top["latest_readed_story"] = null))
			{
				string screen = game.Show(ToStoryTop);

				Assert.Contains("StoryTopController/latestReadedStoryButton [UIButton] button disabled", screen);
				Assert.Contains("latestReadedStoryButtonSprite [UISprite] sprite:icon_story_lastread_inactive", screen);
			}
		}

		// A chapter the user has not reached (no user chapter) is not listed.
		[Fact]
		public void MainChapterListShowsTheReachedChaptersByPartAndOpensOne()
		{
			JsonNode list = GameRun.Answer("chapters/search_type_id=1.json"), chapter = GameRun.Answer("chapters/3.json");
			using (var game = new GameRun())
			{
				string screen = Open(game, "ChapterMain", "StoryChapterMainListController");

				foreach (JsonNode category in list["chapter_categories"].AsArray())
					Assert.Contains("chapterCategoryViewModel/Name [UILabel] " + Name(category), screen);
				// Chapter ids that have a user chapter, i.e. the chapters the user has reached.
				var reached = list["user_chapters"].AsArray().Select(_user => (int)_user["chapter_id"]).ToList();
				foreach (JsonNode each in list["chapters"].AsArray())
					Assert.Equal(reached.Contains((int)each["id"]), screen.Contains("chapterViewModel/Name [UILabel] " + Name(each) + "\n"));
				screen = OpenChapter(game, chapter);
				Assert.Contains("scrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + Name(chapter["stories"][0], "title"), screen);
				// The chapter's next unlock story appears in the locked item prefab.
				Assert.Contains("lockedScrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + Name(chapter["next_unlock_story"], "title"), screen);
				Assert.StartsWith("UI Root/StoryChapterMainListController/", game.Show("back", "wait StoryChapterMainListController"));
			}
		}

		[Fact]
		public void ReleasingALockedStoryWithATicketShowsItUnlocked()
		{
			JsonNode locked = GameRun.Answer("chapters/3.json")["next_unlock_story"];
			using (var game = new GameRun())
			{
				// Opens chapter 3's story list and taps read, which brings up the release
				// confirmation for the locked story.
				game.Show(FromStoryTop("tap StoryTopController.OnClickChapterMain", "wait StoryChapterMainListController",
					"tap ChapterButton.OnClickChapter", "wait StoryListController", "tap StoryScrollViewItem.OnClickRead"));
				game.ShowUntil("DialogView/Message [UILabel] " + Text("StoryReleaseConfirmMessage"));
				game.Send("tap DialogView/okButton");

				// After OK the unlock view names the story that chapter 3 gives as
				// next_unlock_story.
				game.ShowUntil("UnlockStoryView/Description [LocalizedLabel] " + Text("UnlockMainStoryByTicketMessage", Name(locked, "title"), Name(locked, "sub_title")));
			}
		}

		[Fact]
		public void CharacterChaptersOpenAStoryListWhoseLockedStoryNeedsATicket()
		{
			JsonNode list = GameRun.Answer("chapters/search_type_id=3.json"), chapter = GameRun.Answer("chapters/22.json");
			using (var game = new GameRun())
			{
				string screen = Open(game, "ChapterCharacter", "StoryChapterCharacterController");

				foreach (JsonNode each in list["chapters"].AsArray())
					Assert.Contains("chapterViewModel/Name [UILabel] " + Name(each), screen);
				screen = OpenChapter(game, chapter);
				// With zero tickets, tapping read brings up a hint dialog that has no cancel
				// button.
				Assert.Contains("StoryListController/storyReleaseTicketCount [UILabel] 0", screen);
				game.Send("tap StoryScrollViewItem.OnClickRead");
				screen = game.ShowUntil("DialogView/Message [UILabel] " + Text("StoryReleaseHintLabel"));
				Assert.DoesNotContain("DialogView/cancelButton", screen);
			}
		}

		[Fact]
		public void EventChaptersShowTheLatestEventItsAnnouncementAndItsStories()
		{
			JsonNode chapter = GameRun.Answer("chapters/11.json")["chapter"], announce = GameRun.Answer("event_announces/1.json")["event_announce"];
			// The script expected later is read.json of the second story listed in chapter 12.
			JsonNode second = GameRun.Answer("chapters/12.json"), read = GameRun.Answer("stories/" + (int)second["stories"][1]["id"] + "/read.json")["story"];
			using (var game = new GameRun())
			{
				string screen = Open(game, "ChapterEvent", "StoryChapterEventListController");

				Assert.Contains("currentChapterViewModel/Name [UILabel] " + Name(chapter), screen);
				// The first unit in chapters/event_and_gacha.json is shown as the current
				// chapter's first unit.
				Assert.Contains("currentChaptersUnitViewModels0/Name [UILabel] " + Name(GameRun.Answer("chapters/event_and_gacha.json")["units"][0]), screen);
				Assert.Contains("StoryChapterEventListController/eventAnnounceButton [UIButton] button enabled", screen);
				screen = game.Show("tap StoryChapterEventListController.OnClickEventAnnounce", "wait EventAnnounceController");
				Assert.Contains("EventAnnounceController/eventTitle [UILabel] " + Name(announce), screen);
				screen = game.Show("back", "wait StoryChapterEventListController", "tap StoryChapterEventListController.OnClickReadStory", "wait StoryListController");
				Assert.Contains("StoryListView/title [UILabel] " + Name(chapter), screen);

				// the next chapter of the list: its stories, the second read to its end
				screen = game.Show("back", "wait StoryChapterEventListController", "tap ArrowButton.OnClickRight", "wait 1",
					"tap StoryChapterEventListController.OnClickReadStory", "wait StoryListController");
				Assert.Contains("StoryListView/title [UILabel] " + Name(second["chapter"]), screen);
				foreach (JsonNode story in second["stories"].AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/storyViewModel/Title [UILabel] " + Name(story, "title"), screen);
				// The item tapped here must open second["stories"][1], whose script ReadThrough
				// expects.
				game.Send("tap scrollViewItemPrefab(Clone)[2]/StoryScrollViewItem.OnClickRead");
				ReadThrough(game, read);
				// When the story ends, the list of the same chapter is shown again.
				game.ShowUntil("StoryListView/title [UILabel] " + Name(second["chapter"]));
			}
		}

		[Fact]
		public void FavouritesListTheMarkedStoriesAndOneIsUnmarked()
		{
			JsonNode favourites = GameRun.Answer("stories/search/favorite_only=true.json");
			using (var game = new GameRun())
			{
				string screen = Open(game, "Favorite", "StoryFavoriteListController");

				foreach (JsonNode story in favourites["stories"].AsArray())
					Assert.Contains("storyViewModel/Title [UILabel] " + Name(story, "title"), screen);
				// Every listed story starts marked, so no inactive favourite sprite is shown yet.
				Assert.DoesNotContain("favoriteButton [UISprite] sprite:btn_favo_inactive", screen);
				game.Send("tap StoryScrollViewItem.OnClickFavorite");
				game.ShowUntil("favoriteButton [UISprite] sprite:btn_favo_inactive");
			}
		}

		[Fact]
		public void SearchShowsTheFoundStoriesAndUnlocksOneWithATicket()
		{
			JsonNode found = GameRun.Answer("stories/search.json")["stories"];
			// The last story found is the locked one whose unlock message is checked.
			JsonNode locked = found.AsArray().Last();
			using (var game = new GameRun())
			{
				game.Show(FromStoryTop("tap StorySearchRequestCreator.ShowFilteringView"));
				// The filtering view is ready once its cast label is shown; it is then submitted
				// as it is.
				game.ShowUntil("characterMultiTypePrefab(Clone)/filteringName [UILabel] " + Text("StoryCast"));
				string screen = game.Show("tap FilteringView.OnSubmit", "wait StoryFilteringController");

				Assert.Contains("StoryListView/title [UILabel] " + Text("StoryFindResult"), screen);
				foreach (JsonNode story in found.AsArray())
					Assert.Contains("storyViewModel/Title [UILabel] " + Name(story, "title"), screen);
				game.Send("tap StoryScrollViewItem.OnClickRead");
				game.ShowUntil("DialogView/Message [UILabel] " + Text("StoryReleaseConfirmMessage"));
				game.Send("tap DialogView/okButton");
				game.ShowUntil("UnlockStoryView/Description [LocalizedLabel] " + Text("UnlockCharacterStoryByTicketMessage", Name(locked, "title"), Name(locked, "sub_title")));
			}
		}

		[Fact]
		public void StillsListTheCharactersWithStills()
		{
			JsonNode characters = GameRun.Answer("stills/characters.json")["characters"];
			using (var game = new GameRun())
			{
				string screen = Open(game, "Still", "StoryStillCharacterListController");

				foreach (JsonNode character in characters.AsArray())
					Assert.Contains("scrollViewItemPrefab(Clone)/viewModel/Name [UILabel] " + Name(character), screen);
				Assert.StartsWith("UI Root/StoryTopController/", game.Show("back", "wait StoryTopController"));
			}
		}

		// Narration shows no speaker; the previous button shows the message before again; the end returns to the list.
		[Fact]
		public void ReadingAStoryPlaysItsScriptThroughAndReturnsToTheList()
		{
			JsonNode story = GameRun.Answer("stories/5/read.json")["story"];
			// The message objects of story 5's paragraphs, in order.
			var paragraphs = story["paragraphs"].AsArray().Select(_paragraph => _paragraph["message"]).ToList();
			using (var game = new GameRun())
			{
				Open(game, "LatestReadedStory", "StoryListController");
				game.ShowUntil("StoryDetailView/Title");
				game.Send("tap StoryDetailView.OnClickReadButton");
				// The first message is narration: it uses the system window background and has no
				// speaker label.
				string screen = game.ShowUntil("systemWindowBackgroundObject/messageLabel [UILabel] " + Name(paragraphs[0], "text"));
				Assert.DoesNotContain("speakerLabel", screen);
				game.Send("tap StoryController.OnClickNext");
				// The second message uses the default background and shows its speaker.
				screen = game.ShowUntil("defaultBackgroundObject/messageLabel [UILabel] " + Name(paragraphs[1], "text"));
				Assert.Contains("messageWindow/speakerLabel [UILabel] " + Name(paragraphs[1], "speaker"), screen);
				game.Send("tap StoryController.OnClickPrevious");
				game.ShowUntil("messageLabel [UILabel] " + Name(paragraphs[0], "text"));
				// This tap shows paragraph 1 again, so the loop starts there and its last tap ends
				// the story.
				game.Send("tap StoryController.OnClickNext");
				foreach (JsonNode message in paragraphs.Skip(1))
				{
					game.ShowUntil("messageLabel [UILabel] " + Name(message, "text"));
					game.Send("tap StoryController.OnClickNext");
				}

				screen = game.ShowUntil("StoryListView/title");
				// At the end the style controller is gone and the story list is shown.
				Assert.DoesNotContain("StoryNormalStyleController", screen);
			}
		}

		// A story whose paragraphs place no character still shows each message, to its end.
		[Fact]
		public void StoryWithNoCharacterOnStagePlaysThrough()
		{
			// The copy of read.json gets an empty chara_positions object in every paragraph.
			using (var game = new GameRun(answer: "stories/5/read.json", change: _json =>
			{
				foreach (JsonNode paragraph in _json["story"]["paragraphs"].AsArray())
					paragraph["chara_positions"] = new JsonObject();
			}))
			{
				Open(game, "LatestReadedStory", "StoryListController");
				game.ShowUntil("StoryDetailView/Title");
				game.Send("tap StoryDetailView.OnClickReadButton");
				// The expected texts come from the unchanged data, since only the positions were
				// changed.
				ReadThrough(game, GameRun.Answer("stories/5/read.json")["story"]);
				Assert.DoesNotContain("StoryNormalStyleController", game.ShowUntil("StoryListView/title"));
			}
		}

		// My Page shows a newly unlocked story; read at once, its end hands on to the staff roll it names.
		[Fact]
		public void UnlockedStoryOnMyPageIsReadAndHandsOnToTheStaffRoll()
		{
			// The clones are needed because a System.Text.Json node that already has a parent
			// cannot be added under another one.
			JsonNode chapter = GameRun.Answer("chapters/3.json"), story = chapter["next_unlock_story"].DeepClone();
			story["chapter"] = chapter["chapter"].DeepClone();
			// The user's level from mypage.json is one of the values in the unlock message.
			JsonNode level = GameRun.Answer("mypage.json")["user"]["level"], read = GameRun.Answer("stories/6/read.json")["story"];
			using (var game = new GameRun(answer: "mypage.json", change: _myPage => _myPage["unlocked_story"] = story))
			{
				game.Show("wait TitleController", "tap TitleController.OnClickStart", "wait MyPageController");
				// The message is built from the level, the chapter name, the title and the
				// subtitle.
				game.ShowUntil("UnlockStoryView/Description [LocalizedLabel] " + Text("UnlockMainStoryMessage", (int)level, Name(story["chapter"]), Name(story, "title"), Name(story, "sub_title")));
				game.Send("tap UnlockStoryView.OnClickReadNow");
				ReadThrough(game, read);
				// Reading the unlocked story to its end opens the staff roll controller, which
				// asks for confirmation first.
				game.Show("wait StaffRollController");
				game.ShowUntil("DialogView/Message [UILabel] " + Text("StaffRollConfirmMessage"));
				string screen = game.Show("tap DialogView/okButton", "wait 1");

				// Three labels of the roll, from its title, left column and right column, are
				// checked against fixed texts.
				Assert.Contains("staffRollTextPrefab(Clone) [UILabel] Ensemble Stars", screen);
				Assert.Contains("staffRollTextLhsPrefab(Clone) [UILabel] Scenario", screen);
				Assert.Contains("staffRollTextRhsPrefab(Clone) [UILabel] Akira", screen);
				// the logo answers a tap once the roll has ended
				for (int i = 0; i < 20 && !screen.StartsWith("UI Root/StoryChapterMainListController/"); i++)
					screen = game.Show("tap logoTexture", "wait 1");
				// Up to 20 rounds of "tap logoTexture" and "wait 1" must reach the main chapter
				// list.
				Assert.StartsWith("UI Root/StoryChapterMainListController/", screen);
			}
		}

		// The story test reader of the development scenes: refuses an id that is no number, reads a server story with
		// auto play, and a read story can be skipped; a local story is read from the game's own files.
		[Fact]
		public void StoryTestReaderRefusesAWrongIdThenPlaysAServerStoryAndSkipsIt()
		{
			var paragraphs = GameRun.Answer("stories/5/read.json")["story"]["paragraphs"].AsArray();
			// With no data, answer or change, the run uses the returning user's data, and the
			// Player arguments start the development scene with StoryTestReadController.
			using (var game = new GameRun(null, null, null, "--scene", "PreloadAssetsControllerActivator", "firstControllerName=StoryTestReadController"))
			{
				// The first id typed is not a number, so the dialog checked next must appear.
				game.Show("wait StoryTestReadController", "tap StoryTestReadController.OnClickServerStory", "wait 0.5",
					"input InputStringView/stringInput five", "tap InputStringView.OnClickSubmit");
				game.ShowUntil("DialogView/Message [UILabel] ストーリーIDが数値ではありません");
				game.Show("tap DialogView/okButton", "wait 0.5", "tap StoryTestReadController.OnClickServerStory", "wait 0.5",
					"input InputStringView/stringInput 5", "tap InputStringView.OnClickSubmit");
				game.ShowUntil("messageLabel [UILabel] " + Name(paragraphs[0]["message"], "text"));
				// With auto play on, the second message appears without a tap on next.
				game.Send("tap StoryNormalStyleController.OnClickMenuAutoPlay");
				game.ShowUntil("messageLabel [UILabel] " + Name(paragraphs[1]["message"], "text"));
				game.Send("tap StoryNormalStyleController.OnClickMenuSkip");
				game.ShowUntil("DialogView/Message [UILabel] " + Text("StorySkipConfirm"));
				// Confirming the skip closes the story player.
				string screen = game.Show("tap DialogView/okButton", "wait 1");

				Assert.DoesNotContain("StoryNormalStyleController", screen);

				// local story 1 from the game's own files, read to its end
				game.Send("tap StoryTestReadController.OnClickLocalStory", "wait 0.5", "input InputStringView/stringInput 1", "tap InputStringView.OnClickSubmit");
				// The expected script is story_local_1.json.txt under the game's
				// src/Resources/Texts/Story/Scenario folder.
				ReadThrough(game, GameRun.Answer("story_local_1.json.txt", System.IO.Path.Combine(GameRun.Root, "src", "Resources", "Texts", "Story", "Scenario"))["story"]);
				Assert.DoesNotContain("StoryNormalStyleController", game.Show("wait 1"));
			}
		}
	}
}
