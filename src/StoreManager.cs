/*
 * Starts in-app purchases and applies their rewards once the store reports success. MakePurchase
 * stores the product ID and the caller's callback in static fields and sends remove-ads as
 * non-consumable and everything else as consumable. OnPurchaseDone reads those fields back, so
 * only one purchase can be pending at a time.
 */
using UnityEngine;
using System;
/*
*In app purchase manager
*/
public class StoreManager
{
    static Action<bool> purchaseCallback;
    static string productID;
    public StoreManager()
    {
    }

    public static void Init()
    {
    }
    /**
    * Call this for making an in-app purchase
    */
    public static void MakePurchase(string itemId, Action<bool> callback)
    {
        purchaseCallback = callback;
        productID = itemId;
        if (itemId == GameConstants.REMOVE_ADS)
        {
            IAP.purchaseNonconsumableProduct(itemId, OnPurchaseDone);
        }
        else
        {
            IAP.purchaseConsumableProduct(itemId, OnPurchaseDone);
        }
    }
    /**
    * called when purchase is done.
    */
    static void OnPurchaseDone(bool done, string receipt)
    {
        Debug.Log("OnPurchaseDone");
        Debug.Log("Done here in on purchase--" + done.ToString());
        if (done)
        {
            // A successful ALL_LEVELS purchase is not processed here and shows no toast, and a
            // failed purchase never invokes the callback.
            if (productID != GameConstants.ALL_LEVELS)
            {
                ProcessPurchase(productID);
                EtceteraAndroid.showToast("Purchase successful", false);
            }
        }
    }

    private static void CheckRestorePurchases()
    {
    }

    /**
    * process purchase
    */
    static void ProcessPurchase(string id)
    {
        // Hint packs add hints by their dynamic amount and store AdFree as 1 in PlayerPrefs, but
        // only the 40 pack and remove-ads also set isAdFree for the session. Each known product
        // also hides the ad-free button when the level select screen is loaded.
        if (id == GameConstants.HINT_PACK_10)
        {
            Debug.Log("HINT_PACK_10 purchased");
            SaveData.HintCount += GameConstants.dynamicHint10;
            PlayerPrefs.SetInt("AdFree", 1);
            PlayerPrefs.Save();
            if (LevelSelectNew.level != null)
            {
                LevelSelectNew.level.adFreeButton.gameObject.SetActive(false);
            }
        }
        else if (id == GameConstants.HINT_PACK_40)
        {
            Debug.Log("HINT_PACK_40 purchased");
            SaveData.HintCount += GameConstants.dynamicHint40;
            GameConstants.isAdFree = true;
            PlayerPrefs.SetInt("AdFree", 1);
            PlayerPrefs.Save();
            if (LevelSelectNew.level != null)
            {
                LevelSelectNew.level.adFreeButton.gameObject.SetActive(false);
            }
        }
        else if (id == GameConstants.REMOVE_ADS)
        {
            Debug.Log("REMOVE ADS purchased--");
            System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
            param.Add("GamePlay", PlayerPrefs.GetInt("GamePlay").ToString());
            param.Add("User ID", SystemInfo.deviceUniqueIdentifier);
            FlurryHelper.LogEvent("Buy No Ads", param);
            GameConstants.isAdFree = true;
            PlayerPrefs.SetInt("AdFree", 1);
            EtceteraAndroid.showToast("removed ads", true);
            PlayerPrefs.Save();
            if (LevelSelectNew.level != null)
            {
                LevelSelectNew.level.adFreeButton.gameObject.SetActive(false);
            }
            // Remove-ads also hides both banner types immediately, after logging an analytics
            // event with the play count and device identifier.
            MoPubAndroid.showBanner(false);
            AdManager._instance.HideThinBanner();
        }
        // The callback runs with true for any ID that reaches here, including unrecognised ones.
        purchaseCallback(true);
    }
}
