/*
 * Tests the Rate us reward. The first rating from any store or book opens the store page, grants
 * three hints and saves the rated flag; after that, rate buttons are disabled or give nothing
 * more. Both tests start from the 10 hints of a new player, so 13 means exactly one reward.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class RateTests : GameTest
{
	[Fact]
	public void RatingFromTheLevelStoreGivesThreeHintsOnceAndDisablesTheRateButtons()
	{
		Boot();
		Open("LevelSelection");
		Game game = Play(0);
		Assert.True(game.rateUsButton.interactable);
		game.BackToGame();
		Host.Frame();
		game.OpenStore(true);
		// Rating closes the store and opens a market link, and a second call does nothing.
		game.RateUs();
		Assert.Equal(13, SaveData.HintCount);
		Assert.Equal("13", game.hintNumText.text);
		Assert.False(game.storePanel.activeSelf);
		Assert.StartsWith("market://details?id=", Assert.Single(Application.openedUrls));
		Assert.Contains(FlurryAndroid.events, e => e.name == "Rate us - Free 3 Hint");
		game.RateUs();
		Assert.Equal(13, SaveData.HintCount);
		Assert.Single(Application.openedUrls);

		// After a restart gameRated is read back, and the book, chapter and end-screen buttons
		// still open RATE_US but never reward again.
		Relaunch();
		Assert.True(GameConstants.gameRated);
		Open("LevelSelection");
		Assert.False(LevelSelectNew.level.rateUsButton.interactable);
		LevelSelectNew.level.RateUs();
		Open("ChapterSelection");
		Host.Find<ChapterSelection>().RateUs();
		game = Play(0);
		Assert.False(game.rateUsButton.interactable);
		game.BackToGame();
		Host.Frame();
		Finish().RateUs();
		Assert.Equal(new[] { GameConstants.RATE_US, GameConstants.RATE_US, GameConstants.RATE_US }, Application.openedUrls);
		Assert.Equal(13, SaveData.HintCount);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LevelBookRateUsRewardsOnceAcrossARestartAndNotOffline()
	{
		Boot();
		Open("LevelSelection");
		var book = Host.Find<LevelSelection>();
		HostSettings.network = NetworkReachability.NotReachable;
		// Offline, only the alert is shown and nothing changes, so the button stays enabled.
		book.RateUs();
		Assert.Equal("Not Connected: Unable to connect to internet!", Assert.Single(EtceteraRecord.alerts));
		Assert.Equal(10, SaveData.HintCount);
		Assert.Empty(Application.openedUrls);
		Assert.True(LevelSelectNew.level.rateUsButton.interactable);

		HostSettings.network = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Two calls online reward once, 10 + 3 = 13, and save rated as 1.
		book.RateUs();
		book.RateUs();
		Assert.Equal(13, SaveData.HintCount);
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		Assert.False(LevelSelectNew.level.rateUsButton.interactable);
		Assert.Equal(GameConstants.RATE_US, Assert.Single(Application.openedUrls));

		Relaunch();
		Open("LevelSelectionWinter");
		// After a restart, the winter book and the in-level button open nothing and give nothing.
		Host.Find<LevelSelectionWinter>().RateUs();
		Game game = Play(50);
		game.BackToGame();
		Host.Frame();
		game.RateUs();
		Assert.Equal(13, SaveData.HintCount);
		Assert.Empty(Application.openedUrls);
	}
}
