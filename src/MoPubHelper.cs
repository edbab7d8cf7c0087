/*
 * Static wrappers over the MoPub Android plugin. Banners are placed top center, showBanner hides
 * the banner when GameConstants.isAdFree is set, and both interstitial calls use
 * GameConstants.VSERV_INTERSTITIAL, which AdManager.createNormalBanner sets for phone or tablet.
 */
using UnityEngine;
using System;

public class MoPubHelper{

	public static void createBanner(string mopubID) {
		MoPubAndroid.createBanner(mopubID, MoPubAdPosition.TopCenter);
	}

	public static void hideBanner() {
		MoPubAndroid.showBanner (false);
	}

	public static void showBanner() {
		if (!GameConstants.isAdFree)
			MoPubAndroid.showBanner (true);
		else
			MoPubAndroid.showBanner (false);
	}

	public static void BannerDestroy() {
		MoPubAndroid.destroyBanner ();
	}

	public static void requestInterstitial(string adUnitId, Action oninterstitialloaded) {
		MoPubAndroid.requestInterstitialAd (GameConstants.VSERV_INTERSTITIAL, string.Empty);
	}

	public static void showInterstitial(string adUnitId = "") {
		MoPubAndroid.showInterstitialAd (GameConstants.VSERV_INTERSTITIAL);
	}

	public static void interstitialDidDismiss() {
		// Do nothing
	}
}
