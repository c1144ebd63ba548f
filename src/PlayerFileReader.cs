/*
 * Loads player balance tables from comma-separated text assets in Resources and pushes them into
 * the arrow, buff, skill and experience holders. Each table starts with a header line, and each
 * loader checks the exact line and column counts before parsing. Any exception, from a missing
 * asset to a bad number, is logged and turned into false. SetPlayerAttribute runs the loaders in
 * order and stops at the first failure.
 */
using System;
using System.IO;
using UnityEngine;

public class PlayerFileReader
{
	private const string PLAYER_ARROW_FILE_NAME = "Player_Arrow";

	private const string PLAYER_BUFF_FILE_NAME = "Player_Buff";

	private const string PLAYER_COMBAT_SKILL_FILE_NAME = "Player_Combat_Skill";

	private const string PLAYER_EXPERIENCE_FILE_NAME = "Player_Experience";

	private const string PLAYER_PASSIVE_SKILL_FILE_NAME = "Player_Passive_Skill";

	private static bool SetArrowAttribute()
	{
		try
		{
			string[] lines = (Resources.Load(PLAYER_ARROW_FILE_NAME) as TextAsset).text.Trim().Split('\n');
			if (lines.Length != 5)
			{
				throw new IOException("Wrong data length");
			}
			float[] damage = new float[4];
			float[] speed = new float[4];
			for (int i = 1; i < lines.Length; i++)
			{
				string[] columns = lines[i].Trim().Split(',');
				if (columns.Length != 3)
				{
					throw new IOException("Wrong data length");
				}
				damage[i - 1] = float.Parse(columns[1]);
				speed[i - 1] = float.Parse(columns[2]);
			}
			HoldBowState.InitializeArrow(damage, speed);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message + "\n" + ex.StackTrace);
			return false;
		}
		return true;
	}

	private static bool SetBuffAttribute()
	{
		try
		{
			string[] lines = (Resources.Load(PLAYER_BUFF_FILE_NAME) as TextAsset).text.Trim().Split('\n');
			// Expects a header plus three groups of five rows. The arrays have six slots so that
			// level n uses index n; index 0 stays 0.
			if (lines.Length != 16)
			{
				throw new IOException("Wrong data length");
			}
			float[][] durations = new float[3][];
			float[][] values = new float[3][];
			for (int i = 0; i < 3; i++)
			{
				durations[i] = new float[6];
				values[i] = new float[6];
				for (int j = 0; j < 5; j++)
				{
					int row = j + 1 + i * 5;
					string[] columns = lines[row].Trim().Split(',');
					if (columns.Length != 4)
					{
						throw new IOException("Wrong data length");
					}
					durations[i][j + 1] = float.Parse(columns[2]);
					values[i][j + 1] = float.Parse(columns[3]);
				}
			}
			BuffAttributes.Init(durations[0], values[0], durations[1], values[1], values[2]);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message + "\n" + ex.StackTrace);
			return false;
		}
		return true;
	}

	private static bool SetExperience()
	{
		try
		{
			string[] lines = (Resources.Load(PLAYER_EXPERIENCE_FILE_NAME) as TextAsset).text.Trim().Split('\n');
			// Resolved before the length check, so a missing World instance fails here with an
			// exception that the catch turns into false.
			SkillManager skillManager = MonoInstance<World>.instance.sochoVib_Man.skillManager;
			// Expects a header plus 61 level thresholds, stored from index 0.
			if (lines.Length != 62)
			{
				throw new IOException("Wrong data length");
			}
			int[] experience = new int[61];
			for (int i = 1; i < lines.Length; i++)
			{
				string[] columns = lines[i].Trim().Split(',');
				if (columns.Length != 2)
				{
					throw new IOException("Wrong data length");
				}
				experience[i - 1] = int.Parse(columns[1]);
			}
			skillManager.SetLevelUpExperience(experience);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message + "\n" + ex.StackTrace);
			return false;
		}
		return true;
	}

	public static bool SetPlayerAttribute()
	{
		// Order matters: && stops at the first false, so a bad arrow file leaves buffs, skills and
		// experience unloaded.
		return SetArrowAttribute() && SetBuffAttribute() && SetSkill() && SetExperience();
	}

	private static bool SetSkill()
	{
		try
		{
			string[] combatLines = (Resources.Load(PLAYER_COMBAT_SKILL_FILE_NAME) as TextAsset).text.Trim().Split('\n');
			string[] passiveLines = (Resources.Load(PLAYER_PASSIVE_SKILL_FILE_NAME) as TextAsset).text.Trim().Split('\n');
			// 46 is a header plus 9 combat skills × 5 levels; 31 is a header plus 6 passive skills
			// × 5 levels.
			if (combatLines.Length != 46 || passiveLines.Length != 31)
			{
				throw new IOException("Wrong data length");
			}
			SkillTree skillTree = MonoInstance<World>.instance.sochoVib_Man.skillManager.skillTree;
			for (int i = 0; i < 9; i++)
			{
				string skillName = string.Empty;
				string description = string.Empty;
				float[] damage = new float[6];
				int[] unlockLevel = new int[6];
				float[] range = new float[6];
				int[] magicCost = new int[6];
				float[] coolDown = new float[6];
				int[] skillPoint = new int[6];
				for (int j = 0; j < 5; j++)
				{
					int row = j + 1 + i * 5;
					string[] columns = combatLines[row].Trim().Split(',');
					if (columns.Length != 9)
					{
						throw new IOException("Wrong data length");
					}
					// Name and description are overwritten on each level row, so the last of the
					// five rows wins. '#' stands in for commas, which would otherwise split the
					// column.
					skillName = columns[0].ToUpper();
					description = columns[7].Replace('#', ',');
					damage[j + 1] = float.Parse(columns[2]);
					range[j + 1] = float.Parse(columns[3]);
					magicCost[j + 1] = int.Parse(columns[4]);
					coolDown[j + 1] = float.Parse(columns[5]);
					unlockLevel[j + 1] = int.Parse(columns[6]);
					skillPoint[j + 1] = int.Parse(columns[8]);
				}
				// The nine combat skills fill three routes of three; for example, i = 7 goes to
				// routes[2][1].
				skillTree.combatSkills.routes[i / 3][i % 3].SetNode(skillName, description, damage, unlockLevel, coolDown, magicCost, range, skillPoint);
			}
			for (int k = 0; k < 6; k++)
			{
				string skillName = string.Empty;
				string description = string.Empty;
				float[] values = new float[6];
				int[] unlockLevel = new int[6];
				int[] skillPoint = new int[6];
				// Passive values start at 1 in slot 0, while the combat arrays leave slot 0 at 0.
				values[0] = 1f;
				for (int l = 0; l < 5; l++)
				{
					int row = l + 1 + k * 5;
					string[] columns = passiveLines[row].Trim().Split(',');
					if (columns.Length != 6)
					{
						throw new IOException("Wrong data length");
					}
					skillName = columns[0].ToUpper();
					description = columns[4].Replace('#', ',');
					values[l + 1] = float.Parse(columns[2]);
					unlockLevel[l + 1] = int.Parse(columns[3]);
					skillPoint[l + 1] = int.Parse(columns[5]);
				}
				skillTree.passiveSkills[k].SetNode(skillName, description, values, unlockLevel, skillPoint);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message + "\n" + ex.StackTrace);
			return false;
		}
		return true;
	}
}
