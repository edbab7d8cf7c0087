// Stand-in for the MoPub Android ads plug-in: keeps banner/interstitial state, no real ads.
// A created banner is visible, as on the device; its load completes on the next engine frame.
using System;
using UnityEngine;

public enum MoPubAdPosition {
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}

public static class MoPubAndroid {
	// Height in pixels reported by onAdLoadedEvent.
	public const float bannerHeight = 50f;

	// Host side: the state a run reads back.
	public static string bannerAdUnitId { get; private set; }
	public static MoPubAdPosition bannerPosition { get; private set; }
	public static bool bannerShown { get; private set; }
	public static string interstitialAdUnitId { get; private set; }
	public static bool interstitialLoaded { get; private set; }
	public static bool interstitialShowing { get; private set; }

	// Counts created and destroyed banners, so a pending load of a replaced banner is dropped.
	static int bannerGeneration;

	public static void createBanner(string adUnitId, MoPubAdPosition position) {
		bannerGeneration++;
		int generation = bannerGeneration;
		if(string.IsNullOrEmpty(adUnitId)) {
			Debug.Log("[MoPub] createBanner with no ad unit id: the load fails");
			bannerAdUnitId = null;
			bannerShown = false;
			Host.Defer(() => {
				if(generation == bannerGeneration) {
					MoPubManager.raiseAdFailed();
				}
			});
			return;
		}
		Debug.Log("[MoPub] createBanner " + adUnitId + " at " + position);
		bannerAdUnitId = adUnitId;
		bannerPosition = position;
		bannerShown = true;
		Host.Defer(() => {
			if(generation == bannerGeneration) {
				Debug.Log("[MoPub] banner loaded " + adUnitId);
				MoPubManager.raiseAdLoaded(bannerHeight);
			}
		});
	}

	public static void showBanner(bool shouldShow) {
		if(bannerAdUnitId == null) {
			Debug.Log("[MoPub] showBanner(" + shouldShow + "): no banner");
			return;
		}
		Debug.Log("[MoPub] showBanner(" + shouldShow + ") " + bannerAdUnitId);
		bannerShown = shouldShow;
	}

	public static void destroyBanner() {
		Debug.Log("[MoPub] destroyBanner " + (bannerAdUnitId ?? "(none)"));
		bannerGeneration++;
		bannerAdUnitId = null;
		bannerShown = false;
	}

	public static void requestInterstitialAd(string adUnitId, string keywords = "") {
		Debug.Log("[MoPub] requestInterstitialAd " + adUnitId + " loaded");
		interstitialAdUnitId = adUnitId;
		interstitialLoaded = true;
	}

	public static void showInterstitialAd(string adUnitId) {
		if(!interstitialLoaded || adUnitId != interstitialAdUnitId) {
			Debug.Log("[MoPub] showInterstitialAd " + adUnitId + ": not loaded");
			return;
		}
		Debug.Log("[MoPub] showInterstitialAd " + adUnitId + " showing");
		interstitialLoaded = false;
		interstitialShowing = true;
	}

	// Host side: the player closes the showing interstitial.
	public static void closeInterstitial() {
		if(!interstitialShowing) {
			Debug.Log("[MoPub] closeInterstitial: none showing");
			return;
		}
		Debug.Log("[MoPub] interstitial dismissed " + interstitialAdUnitId);
		interstitialShowing = false;
		MoPubManager.raiseInterstitialDismissed();
	}
}
