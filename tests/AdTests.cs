/*
 * Checks which ad unit ids the game picks for phone and tablet screens, when the MoPubAndroid
 * banner and the thin BannerView appear as the player moves between scenes, and that AdManager
 * stays a single instance across Preloader reloads. It also checks that a saved AdFree flag stops
 * banners from being created or shown.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void OneAdManagerCreatesHiddenPhoneBannersShowsTheThinBannerInALevelAndTheExitBannerOnCall()
	{
		Boot();
		AdManager ads = AdManager._instance;
		// ADMOB_BANNER holds the phone MoPub banner id, so the constant and the id passed to
		// MoPubAndroid are checked together; both banners are created at boot and stay hidden.
		Assert.Equal("MOPUB_PHONE_BANNER_ID", GameConstants.ADMOB_BANNER);
		Assert.Equal("MOPUB_PHONE_BANNER_ID", MoPubAndroid.bannerAdUnitId);
		Assert.False(MoPubAndroid.bannerShown);
		BannerView thin = BannerView.last;
		Assert.Equal("ADMOB_PHONE_THIN_BANNER_ID", thin.adUnitId);
		Assert.True(thin.loaded);
		Assert.False(thin.shown);

		// The thin banner shows only once play starts after the brief. ChapterSelection shows the
		// other banner, and reloading Preloader hides it while keeping the same AdManager and
		// BannerView, so the boot setup does not run twice.
		Game game = Play(0);
		game.BackToGame();
		Assert.True(thin.shown);
		Open("ChapterSelection");
		Assert.True(MoPubAndroid.bannerShown);
		Host.Load("Preloader");
		Assert.False(MoPubAndroid.bannerShown);
		Assert.Same(ads, AdManager._instance);
		Assert.Same(ads, Host.Find<AdManager>());
		Assert.Same(thin, BannerView.last);

		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Intro"));
		// The exit banner swaps in its unit id but stays hidden through a frame; it appears only
		// after bCallExitBanner is set and ShowExitBanner is called.
		AdManager.CreateExitBanner();
		Assert.Equal("MOPUB_PHONE_EXIT_ID", MoPubAndroid.bannerAdUnitId);
		Host.Frame();
		Assert.False(MoPubAndroid.bannerShown);
		AdManager.bCallExitBanner = true;
		AdManager.ShowExitBanner();
		Host.Frame();
		Assert.True(MoPubAndroid.bannerShown);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ATabletGetsTabletAdsAndAnAdFreePlayerGetsNoBanner()
	{
		// At 160 dpi, 1280x800 is 8 by 5 inches, and for that size the tablet ids are expected.
		HostSettings.screenWidth = 1280;
		HostSettings.screenHeight = 800;
		HostSettings.dpi = 160;
		Boot();
		Assert.Equal("MOPUB_TABLET_BANNER_ID", MoPubAndroid.bannerAdUnitId);
		Assert.Equal("ADMOB_TABLET_THIN_BANNER_ID", BannerView.last.adUnitId);
		// The id passed to requestInterstitial is not used; the tablet interstitial id is used
		// instead.
		MoPubHelper.requestInterstitial("ignored", null);
		MoPubHelper.showInterstitial();
		Assert.Equal("MOPUB_TABLET_INTERSTITIAL_ID", MoPubAndroid.interstitialAdUnitId);
		Assert.True(MoPubAndroid.interstitialShowing);

		// After a relaunch with AdFree saved, neither banner exists and showBanner is refused
		// while isAdFree is true; clearing the flag lets the same call show the banner.
		PlayerPrefs.SetInt("AdFree", 1);
		PlayerPrefs.Save();
		Relaunch();
		Assert.True(GameConstants.isAdFree);
		Assert.Null(MoPubAndroid.bannerAdUnitId);
		Assert.Null(BannerView.last);
		MoPubHelper.createBanner("MOPUB_TABLET_BANNER_ID");
		MoPubHelper.showBanner();
		Assert.False(MoPubAndroid.bannerShown);
		GameConstants.isAdFree = false;
		MoPubHelper.showBanner();
		Assert.True(MoPubAndroid.bannerShown);
	}
}
