/*
 * Each frame, while the device reports some network reachability, copies a cost string from
 * GameConstants into the Text component on this object, picking it by the selected purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyCurrencyValue : MonoBehaviour
{
	public enum allPurchase
	{
		adFree,
		hints10, 
		hints40
	}

	public allPurchase myValue;

	void Start ()
	{
	
	}

	void Update ()
	{
		// When offline, nothing is written, so the Text keeps its last value.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
		} else {
			if (myValue == allPurchase.adFree) {
				GetComponent<Text>().text = GameConstants.costOfNoAds;
			} else if (myValue == allPurchase.hints10) {
				GetComponent<Text>().text = GameConstants.costOf10Hints;
			} else if (myValue == allPurchase.hints40) {
				GetComponent<Text>().text = GameConstants.costOf40Hints;
			}

		}

	}
}
