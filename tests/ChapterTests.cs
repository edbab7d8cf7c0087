/*
 * Drives the chapter selection screen through its handlers and simulated input. It covers
 * first-tap story popups versus direct jumps to each season's level book, swipe and arrow paging
 * of the chapter panel, the Escape back stack, localized story text, promo links, sign-in for
 * achievements, and how the options panel reacts to signing in. Chapters() reopens the scene and
 * returns the new singleton, so every scene change needs a fresh reference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChapterTests : GameTest
{
	static ChapterSelection Chapters()
	{
		Open("ChapterSelection");
		return ChapterSelection._instance;
	}

	[Fact]
	public void AChaptersFirstTapShowsItsStoryAndLaterTapsGoStraightToItsLevels()
	{
		Boot();
		ChapterSelection chapters = Chapters();
		// On the first tap, the story opens instead of loading the book, and the particles and
		// banner are hidden while it is open; SchoolDone loads the school book one frame later.
		chapters.ChapterOne();
		Assert.True(chapters.StorySchool.activeSelf);
		Assert.False(chapters.particleEffect.activeSelf);
		Assert.False(MoPubAndroid.bannerShown);
		Assert.Equal("Ready for more fun with your BFFs?\nOnly a few school days left\nand so much to do!", chapters.storyTextSchool.text);
		chapters.SchoolDone();
		Host.Frame();
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		chapters = Chapters();
		chapters.ChapterTwo();
		Assert.True(chapters.StorySummer.activeSelf);
		// Escape on an open story closes it and brings back the particles and the banner without
		// leaving the scene.
		Escape();
		Assert.False(chapters.StorySummer.activeSelf);
		Assert.True(chapters.particleEffect.activeSelf);
		Assert.True(MoPubAndroid.bannerShown);
		Assert.Equal("ChapterSelection", Application.loadedLevelName);

		// After a relaunch, chapters one and two go straight to their books even though chapter
		// two's story was only escaped, so being shown once is enough to mark a story seen;
		// chapter three has not been opened and still shows its story.
		Relaunch();
		chapters = Chapters();
		chapters.ChapterOne();
		Host.Frame();
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		chapters = Chapters();
		chapters.ChapterTwo();
		Host.Frame();
		Assert.Equal("LevelSelectionSummer", Application.loadedLevelName);
		chapters = Chapters();
		chapters.ChapterThree();
		Assert.True(chapters.StoryWinter.activeSelf);
		chapters.WinterDone();
		Host.Frame();
		Assert.Equal("LevelSelectionWinter", Application.loadedLevelName);
	}

	[Fact]
	public void SwipesAndArrowsPageTheChaptersAndThePanelEasesToThePage()
	{
		Boot();
		ChapterSelection chapters = Chapters();
		// A 40-pixel drag (600 to 560) is too short to turn a page, so the panel eases back to 0
		// and the left button stays hidden on the first page.
		Host.Swipe(600, 560);
		Host.RunSeconds(2);
		Assert.Equal(0, chapters.chapterPanel.anchoredPosition.x, 1);
		Assert.False(chapters.leftButton.gameObject.activeSelf);

		// A 300-pixel swipe left starts an ease toward -1280, one page width; after a single frame
		// the panel is somewhere in between.
		Host.Swipe(600, 300);
		Host.Frame();
		Assert.InRange(chapters.chapterPanel.anchoredPosition.x, -1279, -1);
		Host.RunSeconds(2);
		Assert.Equal(-1280, chapters.chapterPanel.anchoredPosition.x, 1);
		Assert.True(chapters.leftButton.gameObject.activeSelf);

		// The right arrow pages to -2560, the last page, and hides itself there; a further swipe
		// left does not move past it.
		Host.Tap(chapters.rightButton.gameObject);
		Assert.False(chapters.rightButton.gameObject.activeSelf);
		Host.Swipe(600, 300);
		Host.RunSeconds(2);
		Assert.Equal(-2560, chapters.chapterPanel.anchoredPosition.x, 1);

		// The left arrow and then a right swipe (300 to 600) go back two pages to 0, and the left
		// button hides immediately, before the ease ends.
		Host.Tap(chapters.leftButton.gameObject);
		Host.Swipe(300, 600);
		Assert.False(chapters.leftButton.gameObject.activeSelf);
		Host.RunSeconds(2);
		Assert.Equal(0, chapters.chapterPanel.anchoredPosition.x, 1);
	}

	[Fact]
	public void EscapeClosesTheVipPanelThenTheOptionsThenReturnsToTheIntro()
	{
		Boot();
		ChapterSelection chapters = Chapters();
		// Opening options hides the particles. Escape then closes one layer at a time: the VIP
		// panel, then the options, then the scene itself back to Intro.
		chapters.OpenOptions();
		Assert.True(chapters.optionsPanel.activeSelf);
		Assert.False(chapters.particleEffect.activeSelf);
		chapters.ShowVipPanel(true);
		Assert.True(chapters.vipPanel.activeSelf);

		Escape();
		Assert.False(chapters.vipPanel.activeSelf);
		Assert.True(chapters.optionsPanel.activeSelf);
		Escape();
		Assert.False(chapters.optionsPanel.activeSelf);
		Assert.True(chapters.particleEffect.activeSelf);
		Assert.Equal("ChapterSelection", Application.loadedLevelName);
		Escape();
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void StoryTextsFollowTheSystemLanguage()
	{
		// The language is set before Boot; the German texts are checked only by their opening
		// words.
		HostSettings.language = SystemLanguage.German;
		Boot();
		ChapterSelection chapters = Chapters();
		Assert.StartsWith("Bereit für mehr Spaß", chapters.storyTextSchool.text);
		Assert.StartsWith("Baby, wir sind so gonna", chapters.storyTextSummer.text);
		Assert.StartsWith("Brr…Es ist die schneereichste", chapters.storyTextWinter.text);
	}

	[Fact]
	public void PromoButtonsOpenTheirLinksOnlineAndAlertOffline()
	{
		Boot();
		ChapterSelection chapters = Chapters();
		// Each promo button opens its own link. Offline, the same button opens nothing and shows
		// the connection alert but still logs its event, which is why four taps give four events.
		chapters.promoteBtn();
		chapters.promoteBtn1();
		chapters.promoteBtn2();
		Assert.Equal(new[] { "http://bit.ly/bffhschoolf_andr", "http://bit.ly/sfd_andr", "http://bit.ly/fd_andr" }, Application.openedUrls);

		HostSettings.network = NetworkReachability.NotReachable;
		chapters.promoteBtn();
		Assert.Equal(3, Application.openedUrls.Count);
		Assert.Contains("Not Connected: Unable to connect to internet!", Prime31.EtceteraRecord.alerts);
		Assert.Equal(4, FlurryAndroid.events.Count(e => e.name == "Cross Promo - Also Play"));
	}

	[Fact]
	public void ShowAchievementsSignsInWhenSignedOutAndShowsThemOnceSignedIn()
	{
		Boot();
		ChapterSelection chapters = Chapters();
		// While signed out, the first call only signs in and logs the sign-in event without
		// showing achievements; the second call shows them.
		chapters.ShowAchievements();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(0, Social.achievementsShown);
		Assert.Contains(FlurryAndroid.events, e => e.name == "Google Sign In");

		chapters.ShowAchievements();
		Assert.Equal(1, Social.achievementsShown);
	}

	[Fact]
	public void SigningInFromTheOptionsHidesTheFeedbackButtonsAndMovesTheBackButton()
	{
		StartServer();
		Boot();
		ChapterSelection chapters = Chapters();
		chapters.OpenOptions();
		Host.Frame();
		Assert.True(chapters.feedbackButtons.activeSelf);

		// Signing in from the options hides the feedback buttons and moves the back button to (2,
		// -159); reopening the scene keeps them hidden, so this state outlives the panel.
		chapters.optionsPanel.GetComponentInChildren<AuthenticateButton>().Authenticate();
		Assert.False(chapters.feedbackButtons.activeSelf);
		Assert.Equal(new Vector2(2, -159), chapters.backButton.anchoredPosition);

		chapters = Chapters();
		Assert.False(chapters.feedbackButtons.activeSelf);
	}
}

