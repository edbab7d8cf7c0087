/*
 * Covers small helpers: SaveData properties kept in PlayerPrefs (ten hints by default, flags
 * stored under their own keys), Loader.LoadLevel reaching the Game scene after two frames with the
 * chosen level and the saved hint count, WP8Bridge events, and console output from EDebug and
 * NewBehaviourScript.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	[Fact]
	public void SaveDataKeepsHintsAndFlagsAndTheLoaderOpensTheLevel()
	{
		Boot();
		Assert.Equal(10, SaveData.HintCount);
		SaveData.HintCount = 4;
		SaveData.AllLevelsPack = true;
		SaveData.RateForHint = false;
		// Reload shows the values were saved. A false RateForHint is stored as 0 under
		// rate-for-hint rather than removed, since the -1 default is not returned.
		PlayerPrefs.Reload();
		Assert.Equal(4, SaveData.HintCount);
		Assert.True(SaveData.AllLevelsPack);
		Assert.False(SaveData.RateForHint);
		Assert.Equal(1, PlayerPrefs.GetInt("all-levels"));
		Assert.Equal(0, PlayerPrefs.GetInt("rate-for-hint", -1));

		Loader.LoadLevel(7);
		Host.Frame();
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(7, Game.levelNum);
		Game game = Host.Find<Game>();
		game.BackToGame();
		Assert.Equal("4", game.hintNumText.text);
	}

	[Fact]
	public void BridgeRaisesItsMessagesAndTheConsoleHelpersPrintAsTold()
	{
		var messages = new List<string>();
		int quitAsked = 0;
		WP8Bridge.OnShowMessage += messages.Add;
		WP8Bridge.OnShowQuitConfirm += () => quitAsked++;
		WP8Bridge.NoInternetConnectivity();
		WP8Bridge.ShowMessage("Saved");
		WP8Bridge.ShowQuitConfirmation();
		Assert.Equal(new[] { "Network not available!", "Saved" }, messages);
		Assert.Equal(1, quitAsked);

		Boot();
		// Console output is captured and restored in finally, so a failing step still leaves the
		// console as it was. Three frames of the greeter give three Hello lines, while EDebug.Log
		// prints nothing.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			EDebug.Log("quiet please");
			new GameObject("Greeter").AddComponent<NewBehaviourScript>();
			Host.RunFrames(3);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotContain("quiet please", output.ToString());
		Assert.Equal(3, output.ToString().Split('\n').Count(line => line.Trim() == "Hello"));
	}
}
