using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One level of the level data. The Preloader fills levels; the progress (stars per season and the
/// unlock) is kept per level in PlayerPrefs, as SaveData keeps its values, so it survives a restart.
/// </summary>
public class LevelData {

	public static List<LevelData> levels = new List<LevelData>();

	public string levelName;
	public string hint;
	public string description;
	public int levelIndex;
	public int star1Score;
	public int star2Score;
	public int guideChar;
	public int hintChar;
	public string[] itemIds;

	/// <summary>
	/// Best stars, -1 while the level has never been played.
	/// </summary>
	public int Stars{
		get{
			return PlayerPrefs.GetInt ("stars" + levelIndex, -1);
		}
		set{
			PlayerPrefs.SetInt ("stars" + levelIndex, value);
			PlayerPrefs.Save ();
		}
	}
	public int SummerStars{
		get{
			return PlayerPrefs.GetInt ("summer-stars" + levelIndex, -1);
		}
		set{
			PlayerPrefs.SetInt ("summer-stars" + levelIndex, value);
			PlayerPrefs.Save ();
		}
	}
	public int WinterStars{
		get{
			return PlayerPrefs.GetInt ("winter-stars" + levelIndex, -1);
		}
		set{
			PlayerPrefs.SetInt ("winter-stars" + levelIndex, value);
			PlayerPrefs.Save ();
		}
	}
	public bool Unlocked{
		get{
			return PlayerPrefs.GetInt ("unlocked" + levelIndex, 0) == 1;
		}
		set{
			PlayerPrefs.SetInt ("unlocked" + levelIndex, value ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}
}
