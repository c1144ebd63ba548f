/*
 * Static game-wide state: currency, flags and shared controllers. InitialSettings reads three
 * flags from PlayerPrefs, and a key that was never saved falls back to its default, so music is on
 * and firstOpenGame is true on a first run.
 */
using UnityEngine;

public static class GlobalData
{
	public const int VIDEO_REWARD_GEMS = 5;

	public static int coins;
	public static int gems;
	public static bool musicSwitch;
	public static bool firstOpenGame;
	public static bool firstTutorial;
	public static bool isOpenedMoreGames;
	public static bool isTutorial;
	public static bool isAdFree;
	public static bool isOnline;
	public static bool showNotification = true;
	public static LimitSalesController limitSalesController = new LimitSalesController();
	public static DailyBonusController dailyBonusController = new DailyBonusController();
	public static AchievementManager achievementManager;

	public static void InitialSettings()
	{
		musicSwitch = PlayerPrefs.GetInt("Music", 1) == 1;
		firstOpenGame = PlayerPrefs.GetInt("FirstOpen", 1) == 1;
		isOpenedMoreGames = PlayerPrefs.GetInt("MoreGames", 0) == 1;
	}

	public static void GetVideoReward()
	{
		// Adds VIDEO_REWARD_GEMS (5) to the in-memory gems and raises the stored VideoAdCount by
		// one.
		gems += VIDEO_REWARD_GEMS;
		PlayerPrefs.SetInt("VideoAdCount", PlayerPrefs.GetInt("VideoAdCount", 0) + 1);
	}
}

public class LimitSalesController
{
	public int bundleCoins;
	public int bundleGems;

	/// <summary>
	/// Adds the bundle amounts that MoneyFileReader sets from the table's bundle row.
	/// </summary>
	public void OnPurchaseSuccess()
	{
		GlobalData.coins += bundleCoins;
		GlobalData.gems += bundleGems;
	}
}

public class DailyBonusController
{
	public int continousLoginDays;
	public bool needShowDailyBonus;
}
