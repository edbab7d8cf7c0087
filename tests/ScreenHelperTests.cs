/*
 * Tests screen helpers on menus and in a level: logo placement by aspect, the dress pages and
 * tabs, the pulsing hint button, particle sorting, the page dots, store prices and the tutorial's
 * shuffled slots. Shown reads a child's own active flag, not whether it is visible through its
 * parents.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenHelperTests : GameTest
{
	static bool Shown(GameObject page, string child)
	{
		return page.transform.Find(child).gameObject.activeSelf;
	}

	[Fact]
	public void TheLogoFollowsTheAspectAndTheDressPagesAndHintButtonRespondInALevel()
	{
		HostSettings.screenWidth = 1024;
		HostSettings.screenHeight = 768;
		// A 1024 × 768 screen with no aspect chosen yet, so boot picks one, and the logo ends up
		// at y 3.2.
		AspectAdjust.curAspectRatio = ScreenAspect.None;
		Boot();
		Assert.Equal(new Vector3(0, 3.2f, 0), GameObject.Find("Logo").transform.localPosition);

		Game game = Play(0);
		game.BackToGame();
		Host.Frame();
		DressPageManager dress = Host.Find<DressPageManager>();
		// Only the first page shows, and the button for the shown page is hidden, so the pages and
		// buttons are mirror images.
		Assert.Equal(new[] { true, false, false }, dress.pages.Select(p => p.activeSelf));
		Assert.Equal(new[] { false, true, true }, dress.btns.Select(b => b.activeSelf));
		Assert.True(Shown(dress.pages[0], "Tab1") && !Shown(dress.pages[0], "Tab2"));
		// Button 2 opens the third page, and its second tab shows Tab2 and Selected2 in place of
		// the first tab's pair.
		Host.Tap(dress.btns[2]);
		Host.Tap(GameObject.Find("Page3/TabButton2"));
		Assert.Equal(new[] { false, false, true }, dress.pages.Select(p => p.activeSelf));
		Assert.Equal(new[] { true, true, false }, dress.btns.Select(b => b.activeSelf));
		Assert.True(Shown(dress.pages[2], "Tab2") && Shown(dress.pages[2], "Selected2"));
		Assert.False(Shown(dress.pages[2], "Tab1") || Shown(dress.pages[2], "Selected1"));

		Vector3 scale = GameObject.Find("BtnHints").transform.localScale;
		// The hint button pulses over time: scale x follows the cosine and scale y the sine of 8 ×
		// time since level load, with amplitude 0.0625, checked to 4 places.
		float phase = Time.timeSinceLevelLoad * 8f;
		Assert.Equal(1f + Mathf.Cos(phase) * 0.0625f, scale.x, 4);
		Assert.Equal(1f + Mathf.Sin(phase) * 0.0625f, scale.y, 4);
	}

	[Fact]
	public void MenusShowParticlesInFrontADotPerFiveLevelsLivePricesAndShuffledSlots()
	{
		Boot();
		Open("ChapterSelection");
		ParticleRenderer particles = GameObject.Find("Particles").GetComponent<ParticleRenderer>();
		Assert.Equal("foreground", particles.sortingLayerName);
		Assert.Equal(2, particles.sortingOrder);

		Open("LevelSelection");
		Assert.Equal(14, GameObject.Find("Dots").transform.childCount);
		Host.Find<LevelSelectNew>().OpenStore();
		Host.Frame();
		string[] prices = { "PriceAdFree", "Price10", "Price40" };
		Assert.Equal(new[] { "$1.99", "$0.99", "$2.99" }, prices.Select(p => GameObject.Find(p).GetComponent<Text>().text));
		// Prices are read when the store opens, so going offline and then changing costOf10Hints
		// leaves the text unchanged.
		HostSettings.network = NetworkReachability.NotReachable;
		GameConstants.costOf10Hints = "$5.99";
		Host.Frame();
		Assert.Equal("$0.99", GameObject.Find("Price10").GetComponent<Text>().text);

		Open("Tutorial");
		Host.Find<Tutorial>().NextStep();
		Host.Frame();
		Transform slots = GameObject.Find("Slots").transform;
		// PosRandomiser's childPoses, sorted by name, are exactly the slots' children, and their x
		// positions run from 0 to 10 in steps of 2, so shuffling only reorders the same positions.
		Assert.Equal(slots.Cast<Transform>(), slots.GetComponent<PosRandomiser>().childPoses.OrderBy(t => t.name));
		float[] xs = slots.Cast<Transform>().Select(t => t.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(new float[] { 0, 2, 4, 6, 8, 10 }, xs);
	}
}
