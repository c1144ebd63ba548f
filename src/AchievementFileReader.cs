/*
 * Loads the Achievement table through DataTable.Load into a new AchievementManager published on
 * GlobalData; any exception makes the call return false. Each Achievement reads its progress and
 * level from PlayerPrefs under a key built from its row index. Callers test CheckComplete before
 * OnComplete, which pays that level's gems and saves the next level.
 */
using System;
using UnityEngine;

public static class AchievementFileReader
{
	/// <summary>Each row: name, description, then the target and the gem reward of each level, space-separated.</summary>
	public static bool SetAchievementAttribute()
	{
		return DataTable.Load(delegate
		{
			// Four columns; columns 2 and 3 each hold space-separated ints, and one bad number
			// throws and fails the whole load.
			string[][] rows = DataTable.Read("Achievement", 4);
			AchievementManager manager = new AchievementManager();
			manager.achievementArray = new Achievement[rows.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				manager.achievementArray[i] = new Achievement(i, rows[i][0], rows[i][1], Array.ConvertAll(rows[i][2].Split(' '), int.Parse), Array.ConvertAll(rows[i][3].Split(' '), int.Parse));
			}
			// Assigned only after every row has parsed, so a failed load leaves the earlier
			// manager in place.
			GlobalData.achievementManager = manager;
		});
	}
}

public class AchievementManager
{
	public Achievement[] achievementArray;
}

/// <summary>Progress (count) and the level reached are read from PlayerPrefs.</summary>
public class Achievement
{
	public string name;
	public string description;
	public int[] targets;
	public int[] gems;
	public int count;
	public int Level;
	private string key;

	public Achievement(int index, string name, string description, int[] targets, int[] gems)
	{
		this.name = name;
		this.description = description;
		this.targets = targets;
		this.gems = gems;
		// The key comes from the row position, so moving a row makes it read another row's saved
		// progress.
		key = "Achievement" + index;
		count = PlayerPrefs.GetInt(key + "Count", 0);
		Level = PlayerPrefs.GetInt(key + "Level", 0);
	}

	public bool CheckComplete()
	{
		// A Level past the last target means fully done; with targets {10, 50}, Level 1 and count
		// 50 this returns true.
		return Level < targets.Length && count >= targets[Level];
	}

	public void OnComplete()
	{
		// Gems are read at the current level before the increment; gems[Level] past the end
		// throws, so call this only after CheckComplete.
		GlobalData.gems += gems[Level];
		Level++;
		// Only the level is saved here; count is not written.
		PlayerPrefs.SetInt(key + "Level", Level);
	}
}
