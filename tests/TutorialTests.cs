/*
 * Checks the season tutorials: paging through the school tutorial, finishing or skipping to start
 * the season's first level with the matching event, and escaping back to the season's level
 * selection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// True if any logged event has this name, whenever it was logged.
	/// </summary>
	static bool Logged(string name) { return FlurryAndroid.events.Any(e => e.name == name); }

	[Fact]
	public void TheSchoolTutorialStepsThroughItsPagesAndDoneStartsLevelZero()
	{
		Boot();
		Open("Tutorial");
		Tutorial tutorial = Host.Find<Tutorial>();
		Assert.True(tutorial.pages[0].activeSelf);
		Assert.False(tutorial.pages[1].activeSelf);

		// Each NextStep hides the current page and shows the next one.
		tutorial.NextStep();
		Assert.False(tutorial.pages[0].activeSelf);
		Assert.True(tutorial.pages[1].activeSelf);
		tutorial.NextStep();
		Assert.False(tutorial.pages[1].activeSelf);
		Assert.True(tutorial.pages[2].activeSelf);

		tutorial.Done();
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(0, Game.levelNum);
		Assert.True(Logged("End of School Year - Finish Tutorial"));
		Assert.False(Logged("End of School Year - Skip Tutorial"));
	}

	/// <summary>
	/// Each season starts at its own first level, 0, 30 or 50, and prefixes its events with the
	/// season name.
	/// </summary>
	[Theory]
	[InlineData("Tutorial", "End of School Year", 0)]
	[InlineData("TutorialSummer", "Summer Holidays", 30)]
	[InlineData("TutorialWinter", "Winter Camp", 50)]
	public void SkippingATutorialLogsOnlyTheSkipAndStartsTheSeasonsFirstLevel(string scene, string season, int firstLevel)
	{
		Boot();
		Open(scene);
		// Skip is sent as a message to the GameObject named Tutorial, which exists in each of the
		// three scenes.
		GameObject.Find("Tutorial").SendMessage("Skip");
		Host.Frame();

		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(firstLevel, Game.levelNum);
		Assert.True(Logged(season + " - Skip Tutorial"));
		Assert.False(Logged(season + " - Finish Tutorial"));
	}

	[Theory]
	[InlineData("Tutorial", "LevelSelection")]
	[InlineData("TutorialSummer", "LevelSelectionSummer")]
	[InlineData("TutorialWinter", "LevelSelectionWinter")]
	public void EscapeFromATutorialReturnsToItsSeasonsLevelSelection(string scene, string levelSelection)
	{
		Boot();
		Open(scene);
		Escape();
		Assert.Equal(levelSelection, Application.loadedLevelName);
	}
}
