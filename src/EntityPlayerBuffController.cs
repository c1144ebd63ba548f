/*
 * Buff figures per level are held in static arrays, and each player has one controller whose level
 * and timeLeft arrays are indexed by the SPEED, STRENGTH and ICE constants. Update counts each
 * timer down every frame, and IceDefense reads BuffAttributes, so Init must have run first.
 */
using UnityEngine;

/// <summary>Buff figures per level from the Player_Buff table (index 0 unused).</summary>
public static class BuffAttributes
{
	public static float[] speedDuration;
	public static float[] speedValue;
	public static float[] strengthDuration;
	public static float[] strengthValue;
	public static float[] iceDefense;

	public static void Init(float[] speedDuration, float[] speedValue, float[] strengthDuration, float[] strengthValue, float[] iceDefense)
	{
		BuffAttributes.speedDuration = speedDuration;
		BuffAttributes.speedValue = speedValue;
		BuffAttributes.strengthDuration = strengthDuration;
		BuffAttributes.strengthValue = strengthValue;
		BuffAttributes.iceDefense = iceDefense;
	}
}

/// <summary>The level and time left of each of the player's buffs: speed, strength and ice.</summary>
public class EntityPlayerBuffController
{
	public const int SPEED = 0;
	public const int STRENGTH = 1;
	public const int ICE = 2;

	public int[] level = new int[3];
	public float[] timeLeft = new float[3];
	private S_EssePlayer player;

	public EntityPlayerBuffController(S_EssePlayer player)
	{
		this.player = player;
	}

	public float IceDefense
	{
		// Ice at level 2 with 0.5 s left gives iceDefense[2]; with no time left it gives 0,
		// whatever the level.
		get { return timeLeft[ICE] > 0f ? BuffAttributes.iceDefense[level[ICE]] : 0f; }
	}

	public void Update()
	{
		for (int i = 0; i < timeLeft.Length; i++)
		{
			// Clamping at 0 means a timeLeft above 0 marks an active buff.
			timeLeft[i] = Mathf.Max(timeLeft[i] - Time.deltaTime, 0f);
		}
	}
}
