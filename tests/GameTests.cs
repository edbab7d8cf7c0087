/*
 * Plays dress-up levels through Game: the brief panel, the item buttons of each category, wearing
 * items onto the girl's sprite slots and sub-parts, the live score and progress bar, and the stars
 * that Finish records. Part reads the SpriteRenderer at a path under the girl. The star rule
 * checked here gives three stars only at 100; otherwise the score is compared with star2Score and
 * then star1Score. Wearing another item in the same category replaces that category's score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	static SpriteRenderer Part(Game game, string path)
	{
		return game.girl.Find(path).GetComponent<SpriteRenderer>();
	}

	[Fact]
	public void DressUpLevelShowsTheBriefDressesTheGirlScoresLiveAndEndsWithStars()
	{
		Boot();
		Game game = Play(7);
		LevelData level = LevelData.levels[7];
		// The level opens on its brief with the play area hidden; guide sprite names use guideChar
		// plus one, so index 0 gives description-guide1.
		Assert.True(game.descriptionPanel.activeSelf);
		Assert.False(game.GameArea.activeSelf);
		Assert.Equal("Photo day at school.\nMake her look great.", game.introText.text);
		Assert.Equal("UI/description-guide" + (level.guideChar + 1), game.descripGuideChar.sprite.name);
		Assert.Equal("UI/progress-guide" + (level.guideChar + 1), game.progressBar.character.sprite.name);

		game.BackToGame();
		Host.Frame();
		// Each category has one button per item id, "r" entries included, but only the other ids
		// must appear as keys. Positions are compared as a set, sorted by x, so button order is
		// not checked.
		string[] listed = level.itemIds.Where(id => id != "r").ToArray();
		for (int category = 0; category < 6; category++)
		{
			var buttons = Scenes.ItemButtons(game, category);
			Assert.Equal(level.itemIds.Length, buttons.Count);
			Assert.All(listed, id => Assert.Contains(id, buttons.Keys));
			Assert.All(buttons, b => Assert.Equal(ItemData.items[category][b.Key].thumbPath, b.Value.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name));
			Assert.Equal(game.itemBtnPos.OrderBy(p => p.x), buttons.Values.Select(b => b.transform.localPosition).OrderBy(p => p.x));
		}

		// "1" is listed fifth: 20 points in category 0, below star1 (40).
		Wear(game, 0, "1");
		Transform slot = game.dressSpriteObjs[0];
		Assert.Equal("Dresses/dress_1", slot.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(ItemData.items[0]["1"].position, slot.localPosition);
		Assert.Equal("Hair/hair_1", Part(game, "Hair").sprite.name);
		Assert.Equal(ItemData.items[0]["1"].subItems[0].position, game.girl.Find("Hair").localPosition);
		Assert.Equal("Hair/hairback_1", Part(game, "HairBack").sprite.name);
		Assert.False(game.innerTop.activeSelf);
		Assert.True(game.handPiece.activeSelf);
		// The fill scale is score/100, so 20 points give 0.2.
		Assert.Equal(0.2f, game.progressBar.fill.localScale.x);
		Assert.Equal("UI/star-off", game.progressBar.star1Mark.sprite.name);

		// "8" has no back hair: the back hair of "1" goes.
		Wear(game, 0, "8");
		Assert.Equal("Hair/hair_8", Part(game, "Hair").sprite.name);
		Assert.Null(Part(game, "HairBack").sprite);

		// Item 12 of category 1 places three accessory parts, each at its own sub-item position in
		// the order Hand, Head, Sunglasses. The score becomes 60, so the item adds 40, which
		// lights star 1 but not star 2.
		Wear(game, 1, "12");
		string[] parts = { "Hand", "Head", "Sunglasses" };
		string[] art = { "hand_12", "head_12", "glasses_12" };
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal("Accessories/" + art[i], Part(game, "Accessories/" + parts[i]).sprite.name);
			Assert.Equal(ItemData.items[1]["12"].subItems[i].position, game.girl.Find("Accessories/" + parts[i]).localPosition);
		}
		Assert.Equal(0.6f, game.progressBar.fill.localScale.x);
		Assert.Equal("UI/star-on", game.progressBar.star1Mark.sprite.name);
		Assert.Equal("UI/star-off", game.progressBar.star2Mark.sprite.name);

		// WearBest brings the score to 100 for a full bar, and Finish gives three stars.
		WearBest(game, 7);
		Assert.Equal(1f, game.progressBar.fill.localScale.x);
		Assert.Equal("UI/star-on", game.progressBar.star2Mark.sprite.name);
		Finish();
		Assert.Equal(3, Game.stars);
		Assert.Equal("LevelEnd", Application.loadedLevelName);

		game = Play(50);
		game.BackToGame();
		Host.Frame();
		// On level 50, the first category-2 item hides handPiece, which the first dress on level 7
		// had shown.
		Wear(game, 2, LevelData.levels[50].itemIds[0]);
		Assert.False(game.handPiece.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DoneGivesThreeStarsOnlyForAPerfectScoreThenComparesWithStar2AndStar1()
	{
		Boot();
		LevelData level = LevelData.levels[0];
		// Level 0's thresholds are 34 and 85, and the cases sit on and one below each threshold.
		// 99 is not perfect, so it falls to the star2 check, and 99 ≥ 85 gives two stars. 84 is
		// below 85 but at least 34, giving one star. 33 gives none.
		Assert.Equal(34, level.star1Score);
		Assert.Equal(85, level.star2Score);
		// (category, position in the level's list) → score from the scoreGrid, stars.
		var cases = new (int[][] picks, int score, int stars)[]
		{
			(new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 }, new[] { 3, 0 }, new[] { 4, 0 }, new[] { 5, 0 } }, 100, 3),
			(new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 }, new[] { 3, 0 }, new[] { 4, 0 }, new[] { 5, 1 } }, 99, 2),
			(new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 }, new[] { 4, 0 } }, 85, 2),
			(new[] { new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 }, new[] { 4, 1 } }, 84, 1),
			(new[] { new[] { 0, 2 }, new[] { 2, 3 } }, 34, 1),
			(new[] { new[] { 0, 2 }, new[] { 2, 4 } }, 33, 0),
		};
		foreach (var c in cases)
		{
			// Each case plays a fresh level so that earlier picks do not add to its score.
			Game game = Play(0);
			game.BackToGame();
			Host.Frame();
			foreach (int[] pick in c.picks)
				Wear(game, pick[0], level.itemIds[pick[1]]);
			Assert.Equal(c.score, game.score);
			Finish();
			Assert.Equal(c.stars, Game.stars);
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SwappingAnItemReplacesItsScoreInsteadOfAddingIt()
	{
		Boot();
		Game game = Play(0);
		game.BackToGame();
		Host.Frame();
		string[] ids = LevelData.levels[0].itemIds;
		// ids[0] in category 0 scores 40. ids[2] in the same category then replaces it with 30,
		// not 70, which drops the fill to 0.3 and turns star 1 off. In category 1 the second pick
		// likewise replaces the first, ending at 60.
		Wear(game, 0, ids[0]);
		Assert.Equal(40, game.score);
		Assert.Equal("UI/star-on", game.progressBar.star1Mark.sprite.name);
		Wear(game, 0, ids[2]);
		Assert.Equal(30, game.score);
		Assert.Equal(0.3f, game.progressBar.fill.localScale.x);
		Assert.Equal("UI/star-off", game.progressBar.star1Mark.sprite.name);
		Wear(game, 1, ids[1]);
		Wear(game, 1, ids[0]);
		Assert.Equal(60, game.score);
	}
}
