/*
 * Checks that the preloader stays up until just before three seconds and then loads Intro. It also
 * checks that the system language maps to a stored Language index, and that 70 levels and 6 items
 * load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void PreloaderReadsTheSystemLanguageAndLoadsIntroAfterThreeSeconds()
	{
		HostSettings.language = SystemLanguage.French;
		Host.Boot();
		Host.RunSeconds(2.9f);
		Assert.Equal("Preloader", Application.loadedLevelName);
		Host.RunUntil(() => Application.loadedLevelName == "Intro");

		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.Equal(70, LevelData.levels.Count);
		Assert.Equal(6, ItemData.items.Count);
		Assert.StartsWith("Niveau", LevelData.levels[0].levelName);
		Assert.Equal(Enumerable.Range(0, 70), LevelData.levels.Select(l => l.levelIndex));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AnotherSystemLanguageFallsBackToEnglish()
	{
		// Japanese has no mapping here, so the stored index is 0 and level names are English.
		HostSettings.language = SystemLanguage.Japanese;
		Boot();

		Assert.Equal(0, PlayerPrefs.GetInt("Language"));
		Assert.StartsWith("Level", LevelData.levels[0].levelName);
	}
}
