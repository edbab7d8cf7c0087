/*
 * Tests the end-of-level screen. Each scenario boots the game and plays a level through End or
 * Next. It then dresses the girl in the level's first listed item for a number of categories,
 * finishes, and checks texts, stars, unlocks, logged events, achievements and ads. Dress is the
 * shared path: it leaves the brief through BackToGame and waits a frame before wearing anything,
 * so Play or a tap that loads a level must come first. Logged scans every recorded analytics
 * event, so an event logged earlier in the same test still counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests : GameTest
{
	/// <summary>
	/// A categories value of 0 wears nothing, which the tests use to get a loss.
	/// </summary>
	static LevelEnd End(int level, int categories)
	{
		Play(level);
		return Dress(categories);
	}

	/// <summary>The level just loaded, its best item worn in the first categories, up to the end screen.</summary>
	static LevelEnd Dress(int categories)
	{
		// Game is looked up on every call because Next reaches here after a tap that loads a new
		// level.
		Game game = Host.Find<Game>();
		game.BackToGame();
		Host.Frame();
		// Every category gets the first id in itemIds, read through Game.levelNum, so it follows
		// whatever level the last tap loaded rather than the level End was given.
		for (int category = 0; category < categories; category++)
			Wear(game, category, LevelData.levels[Game.levelNum].itemIds[0]);
		return Finish();
	}

	/// <summary>A tap on the end screen that loads a level, then that level played.</summary>
	static LevelEnd Next(System.Action tap, int categories)
	{
		// The tap loads a scene, and the two frames let it load and start before Dress looks for
		// its Game.
		tap();
		Host.Frame();
		Host.Frame();
		return Dress(categories);
	}

	static bool Logged(string name, string key = null, string value = null)
	{
		// When key is null this matches by name only; otherwise the event must also carry key with
		// exactly value, and TryGetValue covers events without that parameter. For example,
		// Logged("Share") is true for any Share event.
		return FlurryAndroid.events.Any(e => e.name == name && (key == null || e.parameters.TryGetValue(key, out string v) && v == value));
	}

	[Fact]
	public void ThreeStarWinSavesTheStarsUnlocksTheNextLevelAndShowsTheOutfitAndResults()
	{
		Boot();
		// Level 0 with all six categories dressed is expected to be a three-star win.
		LevelEnd end = End(0, 6);
		GameServicesHelper.authenticate();

		Assert.True(end.levelWinMiniScreen.activeSelf);
		Assert.Equal("Gorgeous!", end.miniWinTxt1.text);
		Assert.Equal("Most stylish BFF ever!", end.miniWinTxt.text);
		Transform stars = end.winBG.Find("Board/Stars");
		// The five children under Board/Stars must have exactly this pattern of active flags for a
		// three-star result.
		Assert.Equal(new[] { true, false, false, true, true }, stars.Cast<Transform>().Select(s => s.gameObject.activeSelf));
		// Level indices are zero-based while event names count from 1, so level 0 is logged as
		// Level 1.
		Assert.True(Logged("End of School Year - Win Level 1", "Stars", "3"));
		Assert.Equal(3, LevelData.levels[0].Stars);
		Assert.True(LevelData.levels[1].Unlocked);

		// Items are looked up per category index with id "11": 0 is the dress, 5 the jewellery and
		// 1 the accessory, matching the indices of dressSpriteObjs.
		ItemData dress = ItemData.items[0]["11"], jewellery = ItemData.items[5]["11"], accessory = ItemData.items[1]["11"];
		Assert.Equal(dress.imgPath, end.dressSpriteObjs[0].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(dress.position, end.dressSpriteObjs[0].localPosition);
		Assert.Equal(dress.subItems[0].imgPath, end.girl.Find("Hair").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(dress.subItems[0].position, end.girl.Find("Hair").localPosition);
		// The dress worn here leaves the inner top hidden on the end screen.
		Assert.False(end.girl.Find("inner top").gameObject.activeSelf);
		Assert.Equal(jewellery.imgPath, end.dressSpriteObjs[5].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(accessory.subItems[2].imgPath, end.girl.Find("Accessories/Sunglasses").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(accessory.subItems[0].position, end.girl.Find("Accessories/Hand").localPosition);

		// Continue swaps the mini win screen for the full results board, and the achievements and
		// the Show Results event appear only after it.
		Host.Tap(GameObject.Find("WinMini/Continue"));

		Assert.False(end.levelWinMiniScreen.activeSelf);
		Assert.True(end.winBG.gameObject.activeSelf);
		Assert.Equal("Wow", end.WinTxt.text);
		Assert.Equal("Your BFFs are impressed!", end.WinTxt1.text);
		Assert.Equal("3", GameObject.Find("StarCount").GetComponent<Text>().text);
		Assert.Contains(GameConstants.Poolside_Hottie, Social.unlocked);
		Assert.Contains(GameConstants.Trendy_Girl, Social.unlocked);
		Assert.True(Logged("End of School Year -Show Results", "Level", "1"));
		Assert.Empty(Host.errors);

		// Checking again after Relaunch shows the stars and the unlock are saved, not only held in
		// memory.
		Relaunch();
		Assert.Equal(3, LevelData.levels[0].Stars);
		Assert.True(LevelData.levels[1].Unlocked);
	}

	[Fact]
	public void SummerWinJudgedByAGuideOfTheSecondSetUsesHerLinesAndSavesSummerStars()
	{
		Boot();
		LevelEnd end = End(31, 3);

		// Level 31 is logged as Level 2 of Summer Holidays, and gCharId 14 picks a guide whose
		// lines differ from the school-year ones.
		Assert.Equal(14, end.gCharId);
		Assert.Equal("So Pretty", end.miniWinTxt1.text);
		Assert.Equal("You look lovely!", end.miniWinTxt.text);
		Host.Tap(GameObject.Find("WinMini/Continue"));
		Assert.Equal("Cute", end.WinTxt.text);
		Assert.Equal("You can do better baby!", end.WinTxt1.text);
		Assert.True(Logged("Summer Holidays - Win Level 2", "Stars", "2"));
		// Summer levels store their result in SummerStars, while Stars stays at -1 for a level
		// with no school-year result.
		Assert.Equal(2, LevelData.levels[31].SummerStars);
		Assert.Equal(-1, LevelData.levels[31].Stars);
		Assert.True(LevelData.levels[32].Unlocked);

		// Sharing opens the social panel and removes the Sharing object.
		Host.Tap(GameObject.Find("Sharing/Open"));
		Assert.NotNull(GameObject.Find("Social/Close"));
		Assert.Null(GameObject.Find("Sharing"));
		Assert.True(Logged("Share"));

		// Escape from the end screen returns to the book of the level's season.
		Escape();
		Assert.Equal("LevelSelectionSummer", Application.loadedLevelName);
	}

	[Fact]
	public void EveryThirdEndScreenShowsTheInterstitialAndTheSecondReplayEarnsOnRepeatMode()
	{
		Boot();
		// With nothing worn the level is lost, and this end screen already has the interstitial
		// loaded.
		LevelEnd end = End(0, 0);
		Assert.True(MoPubAndroid.interstitialLoaded);
		Assert.Equal("UMM...", end.miniLoseTxt1.text);
		Assert.Equal("Try another look?", end.miniLoseTxt.text);
		GameServicesHelper.authenticate();
		Host.Tap(GameObject.Find("LoseMini/Continue"));
		Assert.True(end.loseBG.gameObject.activeSelf);
		Assert.Equal("Not\nImpressive", end.LoseTxt1.text);
		Assert.Equal("Try using hints!", end.LoseTxt.text);
		Assert.True(Logged("End of School Year - Lose Level 1"));

		// The first replay, from the end screen's Restart, is logged as tapped in End Screen,
		// earns no achievement and shows no interstitial.
		end = Next(end.Restart, 0);
		Assert.True(Logged("End of School Year - Replay Level 1", "Tapped in", "End Screen"));
		Assert.DoesNotContain(GameConstants.On_Repeat_Mode, Social.unlocked);
		Assert.False(MoPubAndroid.interstitialShowing);

		// The second replay, from Dress Up Again, unlocks On Repeat Mode, and this third end
		// screen shows the interstitial.
		end = Next(end.DressUpAgain, 0);
		Assert.True(Logged("End of School Year - Replay Level 1", "Tapped in", "Dress Up Again"));
		Assert.Contains(GameConstants.On_Repeat_Mode, Social.unlocked);
		Assert.True(MoPubAndroid.interstitialShowing);

		// While the interstitial is showing, Escape keeps the player on LevelEnd.
		Escape();
		Assert.Equal("LevelEnd", Application.loadedLevelName);
		MoPubAndroid.showBanner(false); // the full-screen ad covers the banner
		// Closing the interstitial brings the banner back, and only then does Escape leave for the
		// level book.
		MoPubAndroid.closeInterstitial();
		Assert.True(MoPubAndroid.bannerShown);
		Escape();
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void NextLevelPlaysOnThroughTheSchoolYearAndEveryThirdWinAsksForAReview()
	{
		Boot();
		// Level 27 with only one category worn gives a low-rated win.
		LevelEnd end = End(27, 1);
		GameServicesHelper.authenticate();
		Assert.Equal("Not bad", end.miniWinTxt1.text);
		Assert.Equal(" You can do better.", end.miniWinTxt.text);
		Host.Tap(GameObject.Find("WinMini/Continue"));
		Assert.Equal("Okay", end.WinTxt.text);
		Assert.Equal("Is that your best look?", end.WinTxt1.text);

		// NextLevel moves on to level 28, which is logged as Level 29, and two categories give
		// another win without a review prompt.
		end = Next(end.NextLevel, 2);
		Assert.True(Logged("End of School Year - Start Level 29"));
		Host.Tap(GameObject.Find("WinMini/Continue"));
		Assert.Equal("Cool", end.WinTxt.text);
		Assert.Equal("You can do better girl!", end.WinTxt1.text);
		Assert.Equal(0, Prime31.EtceteraRecord.reviewPrompts);

		// Level 29 is the last school-year level; this third win prompts for a review, unlocks
		// Hello Holidays and opens level 30.
		end = Next(end.NextLevel, 6);
		Assert.Equal(29, Game.levelNum);
		Host.Tap(GameObject.Find("WinMini/Continue"));
		Assert.Equal(1, Prime31.EtceteraRecord.reviewPrompts);
		Assert.Contains(GameConstants.Hello_Holidays, Social.unlocked);
		Assert.True(LevelData.levels[30].Unlocked);
		Assert.Equal("6", GameObject.Find("StarCount").GetComponent<Text>().text);

		// NextLevel after the last school-year level returns to LevelSelection instead of starting
		// level 30.
		end.NextLevel();
		Host.Frame();
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void ALossUnlocksNothingAndALowerScoreNeverLowersTheSavedStars()
	{
		Boot();
		// Level 55 is a winter level; nothing worn gives a loss that saves 0 WinterStars and keeps
		// level 56 locked.
		LevelEnd end = End(55, 0);
		Assert.Equal(0, LevelData.levels[55].WinterStars);
		Assert.False(LevelData.levels[56].Unlocked);

		// Replaying with all six categories wins three stars and unlocks level 56.
		end = Next(end.DressUpAgain, 6);
		Assert.Equal(3, LevelData.levels[55].WinterStars);
		Assert.True(LevelData.levels[56].Unlocked);

		// A later loss shows the lose screen, but the saved three stars stay.
		end = Next(end.Restart, 0);
		Assert.True(end.levelLoseMiniScreen.activeSelf);
		Assert.Equal(3, LevelData.levels[55].WinterStars);
	}
}
