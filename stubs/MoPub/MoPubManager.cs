// Stand-in for the MoPub plug-in's event manager: the ad events MoPubAndroid raises.
using System;

public static class MoPubManager {
	// A banner finished loading; the argument is the banner height.
	public static event Action<float> onAdLoadedEvent;
	public static event Action onAdFailedEvent;
	public static event Action onInterstitialDismissedEvent;

	internal static void raiseAdLoaded(float height) {
		Action<float> handler = onAdLoadedEvent;
		if(handler != null) {
			handler(height);
		}
	}

	internal static void raiseAdFailed() {
		Action handler = onAdFailedEvent;
		if(handler != null) {
			handler();
		}
	}

	internal static void raiseInterstitialDismissed() {
		Action handler = onInterstitialDismissedEvent;
		if(handler != null) {
			handler();
		}
	}
}
