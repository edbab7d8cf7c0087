/*
 * Drives the three season level books. The sprite Book holds fourteen pages of five level buttons,
 * mirrored by a UI canvas with Level{n}/Name, Star and Lock objects. The tests cover locks and
 * stars after a win, tapping unlocked, locked and first levels, the share and social panels, swipe
 * paging with its tween and arrow states, and the options, hints and level-store screens.
 * LevelButton maps a level to page level/5 and slot level%5, so level 31 is page 6, slot 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIButton = UnityEngine.UI.Button;

public class LevelBookTests : GameTest
{
	static Transform Book() { return GameObject.Find("Book").transform; }

	/// <summary>The book's sprite button of a level (five to a page).</summary>
	static GameObject LevelButton(int level) { return Book().GetChild(level / 5).GetChild(level % 5).gameObject; }

	static bool Selected(int dot) { return GameObject.Find("Dots").transform.GetChild(dot).Find("Selected").gameObject.activeSelf; }

	static bool Interactable(string arrow) { return GameObject.Find("Canvas/" + arrow).GetComponent<UIButton>().interactable; }

	static void SwipeLeft()
	{
		Host.Swipe(600, 300);
		Host.RunSeconds(0.6f);
	}

	[Fact]
	public void TheSchoolBookShowsLevelsWithNamesLocksAndBestStarsAndStartsAnUnlockedOne()
	{
		Boot();
		Game game = Play(0);
		game.BackToGame();
		Host.Frame();
		WearBest(game, 0);
		// Winning level 0 with the best outfit unlocks level 1; level 2 stays locked.
		Finish().GotoLevelSelection();
		Host.Frame();
		Host.Frame();
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		Assert.Equal(14, Book().childCount);
		Transform won = LevelButton(0).transform, unlocked = LevelButton(1).transform, locked = LevelButton(2).transform;
		Assert.Equal("Level 1 - Last Day of Class", won.Find("Label").GetComponent<TextMesh>().text);
		Assert.True(won.Find("star-3-full").gameObject.activeSelf);
		Assert.False(unlocked.Find("Lock").gameObject.activeSelf);
		Assert.False(unlocked.Find("star-1-empty").gameObject.activeSelf);
		Assert.True(locked.Find("Lock").gameObject.activeSelf);

		// On the canvas, Find gives null for an unlocked level's Lock and for a locked level's
		// Star1.
		Assert.Equal("Level 1 - Last Day of Class", GameObject.Find("Level0/Name").GetComponent<Text>().text);
		Assert.True(GameObject.Find("Level0/Star3").GetComponent<UIButton>().interactable);
		Assert.Null(GameObject.Find("Level1/Lock"));
		Assert.False(GameObject.Find("Level1/Star1").GetComponent<UIButton>().interactable);
		Assert.NotNull(GameObject.Find("Level2/Lock"));
		Assert.Null(GameObject.Find("Level2/Star1"));

		Host.Tap(unlocked.gameObject);
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(1, Game.levelNum);
	}

	[Fact]
	public void EachSeasonsFirstLevelShowsItsSeasonsStarsAndOpensItsTutorial()
	{
		Boot();
		// The stars set on each later season's first level must show as two full sprite stars and
		// two interactable canvas stars. Level 0 is not checked this way, and tapping any first
		// level opens that season's tutorial instead of the game.
		LevelData.levels[30].SummerStars = 2;
		LevelData.levels[50].WinterStars = 2;
		foreach (var (book, first, tutorial) in new[] { ("LevelSelection", 0, "Tutorial"), ("LevelSelectionSummer", 30, "TutorialSummer"), ("LevelSelectionWinter", 50, "TutorialWinter") })
		{
			Open(book);
			if (first > 0)
			{
				Transform button = LevelButton(first).transform;
				for (int star = 1; star <= 3; star++)
				{
					Assert.Equal(star <= 2, button.Find("star-" + star + "-full").gameObject.activeSelf);
					Assert.Equal(star <= 2, GameObject.Find("Level" + first + "/Star" + star).GetComponent<UIButton>().interactable);
				}
			}
			Host.Tap(LevelButton(first));
			Host.Frame();
			Assert.Equal(tutorial, Application.loadedLevelName);
		}
		Assert.Contains(FlurryAndroid.events, e => e.name == "Winter Camp - Start Tutorial");
	}

	[Fact]
	public void EachBooksShareButtonOpensTheSocialPanelAndItsCloseButtonShutsIt()
	{
		Boot();
		foreach (string book in new[] { "LevelSelection", "LevelSelectionSummer", "LevelSelectionWinter" })
		{
			Open(book);
			// Opening sharing makes Find on Sharing give null, and closing Social brings Sharing
			// back.
			Host.Tap(GameObject.Find("Sharing/Open"));
			Assert.Null(GameObject.Find("Sharing"));
			Host.Tap(GameObject.Find("Social/Close"));
			Assert.Null(GameObject.Find("Social"));
			Assert.NotNull(GameObject.Find("Sharing"));
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALockedLevelOpensTheUnlockPanelInsteadOfLoadingAndStopsSwipes()
	{
		Boot();
		Open("LevelSelectionSummer");
		// Level 31 is locked on a fresh save, so the tap keeps the scene and shows both unlock
		// messages; while they are up, a swipe does not turn the page.
		Host.Tap(LevelButton(31));
		Host.Frame();

		Assert.Equal("LevelSelectionSummer", Application.loadedLevelName);
		Assert.True(Host.Find<LevelSelectionSummer>().unlockMessage.activeSelf);
		Assert.True(LevelSelectNew.level.unlockLevel.activeSelf);
		SwipeLeft();
		Assert.Equal(0, Book().localPosition.x);
	}

	[Fact]
	public void ASwipeLeftTurnsTheBookToTheNextPageAfterTheTween()
	{
		Boot();
		Open("LevelSelection");
		Assert.False(Interactable("LeftArrow"));
		Assert.True(Interactable("RightArrow"));

		// A page is 20 units wide. One frame into the tween the book lies strictly between 0 and
		// -20, and it lands on -20 with dot 1 selected and both arrows enabled.
		Host.Swipe(600, 300);
		Host.Frame();
		Assert.InRange(Book().localPosition.x, -19.9f, -0.1f);
		Host.RunSeconds(0.6f);

		Assert.Equal(-20, Book().localPosition.x);
		Assert.True(Selected(1));
		Assert.False(Selected(0));
		Assert.True(Interactable("LeftArrow"));
		Assert.True(Interactable("RightArrow"));

		// Escape from a book returns to ChapterSelection.
		Escape();
		Assert.Equal("ChapterSelection", Application.loadedLevelName);
	}

	[Fact]
	public void AShortDragOrASwipePastTheFirstOrLastPageLeavesTheBookWhereItIs()
	{
		Boot();
		Open("LevelSelection");
		// A 40-unit drag and a rightward swipe on the first page both leave the book at 0.
		Host.Swipe(600, 560);
		Host.RunSeconds(0.6f);
		Assert.Equal(0, Book().localPosition.x);
		Host.Swipe(300, 600);
		Host.RunSeconds(0.6f);
		Assert.Equal(0, Book().localPosition.x);

		// Thirteen swipes reach the last of fourteen pages at 13 × -20 = -260. There the right
		// arrow is disabled, and one more swipe leaves the book in place.
		for (int page = 1; page < 14; page++)
			SwipeLeft();
		Assert.Equal(-260, Book().localPosition.x);
		Assert.False(Interactable("RightArrow"));
		SwipeLeft();
		Assert.Equal(-260, Book().localPosition.x);
		Assert.True(Selected(13));
	}

	[Fact]
	public void OptionsHintsAndTheLevelStoreMoveTheBookToTheirScreenAndTheStoreDependsOn25Stars()
	{
		// Setting openLevelStore before the scene opens moves the book to screens[3], and the flag
		// is cleared once used. With the star total from boot the first child shows; with
		// totalCount set to 25 the second shows instead.
		LevelSelection.openLevelStore = true;
		Boot();
		Open("LevelSelection");
		LevelSelection book = Host.Find<LevelSelection>();
		Assert.Equal(book.screens[3].position.y, book.transform.position.y);
		Assert.True(book.screens[3].GetChild(0).gameObject.activeSelf);
		Assert.False(book.screens[3].GetChild(1).gameObject.activeSelf);
		Assert.False(LevelSelection.openLevelStore);

		// OpenOptions and the MoreHints message move the book to screens[1] and screens[2],
		// compared by world y; MoreHints also logs the screen it was tapped in.
		book.OpenOptions();
		Assert.Equal(book.screens[1].position.y, book.transform.position.y);
		book.SendMessage("MoreHints");
		Assert.Equal(book.screens[2].position.y, book.transform.position.y);
		Assert.Contains(FlurryAndroid.events, e => e.name == "View Get More Hint" && e.parameters["Tapped in"] == "Level Select Screen");

		StarCount.totalCount = 25;
		LevelSelection.openLevelStore = true;
		Open("LevelSelection");
		book = Host.Find<LevelSelection>();
		Assert.False(book.screens[3].GetChild(0).gameObject.activeSelf);
		Assert.True(book.screens[3].GetChild(1).gameObject.activeSelf);
	}
}
