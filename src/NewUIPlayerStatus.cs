/*
 * Writes health, defense and oxygen as plain numbers into three labels; each setter just converts
 * its int to text.
 */
using UnityEngine;

public class NewUIPlayerStatus : MonoBehaviour
{
	public UILabel txtHealth;
	public UILabel txtDefense;
	public UILabel txtOxygen;

	public void SetHealthLevel(int health)
	{
		txtHealth.text = health.ToString();
	}

	public void SetDefenseLevel(int defense)
	{
		txtDefense.text = defense.ToString();
	}

	public void SetOxygen(int oxygen)
	{
		txtOxygen.text = oxygen.ToString();
	}
}
