/*
 * Tests how the back key, pause, hints, the level brief and restart move the player around a
 * level, and that leaving a level opens the book for its season. Escape acts on whatever is on
 * top: the pause screen, the hints panel or the brief is closed before the scene is left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NavigationTests : GameTest
{
	[Fact]
	public void BackPauseHintsBriefAndRestartLeadWhereThePlayerExpects()
	{
		Boot();
		// Escape while the brief is still showing leaves the level straight for the book.
		Play(0);
		Escape();
		Host.Frame();
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		Game game = Play(0);
		game.BackToGame();
		Host.Frame();
		Assert.False(game.descriptionPanel.activeSelf);
		Assert.True(game.GameArea.activeSelf);
		Assert.Contains(FlurryAndroid.events, e => e.name == "End of School Year - Start Level 1");

		// Escape toggles pause, and the objects in objectsToHideOnPause hide and show with it.
		Escape();
		Assert.True(game.pauseScreen.activeSelf);
		Assert.False(game.playScreen.activeSelf);
		Assert.All(game.objectsToHideOnPause, o => Assert.False(o.activeSelf));
		Escape();
		Assert.False(game.pauseScreen.activeSelf);
		Assert.True(game.playScreen.activeSelf);
		Assert.All(game.objectsToHideOnPause, o => Assert.True(o.activeSelf));

		// Escape with the hints panel open closes it without also pausing.
		Host.Tap(GameObject.Find("BtnHints"));
		Escape();
		Assert.False(game.hintsPanel.activeSelf);
		Assert.False(game.pauseScreen.activeSelf);

		// ShowDescription reopens the brief over the game area and logs a Reminder event.
		game.ShowDescription();
		Assert.True(game.descriptionPanel.activeSelf);
		Assert.False(game.GameArea.activeSelf);
		Assert.Contains(FlurryAndroid.events, e => e.name == "End of School Year - Reminder" && e.parameters["Level"] == "1");
		Escape();
		Assert.False(game.descriptionPanel.activeSelf);
		Assert.True(game.GameArea.activeSelf);
		Assert.Equal("Game", Application.loadedLevelName);

		// Restart reloads the level, so Game must be found again; the new level opens on its
		// brief, and the replay is logged as tapped in Pause Screen once play resumes.
		game.Pause();
		game.Restart();
		Host.RunFrames(2);
		game = Host.Find<Game>();
		Assert.True(game.descriptionPanel.activeSelf);
		game.BackToGame();
		var replay = FlurryAndroid.events.Last();
		Assert.Equal("End of School Year - Replay Level 1", replay.name);
		Assert.Equal("Pause Screen", replay.parameters["Tapped in"]);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LevelSelectOpensTheBookOfTheLevelsSeason()
	{
		Boot();
		// Each entry is a level at a season boundary, paired with the book it should lead back to.
		var books = new (int level, string scene)[]
		{
			(29, "LevelSelection"), (30, "LevelSelectionSummer"), (49, "LevelSelectionSummer"), (50, "LevelSelectionWinter"), (69, "LevelSelectionWinter"),
		};
		foreach (var book in books)
		{
			Play(book.level).LevelSelect();
			Host.Frame();
			Assert.Equal(book.scene, Application.loadedLevelName);
		}
	}
}
