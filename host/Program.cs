/*
 * Takes one mode argument, "menu" or "game", and can first set the platform from an environment
 * variable. It then builds that scene with Scenes and reads console lines until input ends or
 * Application.quitRequested is set. Each line is split into words for Run, and an exception from a
 * command is printed without ending the loop. Run advances the engine by the fixed FRAME_TIME,
 * Find picks an active object by name, and Show prints the active hierarchy from each root down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The start: builds the scene named on the command line, then runs the typed commands.</summary>
public static class Program
{
	/// <summary>
	/// Seconds of game time that each simulated frame advances; 0.02 gives 50 frames per second of
	/// game time.
	/// </summary>
	public const float FRAME_TIME = 0.02f;

	public static int Main(string[] args)
	{
		// Anything but exactly one argument that is "menu" or "game" prints usage and exits with
		// code 2.
		if (args.Length != 1 || (args[0] != "menu" && args[0] != "game"))
		{
			Console.WriteLine("usage: dotnet run --project host -- menu|game");
			return 2;
		}
		// PLATFORM=Android runs as an Android player, which talks to the activity stand-in.
		if (Environment.GetEnvironmentVariable("PLATFORM") != null)
		{
			// Enum.Parse throws on a name that is not a RuntimePlatform member, and this runs
			// outside the command loop's try.
			Application.platform = Enum.Parse<RuntimePlatform>(Environment.GetEnvironmentVariable("PLATFORM"));
		}
		if (args[0] == "menu")
		{
			Scenes.BuildMenu();
		}
		else
		{
			Scenes.BuildGame();
		}
		string line;
		// The quit flag is checked before each read, so a command that quits ends the loop without
		// waiting for another line.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				// RemoveEmptyEntries drops repeated spaces, and a blank line becomes an empty
				// array that falls through to the help text.
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		return 0;
	}

	private static void Run(string[] words)
	{
		switch (words.Length == 0 ? string.Empty : words[0])
		{
		case "frame":
			// "frame 5" runs five frames and stops early once a frame requests quit; a count of
			// zero or less runs none.
			for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Application.quitRequested; i--)
			{
				Engine.Frame(FRAME_TIME);
			}
			break;
		case "key":
			// Runs a single frame with the named key down; a missing or unknown key name throws,
			// and Main prints the error.
			Engine.Frame(FRAME_TIME, Enum.Parse<KeyCode>(words[1]));
			break;
		case "send":
			// The slice of words after the method name becomes the argument array, so every
			// argument arrives as a string.
			Find(words[1]).SendMessage(words[2], (object[])words[3..]);
			break;
		case "show":
			// Starts only from root objects, because Show recurses into children itself.
			foreach (GameObject go in GameObject.all.FindAll(g => g.transform.parent == null))
			{
				Show(go.transform, string.Empty);
			}
			break;
		default:
			Console.WriteLine("commands: frame [n] | key Escape | send <object>[#n] <method> [args] | show");
			break;
		}
	}

	/// <summary>The active object of that name; name#n takes the n-th of several.</summary>
	private static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		// Only exact name matches that are active in the hierarchy count.
		List<GameObject> found = GameObject.all.FindAll(g => g.name == parts[0] && g.activeInHierarchy);
		if (found.Count == 0)
		{
			throw new ArgumentException("no active object " + parts[0]);
		}
		// n is 1-based, so "Gems#2" takes index 1; an n past the match count throws, and Main
		// prints the error.
		return found[parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0];
	}

	private static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		// An inactive object is skipped along with its whole subtree, since the recursion below
		// never runs for it.
		if (!go.active)
		{
			return;
		}
		UILabel label = go.GetComponent<UILabel>();
		UIButton button = go.GetComponent<UIButton>();
		UISprite sprite = go.GetComponent<UISprite>();
		AudioSource audio = go.GetComponent<AudioSource>();
		string line = indent + go.name + (label != null ? ": " + label.text : string.Empty);
		// A button is marked off when the component is disabled or when it reports itself not
		// enabled.
		if (button != null && !(button.enabled && button.isEnabled))
		{
			line += " (button off)";
		}
		// && binds tighter than ||, so either a disabled sprite or a disabled renderer marks the
		// object hidden.
		if (sprite != null && !sprite.enabled || go.GetComponent<Renderer>() != null && !go.GetComponent<Renderer>().enabled)
		{
			line += " (hidden)";
		}
		if (audio != null)
		{
			line += audio.isPlaying ? " (sound playing)" : " (sound off)";
		}
		if (go.GetComponent<Animation>() != null)
		{
			foreach (AnimationState state in go.GetComponent<Animation>())
			{
				// Only enabled states are printed, for example " [handHolderWalk time 0.25 weight
				// 1.00]".
				line += state.enabled ? string.Format(" [{0} time {1:F2} weight {2:F2}]", state.name, state.normalizedTime, state.weight) : string.Empty;
			}
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
		{
			Show(t.GetChild(i), indent + "  ");
		}
	}
}
