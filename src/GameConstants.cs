using UnityEngine;

/// <summary>
/// Fixed ids, prices and links, and the game state that the scenes share through statics.
/// </summary>
public class GameConstants {

	// Store product ids and the price labels shown beside them.
	public const string HINT_PACK_10 = "com.example.dressupgame.hints10";
	public const string HINT_PACK_40 = "com.example.dressupgame.hints40";
	public const string REMOVE_ADS = "com.example.dressupgame.removeads";
	public const string ALL_LEVELS = "com.example.dressupgame.alllevels";
	public static string costOf10Hints = "$0.99";
	public static string costOf40Hints = "$2.99";
	public static string costOfNoAds = "$1.99";

	/// <summary>
	/// Hints in the small and the large pack. Fields, because the promo config writes them with out.
	/// </summary>
	public static int dynamicHint10 = 10;
	public static int dynamicHint40 = 40;

	public static bool isAdFree = false;
	// The rate-us reward and the VIP sign-up are read back from the prefs their handlers write, so
	// they hold across launches.
	public static bool gameRated = PlayerPrefs.GetInt("rated", 0) == 1;
	public static bool emailIDSent = PlayerPrefs.GetInt("emailSent", 0) == 1;
	public static bool EmailDataSent = false;
	public static string myName = string.Empty;
	public static string MyPlayerID = string.Empty;

	// Last level played in each season, starting at the season's first level.
	public static int lastPlayedLevel = 0;
	public static int lastPlayedLevelSummer = 30;
	public static int lastPlayedLevelWinter = 50;

	public static int gamesPlayed = 0;
	public static int INTERSTITIAL_FREQUENCY = 3;
	public static int replayCounter = 0;
	public static int appRater = 0;
	public static int numberOfGamesWOUsingHint = 0;
	public static int hintAchievementCounter = 0;

	// A hint taken on each End of School Year level (1-30) unlocks Style_Student.
	public static bool level1, level2, level3, level4, level5, level6, level7, level8, level9, level10;
	public static bool level11, level12, level13, level14, level15, level16, level17, level18, level19, level20;
	public static bool level21, level22, level23, level24, level25, level26, level27, level28, level29, level30;

	// Achievement ids.
	public const string Style_Student = "achievement_style_student";
	public const string Inspiration_Seeker = "achievement_inspiration_seeker";
	public const string On_Repeat_Mode = "achievement_on_repeat_mode";
	public const string Confident_Fashionista = "achievement_confident_fashionista";
	public const string Poolside_Hottie = "achievement_poolside_hottie";
	public const string Classy_Lady = "achievement_classy_lady";
	public const string Vintage_Beauty = "achievement_vintage_beauty";
	public const string Sporty_Gal = "achievement_sporty_gal";
	public const string Alluring_Maiden = "achievement_alluring_maiden";
	public const string Dancing_Queen = "achievement_dancing_queen";
	public const string High_Flyer = "achievement_high_flyer";
	public const string Surfing_Champ = "achievement_surfing_champ";
	public const string Hello_Holidays = "achievement_hello_holidays";
	public const string Summer_Frenzy = "achievement_summer_frenzy";
	public const string Cool_Camper = "achievement_cool_camper";
	public const string Summer_Star = "achievement_summer_star";
	public const string Miss_Perfectionist = "achievement_miss_perfectionist";
	public const string Summer_Diva = "achievement_summer_diva";
	public const string Holiday_Diva = "achievement_holiday_diva";
	public const string Star_Studded = "achievement_star_studded";
	public const string Summer_Stunner = "achievement_summer_stunner";
	public const string Trendy_Girl = "achievement_trendy_girl";
	public const string Shopping_Mania = "achievement_shopping_mania";

	// Ad unit ids. AdManager.createNormalBanner sets the first three for a phone or a tablet.
	public static string ADMOB_BANNER = "MOPUB_PHONE_BANNER_ID";
	public static string VSERV_INTERSTITIAL = "MOPUB_PHONE_INTERSTITIAL_ID";
	public static string ADMOB_THIN_BANNER = "ADMOB_PHONE_THIN_BANNER_ID";
	public const string MOPUB_ANDROID_PHONE_EXIT_ID = "MOPUB_PHONE_EXIT_ID";
	public const string MOPUB_ANDROID_TAB_EXIT_ID = "MOPUB_TABLET_EXIT_ID";
	public const string FLURRY_ID = "FLURRY_API_KEY";

	// Links.
	public const string YOYO_LINK = "http://promo.example/yoyo/promo.json";
	public const string FB = "http://facebook.example/dressupgame";
	public const string TWITTER = "http://twitter.example/dressupgame";
	public const string MORE_GAMES = "http://promo.example/more-games";
	public const string RATE_US = "market://details?id=com.example.fashiongame";
	public const string BIT_LY = "http://bit.example/dressupgame";

	/// <summary>
	/// A screen under 7 inches across is a phone, a larger one a tablet.
	/// </summary>
	public static bool IsAndroidPhone() {
		float inches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
		return inches < 7f;
	}
}
