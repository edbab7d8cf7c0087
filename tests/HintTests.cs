/*
 * Checks how hints are spent in a level. Viewing a hint costs one saved hint once per play and
 * adds one to the seeker tally. Spending the last hint unlocks Inspiration Seeker at a tally of
 * ten and turns the button into a store opener. Start leaves the brief and waits a frame; Restart
 * waits two frames for the reloaded scene, then starts the new Game.
 */
using UnityEngine;
using Xunit;

public class HintTests : GameTest
{
	static Game Start(Game game)
	{
		game.BackToGame();
		Host.Frame();
		return game;
	}

	static Game Restart(Game game)
	{
		game.Restart();
		Host.RunFrames(2);
		return Start(Host.Find<Game>());
	}

	[Fact]
	public void TheLastHintIsSpentUnlocksInspirationSeekerAndThenTheButtonOpensTheStore()
	{
		// Signing in first and presetting seeker to 9 puts this one view at the tally of 10 that
		// is checked for the unlock.
		HostSettings.signInSucceeds = true;
		Boot();
		Host.Frame();
		Host.Find<AuthenticateButton>().AuthenticateIntro();
		SaveData.HintCount = 1;
		PlayerPrefs.SetInt("seeker", 9);
		Game game = Start(Play(0));
		GameObject button = GameObject.Find("BtnHints");
		TextMesh count = button.transform.GetChild(0).GetComponent<TextMesh>();
		Assert.Equal("1", count.text);

		Host.Tap(button);
		Assert.True(game.hintsPanel.activeSelf);
		Assert.Equal("Smart but fun. ", game.hintText.text);
		Assert.Equal("UI/description-guide" + (LevelData.levels[0].hintChar + 1), game.hintGuideChar.sprite.name);
		Assert.Equal("UI/hint-view", button.GetComponent<SpriteRenderer>().sprite.name);
		// With no hints left, the count label hides.
		Assert.False(count.renderer.enabled);
		Assert.Equal(10, PlayerPrefs.GetInt("seeker"));
		Assert.Equal(GameConstants.Inspiration_Seeker, Assert.Single(Social.unlocked));
		Assert.Contains(FlurryAndroid.events, e => e.name == "End of School Year - Hint exhaust");

		game = Restart(game);
		button = GameObject.Find("BtnHints");
		// After a restart with no hints, the button's sprite and message switch to buying, and a
		// tap opens the store instead of the hints panel.
		Assert.Equal("UI/hint-get", button.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("BuyHints", button.GetComponent<Button>().message);
		Assert.False(button.transform.GetChild(0).GetComponent<TextMesh>().renderer.enabled);
		Host.Tap(button);
		Assert.True(game.storePanel.activeSelf);
		Assert.False(game.hintsPanel.activeSelf);
		Assert.Empty(Host.errors);

		// HintCount is still 0 after a relaunch, so zero is saved and not replaced by the default
		// of ten.
		Relaunch();
		Assert.Equal(0, SaveData.HintCount);
	}

	[Fact]
	public void ASecondViewInTheSamePlayIsFreeAndARestartChargesAgain()
	{
		Boot();
		Game game = Start(Play(0));
		GameObject button = GameObject.Find("BtnHints");
		Assert.Equal("10", button.transform.GetChild(0).GetComponent<TextMesh>().text);
		Host.Tap(button);
		Assert.Equal(9, SaveData.HintCount);
		game.HideHintsPanel();
		Assert.False(game.hintsPanel.activeSelf);

		// A second tap in the same play reopens the hint without charging or counting it. A
		// restart charges again (9 to 8) and raises seeker to 2, far below the unlock.
		Host.Tap(button);
		Assert.True(game.hintsPanel.activeSelf);
		Assert.Equal(9, SaveData.HintCount);
		Assert.Equal(1, PlayerPrefs.GetInt("seeker"));
		Assert.Contains(FlurryAndroid.events, e => e.name == "End of School Year - View Used Hint" && e.parameters["Level"] == "1");

		game = Restart(game);
		Host.Tap(GameObject.Find("BtnHints"));
		Assert.Equal(8, SaveData.HintCount);
		Assert.Equal(2, PlayerPrefs.GetInt("seeker"));
		Assert.Empty(Social.unlocked);
	}
}
