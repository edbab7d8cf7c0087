/*
 * Checks that boot starts exactly one analytics session with FLURRY_ID, that reloading Preloader
 * starts no more, and that LogEvent turns its trailing name and value arguments into a parameter
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
	[Fact]
	public void OneSessionStartsOnBootAndEventPairsBecomeTheirParameters()
	{
		Boot();
		Assert.Equal(1, FlurryAndroid.sessionsStarted);
		Assert.Equal(GameConstants.FLURRY_ID, FlurryAndroid.apiKey);
		Host.Load("Preloader");
		Host.Load("Preloader");
		Assert.Equal(1, FlurryAndroid.sessionsStarted);

		FlurryHelper.LogEvent("Level Won", "Level", "3", "Stars", "2");
		Assert.Equal("Level Won", FlurryAndroid.events.Last().name);
		Assert.Equal(new Dictionary<string, string> { { "Level", "3" }, { "Stars", "2" } }, FlurryAndroid.events.Last().parameters);
	}
}
