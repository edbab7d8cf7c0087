/*
 * Tests PositionPrinter, which keeps names.txt in the current directory with one record per sprite
 * name holding its position. Each test runs in a fresh cwd folder through InFolder, and Place runs
 * one frame so the printer writes.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PositionPrinterTests : GameTest
{
	static void Place(string sprite, float x, float y)
	{
		var go = new GameObject(sprite);
		go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprite);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.AddComponent<PositionPrinter>();
		Host.Frame();
	}

	/// <summary>Runs the steps with a fresh folder as the current directory.</summary>
	void InFolder(Action steps)
	{
		string previous = Environment.CurrentDirectory;
		Directory.CreateDirectory(Path.Combine(dataPath, "cwd"));
		Environment.CurrentDirectory = Path.Combine(dataPath, "cwd");
		try
		{
			Boot();
			steps();
		}
		finally
		{
			// This runs in finally so that a failing assertion still restores the previous
			// directory for later tests.
			Environment.CurrentDirectory = previous;
		}
	}

	[Fact]
	public void TheFirstRunCreatesNamesTxtAndLaterRunsRecordEachSprite()
	{
		InFolder(() =>
		{
			Place("bag", 1, 2);
			// The first run only creates the file with an empty line, and the bag is not recorded
			// until the next run.
			Assert.Equal("", File.ReadAllText("names.txt").Trim());
			Place("bag", 1, 2);
			Place("hat", 1.5f, -3);
			// Records have the form :name:x:y:z: and are appended after the empty first line.
			Assert.Equal(new[] { "", ":bag:1:2:0:", ":hat:1.5:-3:0:" }, File.ReadAllLines("names.txt"));
			Assert.Empty(Host.errors);
		});
	}

	[Fact]
	public void AStoredRecordIsUpdatedInPlace()
	{
		InFolder(() =>
		{
			File.WriteAllLines("names.txt", new[] { ":bag:1:2:0:", ":hat:4:4:0:" });
			Place("bag", 5, 6);
			// An existing record for the same name is rewritten in place, and other lines are left
			// alone.
			Assert.Equal(new[] { ":bag:5:6:0:", ":hat:4:4:0:" }, File.ReadAllLines("names.txt"));
		});
	}
}
