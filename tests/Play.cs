using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scenes as the host does and drives them with frames and messages.</summary>
public static class Play
{
	/// <summary>A new player and launch: empty PlayerPrefs and save folder, not on Android, no money.</summary>
	public static void NewPlayer()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.quitRequested = false;
		Platform.initLock = false;
		Platform.isFakeLoadingHidden = false;
		GlobalData.coins = GlobalData.gems = 0;
		GlobalData.isAdFree = false;
	}

	public static S_MainMenuController Menu(bool newPlayer = true)
	{
		if (newPlayer)
		{
			NewPlayer();
		}
		S_MainMenuController menu = Scenes.BuildMenu();
		Frames(3);
		return menu;
	}

	public static S_EssePlayer Game(bool newPlayer = true)
	{
		if (newPlayer)
		{
			NewPlayer();
		}
		S_EssePlayer player = Scenes.BuildGame();
		// The player has landed and the one-second damage cooldown of the start is over.
		Frames(60);
		return player;
	}

	public static void Frames(int count, params KeyCode[] keys)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(Program.FRAME_TIME, keys);
		}
	}

	public static void Send(string name, string method, params object[] args)
	{
		GameObject.Find(name).SendMessage(method, args);
	}

	public static bool Shown(Component c)
	{
		return c.gameObject.activeInHierarchy;
	}

	/// <summary>What the action prints: Debug and the Android activity stand-in.</summary>
	public static string Output(Action action)
	{
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(stdout);
		}
		return output.ToString();
	}

	/// <summary>Runs the action with a data table of the program's Resources replaced.</summary>
	public static void WithTable(string name, string text, Action action)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
		string original = File.ReadAllText(file);
		File.WriteAllText(file, text);
		try
		{
			action();
		}
		finally
		{
			File.WriteAllText(file, original);
		}
	}
}
