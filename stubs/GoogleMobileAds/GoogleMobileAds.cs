// Stand-in for the Google Mobile Ads (AdMob) Unity plug-in: banner views keep their state, no real ads.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition {
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

		public readonly string name;

		AdSize(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public class AdRequest {
		AdRequest() {
		}

		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	// A new banner view is visible, as on the device; LoadAd loads it at once.
	public class BannerView {
		// Host side: the banner view made last, for a run to read back.
		public static BannerView last { get; private set; }

		public string adUnitId { get; private set; }
		public AdSize size { get; private set; }
		public AdPosition position { get; private set; }
		public bool loaded { get; private set; }
		public bool shown { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position) {
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
			shown = true;
			last = this;
			Debug.Log("[AdMob] BannerView " + adUnitId + " " + size + " at " + position);
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Debug.Log("[AdMob] LoadAd " + adUnitId + " loaded");
		}

		public void Show() {
			shown = true;
			Debug.Log("[AdMob] Show " + adUnitId);
		}

		public void Hide() {
			shown = false;
			Debug.Log("[AdMob] Hide " + adUnitId);
		}

		public void Destroy() {
			loaded = false;
			shown = false;
			Debug.Log("[AdMob] Destroy " + adUnitId);
		}
	}
}
