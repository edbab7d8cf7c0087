/*
 * Handles a promo click: logs the current campaign, then opens the cached click URL when the
 * device has network access, or shows a no-internet alert otherwise.
 */
using UnityEngine;

public class Inters_Yoyo : MonoBehaviour {

	// click handler
	void PromoClicked () {
		FlurryHelper.LogEvent ("Promo Clicked", "Creative Name", Inters_YoyoImageCache.campaign);
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Application.OpenURL (Inters_YoyoImageCache.clickURL);
		} else {
			EtceteraAndroid.showAlert ("No Internet","Please connect to internet and try again later.","OK");
		}
	}
	
}
