/*
 * Tests the promo config fetched from a local GameServer at boot. The config sets the hint pack
 * sizes, the interstitial frequency and the promo campaign, image and click link, and the end
 * screen shows the promo as a button that can be tapped. Between loads the tests edit
 * server.promoJson to check when the config is fetched again and how bad or missing entries are
 * handled.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class PromoTests : GameTest
{
	[Fact]
	public void PromoConfigSetsHintsAndFrequencyAndTheLevelEndShowsTheClickablePromo()
	{
		GameServer server = StartServer();
		Boot();
		// These values come from the server's config; without a valid one, the defaults seen below
		// are 10 hints and a frequency of 3.
		Assert.Equal(12, GameConstants.dynamicHint10);
		Assert.Equal(45, GameConstants.dynamicHint40);
		Assert.Equal(4, GameConstants.INTERSTITIAL_FREQUENCY);
		Assert.True(Inters_YoyoImageCache.bUrlLoad);
		Assert.Equal("winter_sale", Inters_YoyoImageCache.campaign);
		Assert.Equal("http://promo.example/click/ingame", Inters_YoyoImageCache.clickURL);

		Game game = Play(0);
		game.BackToGame();
		WearBest(game, 0);
		LevelEnd end = Finish();
		// The promo appears only on the full results board, a frame after Continue.
		Assert.False(end.yoyo.activeSelf);
		Host.Tap(GameObject.Find("WinMini/Continue"));
		Host.Frame();
		Assert.True(end.yoyo.activeSelf);
		Assert.Equal(8, end.yoyo.GetComponent<SpriteRenderer>().sprite.texture.width);

		Host.Tap(end.yoyo);
		Assert.Equal("http://promo.example/click/ingame", Application.openedUrls.Single());
		FlurryAndroid.LoggedEvent clicked = FlurryAndroid.events.Last();
		Assert.Equal("Promo Clicked", clicked.name);
		Assert.Equal("winter_sale", clicked.parameters["Creative Name"]);
		// Offline, a tap opens no link and shows a No Internet alert instead.
		HostSettings.network = NetworkReachability.NotReachable;
		Host.Tap(end.yoyo);
		Assert.Single(Application.openedUrls);
		Assert.Equal("No Internet: Please connect to internet and try again later.", EtceteraRecord.alerts.Last());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALoadedSceneRefetchesThePromoOnceEnoughGamesArePlayed()
	{
		GameServer server = StartServer();
		Boot();
		// The config is changed after boot, so a refetch shows up as the new campaign and hint
		// count.
		server.promoJson = server.promoJson.Replace("\"12\"", "\"20\"").Replace("winter_sale", "spring_sale");
		// With 3 games played, a scene load keeps the old campaign; at 4, the next load fetches
		// again.
		GameConstants.gamesPlayed = 3;
		Open("ChapterSelection");
		Host.RunFrames(5);
		Assert.Equal("winter_sale", Inters_YoyoImageCache.campaign);

		GameConstants.gamesPlayed = 4;
		Open("Intro");
		Assert.True(Host.RunUntil(() => Inters_YoyoImageCache.campaign == "spring_sale", 10));
		Assert.Equal(20, GameConstants.dynamicHint10);

		// The key name ends with a space; once it is renamed, the frequency is absent and keeps
		// its previous value of 4.
		server.promoJson = server.promoJson.Replace("spring_sale", "autumn_sale").Replace("\"interstitial_freq \"", "\"unused\"");
		Open("ChapterSelection");
		Assert.True(Host.RunUntil(() => Inters_YoyoImageCache.campaign == "autumn_sale", 10));
		Assert.Equal(4, GameConstants.INTERSTITIAL_FREQUENCY);
	}

	[Fact]
	public void ANonNumericFrequencyIsIgnoredAndAConfigMissingAKeyLoadsNoPromo()
	{
		GameServer server = StartServer();
		string config = server.promoJson;
		// A non-numeric frequency is ignored and leaves the default 3, while the rest of the
		// config still applies.
		server.promoJson = config.Replace("\"interstitial_freq \": \"4\"", "\"interstitial_freq \": \"four\"");
		Boot();
		Assert.Equal(3, GameConstants.INTERSTITIAL_FREQUENCY);
		Assert.Equal(12, GameConstants.dynamicHint10);
		Assert.True(Inters_YoyoImageCache.bUrlLoad);

		server.promoJson = config.Replace("\"interstitial_freq \"", "\"unused\"");
		Relaunch();
		Assert.Equal(3, GameConstants.INTERSTITIAL_FREQUENCY);
		Assert.True(Inters_YoyoImageCache.bUrlLoad);

		// Without the extras key no promo is loaded, and the hint size falls back to 10.
		server.promoJson = config.Replace("\"extras\"", "\"bonus\"");
		Relaunch();
		Assert.False(Inters_YoyoImageCache.bUrlLoad);
		Assert.Equal(10, GameConstants.dynamicHint10);
	}
}
