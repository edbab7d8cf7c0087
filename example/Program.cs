// The start: boots the Preloader on the stand-in engine, then plays one level as a player would:
//   dotnet run --project example -- <level> <category:item> ...
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static void Say(string line) { Console.WriteLine("== " + line); }

	public static int Main(string[] args)
	{
		int level;
		// Exit code 2 and the usage text when the first argument is missing or is not an integer.
		if (args.Length == 0 || !int.TryParse(args[0], out level))
		{
			Console.WriteLine("usage: Example <level 0-69> <category:item> ...");
			Console.WriteLine("  plays that level, taps the item buttons given (category 0-5, an item id shown in the list),");
			Console.WriteLine("  then Done, and prints the score, the stars and the levels unlocked.");
			return 2;
		}
		// The scenes must be registered before Boot loads the first one, the Preloader. RunUntil
		// then runs frames until the Preloader has moved on to Intro, and by then LevelData.levels
		// is filled for the lines below.
		Scenes.Register();
		Host.Boot();
		Host.RunUntil(() => Application.loadedLevelName == "Intro");
		Say("Intro loaded after " + Time.time.ToString("0.0") + " s; language " + Application.systemLanguage + ", " + LevelData.levels.Count + " levels");

		// The level book's tap on a level.
		Loader.LoadLevel(level);
		// Frames are run so that the requested level's scene is loaded and started before Find
		// looks for its Game.
		Host.RunFrames(2);
		Game game = Host.Find<Game>();
		Say("Level " + level + ": " + LevelData.levels[level].levelName + " (stars at " + LevelData.levels[level].star1Score + " and " + LevelData.levels[level].star2Score + ")");
		Say(game.introText.text.Replace("\n", " / "));
		// The intro panel is closed first. The item buttons are then listed per category by item
		// id, which is the id the arguments must use.
		game.BackToGame();
		Host.RunFrames(2);
		for (int category = 0; category < 6; category++)
			Say("category " + category + ": " + string.Join(" ", Scenes.ItemButtons(game, category).Keys));

		for (int i = 1; i < args.Length; i++)
		{
			// Each argument is category:item. For example, 2:15 opens page 2 tab 1 and taps the
			// button whose id is 15. An id that is not in that category is reported and skipped.
			string[] pick = args[i].Split(':');
			int category = int.Parse(pick[0]);
			Scenes.ShowCategory(category);
			Button button;
			if (!Scenes.ItemButtons(game, category).TryGetValue(pick[1], out button))
			{
				Say("no item " + pick[1] + " in category " + category);
				continue;
			}
			Host.Tap(button.gameObject);
			Say("wore " + args[i] + ": score " + game.score);
		}

		// Done leads to LevelEnd, and one more frame lets it set up. The Continue tapped is the
		// one on the win mini screen when any star was earned, else the one on the lose screen;
		// both objects are named Continue, so the path picks one.
		Host.Tap(GameObject.Find("BtnDone"));
		Host.RunUntil(() => Application.loadedLevelName == "LevelEnd");
		Host.Frame();
		Host.Tap(GameObject.Find(Game.stars > 0 ? "WinMini/Continue" : "LoseMini/Continue"));
		LevelEnd end = LevelEnd._instance;
		Say("stars: " + Game.stars);
		Say(Game.stars > 0 ? end.WinTxt.text + " - " + end.WinTxt1.text : end.LoseTxt1.text.Replace("\n", " ") + " - " + end.LoseTxt.text);
		var unlocked = new List<int>();
		// A level is listed by its Unlocked flag as it stands after the level end has run.
		foreach (LevelData data in LevelData.levels)
			if (data.Unlocked)
				unlocked.Add(data.levelIndex);
		Say("unlocked levels: " + (unlocked.Count == 0 ? "none" : string.Join(" ", unlocked)));
		return 0;
	}
}
