/*
 * Keeps one ad object alive across scenes and runs two banners: a MoPub banner driven by static
 * show and hide calls, and a Google Mobile Ads thin banner held in bannerView. Awake keeps the
 * first instance, copies the stored AdFree flag into GameConstants.isAdFree, and lets that
 * instance build both banners hidden. Menu scenes then call ShowBanner, HideBanner, ShowThinBanner
 * and HideThinBanner. CreateExitBanner swaps the MoPub banner for an exit unit, and Update keeps
 * that banner hidden on the Intro scene until bCallExitBanner is set. When isAdFree is true, each
 * creation step is skipped.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
	/// <summary>
	/// Static handle used by the static show and hide methods and by other scenes; those methods
	/// assume Awake has already set it.
	/// </summary>
	public static AdManager _instance = null;

	public bool isShowingBanner = false;
	/// <summary>
	/// CreateExitBanner clears both flags. While bExitBannerCallLock stays false and
	/// bCallExitBanner is false, Update hides the MoPub banner every frame on Intro.
	/// </summary>
	public static bool bCallExitBanner;
	public static bool bExitBannerCallLock;
	BannerView bannerView;

	void Awake() {
		if(!_instance)
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;
		}
		else
		{
			// Awake keeps running after a duplicate is destroyed, which is why banner creation
			// below checks that this is the kept instance.
			DestroyImmediate(gameObject);
		}
		Debug.Log("banner view instanced--"+PlayerPrefs.GetInt("AdFree"));
		// GetInt returns 0 for a key that was never saved, so a fresh install is not ad free.
		if(PlayerPrefs.GetInt("AdFree")==1)
		{
			GameConstants.isAdFree = true;
		}
		if(_instance == this)
			createNormalBanner();
	}
	
	//Create Banner Ad.................
	
	public void createNormalBanner() 
	{
		
		
		
		if(!GameConstants.isAdFree) {
			
			// Drops any existing MoPub banner so only the one created below exists.
			MoPubAndroid.destroyBanner();
			if(GameConstants.IsAndroidPhone())
			{
				GameConstants.ADMOB_BANNER = "MOPUB_PHONE_BANNER_ID";
				GameConstants.VSERV_INTERSTITIAL = "MOPUB_PHONE_INTERSTITIAL_ID";
				GameConstants.ADMOB_THIN_BANNER = "ADMOB_PHONE_THIN_BANNER_ID";
			}
			else
			{
				GameConstants.ADMOB_BANNER = "MOPUB_TABLET_BANNER_ID";
				GameConstants.VSERV_INTERSTITIAL = "MOPUB_TABLET_INTERSTITIAL_ID";
				GameConstants.ADMOB_THIN_BANNER = "ADMOB_TABLET_THIN_BANNER_ID";
			}
			
			
			MoPubAndroid.createBanner(GameConstants.ADMOB_BANNER, MoPubAdPosition.TopCenter);
			MoPubAndroid.showBanner(false);
			// Removing before adding leaves OnAdLoaded subscribed once even when this method runs
			// again.
			MoPubManager.onAdLoadedEvent  -= OnAdLoaded;
			MoPubManager.onAdLoadedEvent  += OnAdLoaded;
			Debug.Log("before banner view create");
			// The previous thin banner is destroyed before its reference is replaced.
			if(bannerView != null)
				bannerView.Destroy();
			bannerView = new BannerView(GameConstants.ADMOB_THIN_BANNER, AdSize.SmartBanner, AdPosition.Top );
			Debug.Log ("BANNER VIEW HERE---" + bannerView);
			AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);
			// The thin banner loads while hidden; ShowThinBanner reveals it later.
			bannerView.Hide();
		}
	}
	
	public static void CreateExitBanner() {
		if(!GameConstants.isAdFree) {
			MoPubAndroid.destroyBanner();
			string adId = string.Empty;
			// Both handlers unsubscribe themselves on the first load or failure, so each call adds
			// one pair that lasts for one result.
			MoPubManager.onAdLoadedEvent += HandleonAdLoadedEvent;
			MoPubManager.onAdFailedEvent += HandleonAdFailedEvent;
			if(GameConstants.IsAndroidPhone())
			{
				Debug.Log("isPhone");
				adId = GameConstants.MOPUB_ANDROID_PHONE_EXIT_ID;
			}
			else
			{
				Debug.Log("isTab");
				adId = GameConstants.MOPUB_ANDROID_TAB_EXIT_ID;
			}
			
			MoPubAndroid.createBanner(adId, MoPubAdPosition.TopCenter);
			bCallExitBanner = false;
			bExitBannerCallLock = false;
		}
	}
	
	public static void ShowExitBanner() {
		MoPubAndroid.showBanner(true);
		Debug.Log("ShowExitBanner Ad Shown");
	}

	public static void HideExitBanner() {
		MoPubAndroid.showBanner(false);
	}
	
	/// <summary>
	/// isShowingBanner is set even in ad-free mode, where the call only forces the banner hidden.
	/// </summary>
	public static void ShowBanner() {
		Debug.Log("Loading AdMob Banner");
		_instance.isShowingBanner = true;
		if(GameConstants .isAdFree) {
			MoPubAndroid.showBanner(false);
			return;
		}
		MoPubAndroid.showBanner(true);
	}
	
	public static void HideBanner() {
		_instance.isShowingBanner = false;
		
		MoPubAndroid.showBanner(false);
	}
	
	/// <summary>
	/// Scenes at build index 0 and 1 always start with the MoPub banner hidden.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		if(level == 0 || level == 1) {
			if(!GameConstants.isAdFree)
			{
				HideBanner();
			}
		}
		
		
	}
	
	public void ShowThinBanner() {
		if(!GameConstants.isAdFree && bannerView!=null) {
			bannerView.Show();
		}
	}

	static void HandleonAdFailedEvent() {
		MoPubManager.onAdLoadedEvent  -= HandleonAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= HandleonAdFailedEvent;
	}

	static void HandleonAdLoadedEvent(float height) {
		Debug.Log("Banner Loaded");
		MoPubManager.onAdLoadedEvent  -= HandleonAdLoadedEvent;
		MoPubManager.onAdFailedEvent -= HandleonAdFailedEvent;
	}

	public void HideThinBanner() {
		if(!GameConstants.isAdFree && bannerView!=null) {
			bannerView.Hide();
		}
	}
	
	/// <summary>
	/// A load can finish after the scene change, so the banner is hidden again if it arrives on
	/// Intro or Preloader.
	/// </summary>
	void OnAdLoaded(float height) {
		if(Application.loadedLevelName == "Intro" || Application.loadedLevelName == "Preloader" ) {
			if(!GameConstants.isAdFree)
			{
				HideBanner();
			}
		}
	}
	
	/// <summary>
	/// Setting bCallExitBanner only stops this per-frame hiding; ShowExitBanner must still be
	/// called to show the banner.
	/// </summary>
	void Update(){
		if(Application.loadedLevelName == "Intro")
		{
			if(!bExitBannerCallLock)	
			{
				if(!bCallExitBanner)
				{
					HideExitBanner();
				}	
				else
				{
					Debug.Log("Ad Shown");
				}	
			}			
		}
	}
}
