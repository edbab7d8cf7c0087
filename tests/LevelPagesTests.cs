/*
 * Tests the level-book pages driven by LevelSelectNew: which page a book opens on after a level,
 * and how the arrows and page dots follow NextPage and PrevPage. It also covers the panels opened
 * over the pages and the buttons hidden by saved player state. Each test reaches a book either by
 * escaping from a played level or by opening the scene directly, then reads the static
 * LevelSelectNew.level. Highlighted finds the current page by the dot whose sprite is
 * dotHightLight.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPagesTests : GameTest
{
	static bool Highlighted(LevelSelectNew pages, int dot)
	{
		// Sprites are compared by reference, so a dot counts as current only when it uses the
		// exact highlight sprite.
		return pages.dots[dot].GetComponent<Image>().sprite == pages.dotHightLight;
	}

	[Fact]
	public void AfterPlayingLevel12TheSchoolPagesOpenOnPage2AndTheArrowsTurnThem()
	{
		Boot();
		Play(12);
		Escape();
		Host.Frame();
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		LevelSelectNew pages = LevelSelectNew.level;

		// With five levels to a page, level 12 falls on page 2 (12 / 5), so the book opens with
		// dot 2 highlighted and both arrows shown.
		Assert.True(Highlighted(pages, 2));
		Assert.False(Highlighted(pages, 0));
		Assert.True(pages.leftButton.gameObject.activeSelf);
		Assert.True(pages.rightButton.gameObject.activeSelf);
		// Once the slide settles, the strip sits at -2560, which is page 2 at 1280 units per page.
		Host.RunSeconds(3);
		Assert.Equal(-2560, pages.pages.anchoredPosition.x, 0);

		// Four NextPage calls from page 2 reach page 5, the last page, where the right arrow
		// hides.
		for (int i = 0; i < 4; i++)
			pages.NextPage();
		Assert.True(Highlighted(pages, 5));
		Assert.False(pages.rightButton.gameObject.activeSelf);
		// Five PrevPage calls from page 5 reach page 0, where the left arrow hides and the strip
		// slides back to 0.
		for (int i = 0; i < 5; i++)
			pages.PrevPage();
		Assert.True(Highlighted(pages, 0));
		Assert.False(Highlighted(pages, 5));
		Assert.False(pages.leftButton.gameObject.activeSelf);
		Assert.True(pages.rightButton.gameObject.activeSelf);
		Host.RunSeconds(3);
		Assert.Equal(0, pages.pages.anchoredPosition.x, 0);
	}

	[Fact]
	public void AfterTheLastSummerLevelThePagesOpenOnTheFirstPage()
	{
		Boot();
		Play(49);
		Escape();
		Host.Frame();
		Assert.Equal("LevelSelectionSummer", Application.loadedLevelName);
		LevelSelectNew pages = LevelSelectNew.level;

		// After level 49 the summer book opens on page 0, with only the right arrow shown.
		Assert.True(Highlighted(pages, 0));
		Assert.False(pages.leftButton.gameObject.activeSelf);
		Assert.True(pages.rightButton.gameObject.activeSelf);
		Assert.Equal(30, GameConstants.lastPlayedLevelSummer);
	}

	[Fact]
	public void OptionsStoreVipAndUnlockWindowsOpenOverThePagesAndEscapeFromThePagesLeaves()
	{
		Boot();
		Open("LevelSelectionWinter");
		LevelSelectNew pages = LevelSelectNew.level;

		// Options replaces the level-select panel, and the VIP panel opens over it; closing the
		// VIP panel logs VIP List - Later.
		pages.OpenOptions();
		Assert.True(pages.optionsPanel.activeSelf);
		Assert.False(pages.levelSelectPanel.activeSelf);
		pages.ShowVipPanel(true);
		Assert.True(pages.vipPanel.activeSelf);
		pages.ShowVipPanel(false);
		Assert.False(pages.vipPanel.activeSelf);
		Assert.Contains(FlurryAndroid.events, e => e.name == "VIP List - Later");

		// Store replaces options; with no promo config loaded, the pack texts show 10 and 40.
		pages.OpenStore();
		Assert.True(pages.storePanel.activeSelf);
		Assert.False(pages.optionsPanel.activeSelf);
		Assert.Equal("10", pages.purchaseTextOne.text);
		Assert.Equal("40", pages.purchaseTextTwo.text);

		pages.OpenUnlockLevel();
		Assert.True(pages.unlockLevel.activeSelf);
		// OpenLevelSelect closes both the store and the unlock window.
		pages.OpenLevelSelect();
		Assert.True(pages.levelSelectPanel.activeSelf);
		Assert.False(pages.storePanel.activeSelf);
		Assert.False(pages.unlockLevel.activeSelf);

		// Escape from a season's book goes back to ChapterSelection.
		Escape();
		Assert.Equal("ChapterSelection", Application.loadedLevelName);
	}

	[Fact]
	public void ShowAchievementsSignsInFirstWhenSignedOutThenShowsThem()
	{
		Boot();
		Open("LevelSelection");
		LevelSelectNew pages = LevelSelectNew.level;

		// A failed sign-in shows no achievements, a successful one signs in and then shows them,
		// and once signed in every call shows them again.
		HostSettings.signInSucceeds = false;
		pages.ShowAchievements();
		Assert.Equal(0, Social.achievementsShown);

		HostSettings.signInSucceeds = true;
		pages.ShowAchievements();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, Social.achievementsShown);
		pages.ShowAchievements();
		Assert.Equal(2, Social.achievementsShown);

		// Offline, ShowAchievements only shows an alert.
		HostSettings.network = NetworkReachability.NotReachable;
		pages.ShowAchievements();
		Assert.Equal(2, Social.achievementsShown);
		Assert.Contains("Not Connected: Unable to connect to internet!", Prime31.EtceteraRecord.alerts);
	}

	[Fact]
	public void AdFreeRatedAndSignedUpPlayersDoNotSeeThoseButtons()
	{
		Boot();
		Open("LevelSelection");
		LevelSelectNew pages = LevelSelectNew.level;
		Assert.True(pages.adFreeButton.gameObject.activeSelf);
		Assert.True(pages.rateUsButton.interactable);
		Assert.True(pages.feedbackButtons.activeSelf);

		// The book reads these three flags when it loads, so the scene is opened again.
		GameConstants.isAdFree = true;
		GameConstants.gameRated = true;
		GameConstants.emailIDSent = true;
		Open("LevelSelection");
		pages = LevelSelectNew.level;
		Assert.False(pages.adFreeButton.gameObject.activeSelf);
		Assert.False(pages.rateUsButton.interactable);
		Assert.False(pages.feedbackButtons.activeSelf);
	}
}
