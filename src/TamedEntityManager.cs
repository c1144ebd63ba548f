using System.Collections.Generic;
using UnityEngine;

public class TamedEntityManager : MonoBehaviour
{
	// Favor of each tamed entity, by entity id; riding uses it up by the block.
	public Dictionary<int, float> favorability = new Dictionary<int, float>();

	public bool IsFavorabilityEnough(int entityID)
	{
		return favorability.TryGetValue(entityID, out float favor) && favor > 0f;
	}

	public void DecreaseFavorability(int entityID, float distance)
	{
		favorability[entityID] = Mathf.Max(favorability[entityID] - distance, 0f);
	}
}
