/*
 * Tests buying hint packs and ad removal from the in-level store and from each season's book.
 * IAP.answerPaid decides whether a purchase succeeds, and setting HostSettings.network to
 * NotReachable makes a purchase show an alert instead of starting. Pack sizes come from
 * dynamicHint10 and dynamicHint40, set before Boot so the granted counts differ from the defaults.
 */
using GoogleMobileAds.Api;
using Prime31;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
	const string NotConnected = "Not Connected: Unable to connect to internet!";

	[Fact]
	public void LevelStoreGrantsHintsAndAdFreeOnlyForAPaidAnswer()
	{
		GameConstants.dynamicHint10 = 15;
		GameConstants.dynamicHint40 = 25;
		SaveData.HintCount = 0;
		Boot();
		Open("LevelSelection");
		Game game = Play(0);
		game.BackToGame();
		Host.Frame();
		GameObject hints = GameObject.Find("BtnHints");
		Host.Tap(hints);
		Assert.True(game.storePanel.activeSelf);
		Assert.Equal("15", game.purchaseTextOne.text);
		Assert.Equal("25", game.purchaseTextTwo.text);

		// An unpaid answer grants nothing and leaves ads on.
		game.Buy10Hints();
		Host.RunFrames(3);
		Assert.Equal(0, SaveData.HintCount);
		Assert.Equal(0, PlayerPrefs.GetInt("AdFree"));
		Assert.False(GameConstants.isAdFree);
		Assert.True(game.adFreeButton.gameObject.activeSelf);

		IAP.answerPaid = true;
		HostSettings.network = NetworkReachability.NotReachable;
		// Offline, the purchase shows one alert and never starts, so lastProductId still holds the
		// 10-pack from the unpaid try.
		game.Buy40Hints();
		Assert.Equal(NotConnected, Assert.Single(EtceteraRecord.alerts));
		Assert.Equal(GameConstants.HINT_PACK_10, IAP.lastProductId);
		Assert.Equal(0, SaveData.HintCount);

		HostSettings.network = NetworkReachability.ReachableViaLocalAreaNetwork;
		// A paid 10-pack adds 15 hints to 0, turns the hint button back to showing hints, closes
		// the store, hides the ads and saves AdFree, so any paid pack also removes ads.
		game.Buy10Hints();
		Host.RunFrames(3);
		Assert.Equal(15, SaveData.HintCount);
		Assert.Equal("15", game.hintNumText.text);
		Assert.Equal("UI/hint", hints.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("ShowHints", hints.GetComponent<Button>().message);
		Assert.True(GameConstants.isAdFree);
		Assert.Equal(1, PlayerPrefs.GetInt("AdFree"));
		Assert.False(game.adFreeButton.gameObject.activeSelf);
		Assert.False(game.storePanel.activeSelf);
		Assert.False(MoPubAndroid.bannerShown);
		Assert.False(BannerView.last.shown);
		var bought = Assert.Single(FlurryAndroid.events, e => e.name == "Buy Hint Pack 1");
		Assert.Equal("15", bought.parameters["No of Hints"]);

		// The 40-pack adds 25 more: 15 + 25 = 40.
		game.Buy40Hints();
		Host.RunFrames(3);
		Assert.Equal(40, SaveData.HintCount);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SchoolBookTenPackLogsItsSizeAndPriceAndBuyWithStoreBuysItAgain()
	{
		GameConstants.dynamicHint10 = 15;
		Boot();
		Open("LevelSelection");
		var book = Host.Find<LevelSelection>();
		IAP.answerPaid = true;
		// The overlay covers the book while the purchase runs and goes away when it ends; the 15
		// hints add to the 10 a new player starts with, giving 25.
		book.Buy10Hints();
		Assert.True(book.overlay.activeSelf);
		Host.RunFrames(3);
		Assert.False(book.overlay.activeSelf);
		Assert.Equal(25, SaveData.HintCount);
		var bought = Assert.Single(FlurryAndroid.events, e => e.name == "Buy Hint Pack 1");
		Assert.Equal("15", bought.parameters["No of Hints"]);
		Assert.Equal(GameConstants.costOf10Hints, bought.parameters["Price of Pack"]);
		Assert.Equal(1, PlayerPrefs.GetInt("AdFree"));
		Assert.False(LevelSelectNew.level.adFreeButton.gameObject.activeSelf);

		// BuyWithStore, sent by name, repeats the 10-pack: 25 + 15 = 40.
		book.gameObject.SendMessage("BuyWithStore");
		Host.RunFrames(3);
		Assert.Equal(40, SaveData.HintCount);
		Assert.False(book.overlay.activeSelf);

		// BuyAdFree confirms with a toast.
		book.BuyAdFree();
		Host.RunFrames(3);
		Assert.True(GameConstants.isAdFree);
		Assert.Contains("removed ads", EtceteraRecord.toasts);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SummerAndWinterBooksSellTheBigPackAndRefuseOffline()
	{
		GameConstants.dynamicHint40 = 25;
		Boot();
		int expected = SaveData.HintCount;
		foreach (string scene in new[] { "LevelSelectionSummer", "LevelSelectionWinter" })
		{
			Open(scene);
			MonoBehaviour season = scene == "LevelSelectionSummer" ? Host.Find<LevelSelectionSummer>() : Host.Find<LevelSelectionWinter>();
			// Both season books have an overlay field, and dynamic reads it without naming either
			// type.
			GameObject overlay = ((dynamic)season).overlay;
			IAP.answerPaid = false;
			// With an unpaid answer, the hint count does not change.
			season.SendMessage("Buy40Hints");
			Assert.Equal(expected, SaveData.HintCount);

			IAP.answerPaid = true;
			season.SendMessage("Buy40Hints");
			Host.RunFrames(3);
			expected += 25;
			Assert.Equal(expected, SaveData.HintCount);
			Assert.False(overlay.activeSelf);

			HostSettings.network = NetworkReachability.NotReachable;
			// Offline, BuyAllLevels and Buy10Hints both show an alert and start nothing. Each book
			// therefore adds two alerts, 4 in all, and the last product stays the 40-pack.
			season.SendMessage("BuyAllLevels");
			season.SendMessage("Buy10Hints");
			Assert.Equal(expected, SaveData.HintCount);
			Assert.Equal(GameConstants.HINT_PACK_40, IAP.lastProductId);
			HostSettings.network = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		Assert.Equal(4, EtceteraRecord.alerts.FindAll(a => a == NotConnected).Count);
		Assert.Equal(2, FlurryAndroid.events.FindAll(e => e.name == "Buy Hint Pack 2" && e.parameters["No of Hints"] == "25").Count);
	}
}
