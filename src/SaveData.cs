/*
 * Wraps three PlayerPrefs keys as static properties, and each setter saves immediately. HintCount
 * reads 10 when never set. The two flags are stored as 1 or 0 and read true only for exactly 1.
 */
using UnityEngine;

public class SaveData {

	public static int HintCount{
		get{
			return PlayerPrefs.GetInt ("hints", 10);
		}
		set{
			PlayerPrefs.SetInt ("hints", value);
			PlayerPrefs.Save ();
		}
	}
	public static bool AllLevelsPack{
		get{
			return PlayerPrefs.GetInt ("all-levels", 0) == 1;
		}
		set{
			PlayerPrefs.SetInt ("all-levels", value ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}
	public static bool RateForHint{
		get{
			return PlayerPrefs.GetInt ("rate-for-hint", 0) == 1;
		}
		set{
			PlayerPrefs.SetInt ("rate-for-hint", value ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}
}
