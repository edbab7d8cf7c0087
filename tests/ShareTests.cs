/*
 * Checks that each share action opens its link, or composes one email, and logs an event while
 * online. Once the network is unreachable, every action only shows a not-connected alert.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
	static void ShareEverywhere()
	{
		Share.FBShare();
		Share.TwitterShare();
		Share.EmailShare();
		Share.MoreGames();
	}

	[Fact]
	public void ShareOpensTheGamesLinksAndLogsOnlineAndAlertsOffline()
	{
		Boot();
		// Counting events before sharing lets the check below skip whatever booting already
		// logged.
		int logged = FlurryAndroid.events.Count;
		ShareEverywhere();
		Assert.Equal(new[] { GameConstants.FB, GameConstants.TWITTER, GameConstants.MORE_GAMES }, Application.openedUrls);
		Assert.Equal(new[] { "FB Share", "Twitter Share", "Email Share", "More Games" }, FlurryAndroid.events.Skip(logged).Select(e => e.name));
		var email = Assert.Single(EtceteraRecord.emails);
		Assert.Equal("Time to make new BFFs!", email.subject);
		Assert.EndsWith(GameConstants.BIT_LY, email.text);

		HostSettings.network = NetworkReachability.NotReachable;
		ShareEverywhere();
		// The counts stay at 3 URLs, one email and logged + 4 events, so offline taps add only the
		// four alerts.
		Assert.Equal(3, Application.openedUrls.Count);
		Assert.Single(EtceteraRecord.emails);
		Assert.Equal(logged + 4, FlurryAndroid.events.Count);
		Assert.Equal(Enumerable.Repeat("Not Connected: Unable to connect to internet!", 4), EtceteraRecord.alerts);
	}
}
