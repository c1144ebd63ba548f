/*
 * Holds the player's skill tree and magic pool, and turns the six passive skills' current values
 * into multipliers for other systems. Init must run before any property is read, because each
 * property reads skillTree, which starts null. Init builds a fresh tree and fills magic to its
 * maximum. Until SetNode gives a passive node its own table, the node has a single value of 1, so
 * oxygen is 10 and max magic is 100. UpdateTimer refills magic by one point per second of
 * deltaTime, capped at maxMagic.
 */
using UnityEngine;

/// <summary>
/// The player's skills: the passive skills' values at their levels (1 at level 0) scale oxygen,
/// jump, swim, fall damage, hunger and magic.
/// </summary>
public class SkillManager
{
	private const int BASE_OXYGEN = 10;
	private const int BASE_MAGIC = 100;
	private const float MAGIC_PER_SECOND = 1f;

	public SkillTree skillTree;
	public float magic;
	public int[] levelUpExperience;
	private NewUIPlayerStatus status;

	public SkillManager(NewUIPlayerStatus status)
	{
		this.status = status;
	}

	public int MaxOxygenLevel
	{
		// The cast truncates, so a value of 1.25 gives 12, not 12.5.
		get { return (int)(BASE_OXYGEN * skillTree.passiveSkills[0].Value); }
	}

	public float JumpSpeedUp
	{
		get { return skillTree.passiveSkills[1].Value; }
	}

	public float SwimSpeedUp
	{
		get { return skillTree.passiveSkills[2].Value; }
	}

	public float FallDamageReduce
	{
		get { return skillTree.passiveSkills[3].Value; }
	}

	public float HungerExhuastionReduce
	{
		get { return skillTree.passiveSkills[4].Value; }
	}

	public int maxMagic
	{
		get { return (int)(BASE_MAGIC * skillTree.passiveSkills[5].Value); }
	}

	public void Init()
	{
		skillTree = new SkillTree();
		magic = maxMagic;
	}

	public void SetLevelUpExperience(int[] experience)
	{
		levelUpExperience = experience;
	}

	public void RecoveryMagic(float amount)
	{
		// If maxMagic falls below the stored magic because a passive value dropped, the next
		// recovery pulls magic down to the new maximum.
		magic = Mathf.Min(magic + amount, maxMagic);
	}

	public void UpdateTimer(float deltaTime)
	{
		RecoveryMagic(MAGIC_PER_SECOND * deltaTime);
	}
}

public class SkillTree
{
	public CombatSkills combatSkills = new CombatSkills();
	/// <summary>
	/// The index fixes the meaning as the SkillManager properties read it: 0 oxygen, 1 jump, 2
	/// swim, 3 fall damage, 4 hunger, 5 magic.
	/// </summary>
	public PassiveSkillNode[] passiveSkills = new PassiveSkillNode[6];

	public SkillTree()
	{
		for (int i = 0; i < passiveSkills.Length; i++)
		{
			passiveSkills[i] = new PassiveSkillNode();
		}
	}
}

/// <summary>Three routes of three combat skills each.</summary>
public class CombatSkills
{
	public CombatSkillNode[][] routes = new CombatSkillNode[3][];

	public CombatSkills()
	{
		for (int i = 0; i < routes.Length; i++)
		{
			routes[i] = new CombatSkillNode[] { new CombatSkillNode(), new CombatSkillNode(), new CombatSkillNode() };
		}
	}
}

/// <summary>A skill's name and description, and its figures per level (index 0 unused).</summary>
public class CombatSkillNode
{
	public string skillName;
	public string description;
	public float[] damage;
	public int[] unlockLevel;
	public float[] coolDown;
	public int[] magicCost;
	public float[] range;
	public int[] skillPoint;
	public int level;

	public void SetNode(string skillName, string description, float[] damage, int[] unlockLevel, float[] coolDown, int[] magicCost, float[] range, int[] skillPoint)
	{
		this.skillName = skillName;
		this.description = description;
		this.damage = damage;
		this.unlockLevel = unlockLevel;
		this.coolDown = coolDown;
		this.magicCost = magicCost;
		this.range = range;
		this.skillPoint = skillPoint;
	}
}

public class PassiveSkillNode
{
	public string skillName;
	public string description;
	public float[] values = new float[] { 1f };
	public int[] unlockLevel;
	public int[] skillPoint;
	public int level;

	public float Value
	{
		// A level at or past values.Length throws IndexOutOfRangeException, so level must stay
		// within whatever table SetNode installed.
		get { return values[level]; }
	}

	public void SetNode(string skillName, string description, float[] values, int[] unlockLevel, int[] skillPoint)
	{
		this.skillName = skillName;
		this.description = description;
		this.values = values;
		this.unlockLevel = unlockLevel;
		this.skillPoint = skillPoint;
	}
}
