/*
 * Worn pieces are indices into both arrays. A piece counts its defense only while its durability
 * is above 0, and ReduceDurability takes one point from each such piece.
 */
using UnityEngine;

public class cytarenClass_ArmorMgr : MonoBehaviour
{
	// Defense and durability of each worn piece.
	public int[] defense = new int[0];
	public int[] durability = new int[0];

	public float GetTotalArmorDefense()
	{
		int total = 0;
		for (int i = 0; i < defense.Length; i++)
		{
			if (durability[i] > 0)
			{
				total += defense[i];
			}
		}
		return total;
	}

	public void ReduceDurability()
	{
		for (int i = 0; i < durability.Length; i++)
		{
			if (durability[i] > 0)
			{
				durability[i]--;
			}
		}
	}
}
