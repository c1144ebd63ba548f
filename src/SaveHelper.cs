/*
 * Creates a Save folder under the persistent data path and then reads from it. Each subfolder's
 * name becomes a world name, and GlobalData.txt, when present, sets coins and gems.
 * SaveHelper.Init must run first, because the other two Init methods read savePath.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class SaveHelper
{
	public static string savePath;

	public static void Init()
	{
		savePath = Path.Combine(Application.persistentDataPath, "Save");
		Directory.CreateDirectory(savePath);
	}
}

public static class WorldInfoManager
{
	public static List<string> worldNames = new List<string>();

	/// <summary>Each folder in the save folder is a saved world.</summary>
	public static void Init()
	{
		// Clearing first keeps a repeated Init from listing the same worlds twice.
		worldNames.Clear();
		foreach (string dir in Directory.GetDirectories(SaveHelper.savePath))
		{
			worldNames.Add(Path.GetFileName(dir));
		}
	}
}

public static class GlobalDataFile
{
	/// <summary>The save folder's GlobalData.txt holds "coins,gems".</summary>
	public static void Init()
	{
		string file = Path.Combine(SaveHelper.savePath, "GlobalData.txt");
		if (File.Exists(file))
		{
			string[] values = File.ReadAllText(file).Trim().Split(',');
			GlobalData.coins = int.Parse(values[0]);
			GlobalData.gems = int.Parse(values[1]);
		}
	}
}
