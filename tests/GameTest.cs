using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a first launch: no objects, empty prefs in a folder of its own, the game's
/// and the plug-ins' statics back at their initial values, the build list registered.
/// </summary>
public abstract class GameTest : IDisposable
{
	static bool registered;
	GameServer server;
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "dressup-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		HostSettings.Load();
		HostSettings.persistentDataPath = dataPath;
		HostSettings.language = SystemLanguage.English;
		HostSettings.network = NetworkReachability.ReachableViaLocalAreaNetwork;
		HostSettings.wwwAddress = null;
		HostSettings.AlbumPicture = null;
		Host.Reset();
		ResetStatics(typeof(MoPubAndroid).Assembly, false);
		ResetStatics(typeof(Game).Assembly, true);
		if (!registered)
			Scenes.Register();
		registered = true;
	}

	public void Dispose()
	{
		server?.Stop();
		Host.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}

	/// <summary>Static fields back to their initial values (readonly lists emptied).</summary>
	static void ResetStatics(Assembly assembly, bool initializers)
	{
		foreach (Type t in assembly.GetTypes())
		{
			if (t.Name.StartsWith("<") || t.IsGenericTypeDefinition || (t.Namespace ?? "").StartsWith("UnityEngine"))
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral)
					continue;
				if (f.IsInitOnly)
					(f.GetValue(null) as IList)?.Clear();
				else
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			if (initializers && t.TypeInitializer != null)
				RunInitializer(t.TypeInitializer);
		}
	}

	/// <summary>
	/// Runs a static initializer again (invoked through reflection it does nothing once the type
	/// is initialized, so it is called from a dynamic method).
	/// </summary>
	static void RunInitializer(ConstructorInfo initializer)
	{
		var method = new DynamicMethod("init", null, Type.EmptyTypes, initializer.Module, true);
		ILGenerator il = method.GetILGenerator();
		il.Emit(OpCodes.Call, initializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}

	/// <summary>The game's servers on this machine, the game's requests pointed at them.</summary>
	protected GameServer StartServer()
	{
		server = new GameServer();
		HostSettings.wwwAddress = server.Start();
		return server;
	}

	/// <summary>The player's launch: the Preloader until Intro is loaded.</summary>
	protected static void Boot()
	{
		Host.Boot();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Intro"));
	}

	/// <summary>The app closed and opened again: only saved prefs survive.</summary>
	protected void Relaunch()
	{
		Host.Reset();
		ResetStatics(typeof(MoPubAndroid).Assembly, false);
		ResetStatics(typeof(Game).Assembly, true);
		Boot();
	}

	/// <summary>Loads a scene as a LoadLevel does and runs its first frame (Start).</summary>
	protected static void Open(string scene)
	{
		Application.LoadLevel(scene);
		Host.Frame();
		Host.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>Loads a level as the level book does; the description is showing.</summary>
	protected static Game Play(int level)
	{
		Loader.LoadLevel(level);
		Host.Frame();
		Host.Frame();
		return Host.Find<Game>();
	}

	/// <summary>Taps the item button of that category and item id (opening its page and tab).</summary>
	protected static void Wear(Game game, int category, string item)
	{
		Scenes.ShowCategory(category);
		Host.Tap(Scenes.ItemButtons(game, category)[item].gameObject);
	}

	/// <summary>The level's first-listed item in every category (a score of 100).</summary>
	protected static void WearBest(Game game, int level)
	{
		for (int category = 0; category < 6; category++)
			Wear(game, category, LevelData.levels[level].itemIds[0]);
	}

	/// <summary>Done tapped: runs until LevelEnd has started.</summary>
	protected static LevelEnd Finish()
	{
		Host.Tap(GameObject.Find("BtnDone"));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "LevelEnd"));
		Host.Frame();
		return LevelEnd._instance;
	}

	protected static void Escape()
	{
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
	}
}
