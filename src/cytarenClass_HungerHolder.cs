/*
 * Turns exhaustion into lost food: each 4 exhaustion costs one food level, never below 0. For
 * example, adding 9 with none stored drops food by 2 and keeps 1.
 */
using UnityEngine;

public class cytarenClass_HungerHolder : MonoBehaviour
{
	public const int MAX_FOOD_LEVEL = 20;
	private const float EXHAUSTION_PER_FOOD = 4f;

	public int foodLevel = MAX_FOOD_LEVEL;
	public float foodExhaustion;

	public void AddFoodExhuastion(float amount)
	{
		foodExhaustion += amount;
		while (foodExhaustion >= EXHAUSTION_PER_FOOD)
		{
			foodExhaustion -= EXHAUSTION_PER_FOOD;
			foodLevel = Mathf.Clamp(foodLevel - 1, 0, MAX_FOOD_LEVEL);
		}
	}

	public void OnRecoveryAll()
	{
		foodLevel = MAX_FOOD_LEVEL;
		foodExhaustion = 0f;
	}
}
