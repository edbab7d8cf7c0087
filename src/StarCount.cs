using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Star totals over all levels; a level never played counts 0. Shows the total on its Text.
/// </summary>
public class StarCount : MonoBehaviour {

	public static int totalCount;
	public static int SummerStarsCount;
	public static int WinterStarsCount;

	public static void RefreshCount() {
		totalCount = 0;
		SummerStarsCount = 0;
		WinterStarsCount = 0;
		foreach (LevelData level in LevelData.levels) {
			totalCount += level.Stars > 0 ? level.Stars : 0;
			SummerStarsCount += level.SummerStars > 0 ? level.SummerStars : 0;
			WinterStarsCount += level.WinterStars > 0 ? level.WinterStars : 0;
		}
	}

	public void CalculateTotal() {
		RefreshCount ();
		GetComponent<Text> ().text = totalCount.ToString ();
	}
}
