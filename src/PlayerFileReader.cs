using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the player tables from text files in Resources. In each file the first line is skipped as
/// a header, and each following line holds comma-separated values.
/// </summary>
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
			char[] separator = new char[]
			{
				'\n'
			};
			// The file must have exactly one header line and four data lines. The second and third
			// columns of each data line are passed to HoldBowState.
			string[] array = (Resources.Load("Player_Arrow") as TextAsset).text.Trim().Split(separator);
			if (array.Length != 5)
			{
				throw new IOException("Wrong data length");
			}
			float[] array2 = new float[4];
			float[] array3 = new float[4];
			for (int i = 1; i < array.Length; i++)
			{
				char[] separator2 = new char[]
				{
					','
				};
				string[] array4 = array[i].Trim().Split(separator2);
				if (array4.Length != 3)
				{
					throw new IOException("Wrong data length");
				}
				array2[i - 1] = float.Parse(array4[1]);
				array3[i - 1] = float.Parse(array4[2]);
			}
			HoldBowState.InitializeArrow(array2, array3);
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
			char[] separator = new char[]
			{
				'\n'
			};
			string[] array = (Resources.Load("Player_Buff") as TextAsset).text.Trim().Split(separator);
			if (array.Length != 16)
			{
				throw new IOException("Wrong data length");
			}
			// Three buffs with five levels each, read from lines 1 to 15. Index 0 of each array is
			// left at 0, so the level number can be used as the index. The third buff passes only
			// its last column to Init.
			float[][] array2 = new float[3][];
			float[][] array3 = new float[3][];
			for (int i = 0; i < 3; i++)
			{
				array2[i] = new float[6];
				array3[i] = new float[6];
				for (int j = 0; j < 5; j++)
				{
					int num = j + 1 + i * 5;
					char[] separator2 = new char[]
					{
						','
					};
					string[] array4 = array[num].Trim().Split(separator2);
					if (array4.Length != 4)
					{
						throw new IOException("Wrong data length");
					}
					array2[i][j + 1] = float.Parse(array4[2]);
					array3[i][j + 1] = float.Parse(array4[3]);
				}
			}
			BuffAttributes.Init(array2[0], array3[0], array2[1], array3[1], array3[2]);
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
			char[] separator = new char[]
			{
				'\n'
			};
			string[] array = (Resources.Load("Player_Experience") as TextAsset).text.Trim().Split(separator);
			SkillManager skillManager = MonoInstance<World>.instance.sochoVib_Man.skillManager;
			// One header line plus 61 level rows. The second column of each row is the experience
			// for that level.
			if (array.Length != 62)
			{
				throw new IOException("Wrong data length");
			}
			int[] array2 = new int[61];
			for (int i = 1; i < array.Length; i++)
			{
				char[] separator2 = new char[]
				{
					','
				};
				string[] array3 = array[i].Trim().Split(separator2);
				if (array3.Length != 2)
				{
					throw new IOException("Wrong data length");
				}
				array2[i - 1] = int.Parse(array3[1]);
			}
			skillManager.SetLevelUpExperience(array2);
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
		// Stops at the first table that fails, so any table after it is not loaded.
		return SetArrowAttribute() && SetBuffAttribute() && (SetSkill() && SetExperience());
	}

	private static bool SetSkill()
	{
		try
		{
			char[] separator = new char[]
			{
				'\n'
			};
			string[] array = (Resources.Load("Player_Combat_Skill") as TextAsset).text.Trim().Split(separator);
			char[] separator2 = new char[]
			{
				'\n'
			};
			string[] array2 = (Resources.Load("Player_Passive_Skill") as TextAsset).text.Trim().Split(separator2);
			// The combat file holds 9 skills of 5 levels each after the header, which makes 46
			// lines. The passive file holds 6 skills of 5 levels each, which makes 31 lines.
			if (array.Length != 46 || array2.Length != 31)
			{
				throw new IOException("Wrong data length");
			}
			SkillTree skillTree = MonoInstance<World>.instance.sochoVib_Man.skillManager.skillTree;
			for (int i = 0; i < 9; i++)
			{
				string skillName = string.Empty;
				string description = string.Empty;
				float[] array3 = new float[6];
				int[] array4 = new int[6];
				float[] array5 = new float[6];
				int[] array6 = new int[6];
				float[] array7 = new float[6];
				int[] array8 = new int[6];
				for (int j = 0; j < 5; j++)
				{
					int num = j + 1 + i * 5;
					char[] separator3 = new char[]
					{
						','
					};
					string[] array9 = array[num].Trim().Split(separator3);
					if (array9.Length != 9)
					{
						throw new IOException("Wrong data length");
					}
					skillName = array9[0].ToUpper();
					// Inside a description, # stands for a comma, because the comma already
					// separates the columns.
					description = array9[7].Replace('#', ',');
					array3[j + 1] = float.Parse(array9[2]);
					array5[j + 1] = float.Parse(array9[3]);
					array6[j + 1] = int.Parse(array9[4]);
					array7[j + 1] = float.Parse(array9[5]);
					array4[j + 1] = int.Parse(array9[6]);
					array8[j + 1] = int.Parse(array9[8]);
				}
				// Skill i goes to route i/3 and slot i%3. For example, skill 4 lands in route 1,
				// slot 1. The name and description are taken from the skill's last level row.
				skillTree.combatSkills.routes[i / 3][i % 3].SetNode(skillName, description, array3, array4, array7, array6, array5, array8);
			}
			for (int k = 0; k < 6; k++)
			{
				string skillName2 = string.Empty;
				string description2 = string.Empty;
				float[] array10 = new float[6];
				int[] array11 = new int[6];
				int[] array12 = new int[6];
				// For passive skills, level 0 gets a value of 1 while the other arrays keep 0 at
				// index 0.
				array10[0] = 1f;
				for (int l = 0; l < 5; l++)
				{
					int num2 = l + 1 + k * 5;
					char[] separator4 = new char[]
					{
						','
					};
					string[] array13 = array2[num2].Trim().Split(separator4);
					if (array13.Length != 6)
					{
						throw new IOException("Wrong data length");
					}
					skillName2 = array13[0].ToUpper();
					description2 = array13[4].Replace('#', ',');
					array10[l + 1] = float.Parse(array13[2]);
					array11[l + 1] = int.Parse(array13[3]);
					array12[l + 1] = int.Parse(array13[5]);
				}
				skillTree.passiveSkills[k].SetNode(skillName2, description2, array10, array11, array12);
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
