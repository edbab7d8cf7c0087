/*
 * Stores the chosen level index in Game.levelNum, then loads the scene named Game.
 */
using UnityEngine;

public class Loader
{
	public SpriteRenderer testBG;
	
	public static void LoadLevel(int lNum)
	{
		Game.levelNum = lNum;
		Application.LoadLevel("Game");
	}
}
