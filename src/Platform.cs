/*
 * Forwards game requests to the current Android activity and takes results back from it.
 * PlatformInit gets the activity through the UnityPlayer Java class and keeps it in the static
 * currentActivity field. Nearly every static method here passes its arguments to a Java method,
 * named by a string, and does nothing when that field is null, as it is on every other platform.
 * The private methods that take a string parse an integer and push it into GlobalData or into the
 * menu and game scene controllers; nothing in this class calls them. Start keeps one Platform
 * instance alive across scene loads.
 */
using System;
using System.Globalization;
using UnityEngine;

public class Platform : MonoBehaviour
{
	private const float FAKE_LOADING_TIME = 5f;

	/// <summary>
	/// Set by PlatformInit and OnAndroidCreate. It is null off Android, which turns every
	/// forwarding method in this class into a no-op.
	/// </summary>
	public static AndroidJavaObject currentActivity;
	public static string dataPath;
	public static float fakeLoadingTimeLeft;
	/// <summary>
	/// Becomes true once PlatformInit finishes its video-ad counter check, so later PlatformInit
	/// calls only refresh jc and currentActivity.
	/// </summary>
	public static bool initLock;
	public static Platform instance;
	public static bool isFakeLoadingHidden;
	/// <summary>
	/// Holds the cached answer of the Java readiness check. IsFullScreenReady stops asking once it
	/// is true, and nothing in this class sets it back to false.
	/// </summary>
	public static bool isFullScreenReady;
	/// <summary>
	/// Handle to the UnityPlayer Java class, kept so that OnAndroidCreate can read the activity
	/// again.
	/// </summary>
	public static AndroidJavaClass jc;

	public static int AndroidSDK = 9;

	public static void CloseFeatureView()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("closeFeatureView", new object[0]);
		}
	}

	public static void CloseFullScreen()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("closeFullScreenSmall", new object[0]);
		}
	}

	public static void DirectToMarket()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("internalDirectToMarket", new object[0]);
		}
	}

	/// <summary>
	/// Methods of this shape box their arguments into an object array in parameter order. The Java
	/// method with the quoted name must take the same number, order and types of parameters for the
	/// call to resolve.
	/// </summary>
	public static void FlurryAchievement(int index, int level)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index,
				level
			};
			currentActivity.Call("flurryAchievement", arg);
		}
	}

	public static void FlurryAdShow()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("flurryAdShow", new object[0]);
		}
	}

	public static void FlurryCombatLevelUp(string name, int level)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				name,
				level
			};
			currentActivity.Call("flurryCombatSkill", arg);
		}
	}

	public static void FlurryCraft(int id)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				id
			};
			currentActivity.Call("flurryCraft", arg);
		}
	}

	public static void FlurryDailyBonus(int day)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				day
			};
			currentActivity.Call("flurryDailyBonus", arg);
		}
	}

	/// <summary>
	/// Maps the damage type to a fixed code: Entity 0, Fall 1, Hunger 2, Drown 3, Cactus 4. Any
	/// other DamageType leaves param at 0, so it reports the same code as Entity.
	/// </summary>
	public static void FlurryDeath(DamageType type)
	{
		int param = 0;
		switch (type)
		{
		case DamageType.Entity:
			param = 0;
			break;
		case DamageType.Fall:
			param = 1;
			break;
		case DamageType.Hunger:
			param = 2;
			break;
		case DamageType.Drown:
			param = 3;
			break;
		case DamageType.Cactus:
			param = 4;
			break;
		}
		// The mapping runs before this null check, so off Android the code is still computed and
		// then dropped.
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				param
			};
			currentActivity.Call("flurryDeath", arg);
		}
	}

	public static void FlurryDungeonEnter(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryDungeonEnter", arg);
		}
	}

	public static void FlurryDungeonSuccess(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryDungeonSuccess", arg);
		}
	}

	public static void FlurryInventorySlot(int count)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				count
			};
			currentActivity.Call("flurryInventorySlot", arg);
		}
	}

	public static void FlurryLevelUp(int level)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				level
			};
			currentActivity.Call("flurryLevelUp", arg);
		}
	}

	public static void FlurryLimitedSales(int type)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				type
			};
			currentActivity.Call("flurryLimitedSales", arg);
		}
	}

	public static void FlurryLimitedSalesTime(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryLimitedSalesTime", arg);
		}
	}

	public static void FlurryMission(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryMission", arg);
		}
	}

	public static void FlurryMoreGames()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("flurryMoreGames", new object[0]);
		}
	}

	public static void FlurryMountBuy(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryMountBuy", arg);
		}
	}

	public static void FlurryMountTame(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryMountTame", arg);
		}
	}

	public static void FlurryPassiveLevelUp(string name, int level)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				name,
				level
			};
			currentActivity.Call("flurryPassiveSkill", arg);
		}
	}

	public static void FlurryPortalCreate()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("flurryPortalCreate", new object[0]);
		}
	}

	public static void FlurryPurchaseCoinEnter(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryPurchaseCoinEnter", arg);
		}
	}

	public static void FlurryPurchaseCoinSuccess(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryPurchaseCoinSuccess", arg);
		}
	}

	public static void FlurryPurchaseGemEnter(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryPurchaseGemEnter", arg);
		}
	}

	public static void FlurryPurchaseGemSuccess(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryPurchaseGemSuccess", arg);
		}
	}

	public static void FlurryPurchaseJump(int type)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				type
			};
			currentActivity.Call("flurryPurchaseJumpType", arg);
		}
	}

	public static void FlurryRate(int type)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				type
			};
			currentActivity.Call("flurryRate", arg);
		}
	}

	public static void FlurryResetLevel(int level)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				level
			};
			currentActivity.Call("flurrySkillResetLevel", arg);
		}
	}

	public static void FlurryResetTimes(int times)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				times
			};
			currentActivity.Call("flurrySkillResetTimes", arg);
		}
	}

	public static void FlurryRevive(int type)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				type
			};
			currentActivity.Call("flurryRevive", arg);
		}
	}

	public static void FlurrySetting(int type)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				type
			};
			currentActivity.Call("flurrySetting", arg);
		}
	}

	public static void FlurryTutorialEnter(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryTutorialEnter", arg);
		}
	}

	public static void FlurryTutorialNext(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryTutorialNext", arg);
		}
	}

	public static void FlurryTutorialQuit(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryTutorialQuit", arg);
		}
	}

	public static void FlurryTutorialStay(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("flurryTutorialStay", arg);
		}
	}

	public static void FlurryWorldSlot(int count)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				count
			};
			currentActivity.Call("flurryWorldSlot", arg);
		}
	}

	/// <summary>
	/// Only sends the request; no time is returned to the caller.
	/// </summary>
	public static void GetServerTimeForDailyBonus()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("getServerTime", new object[0]);
		}
	}

	public static void HideAndroidFakeLoading()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("internalHideFakeLoading", new object[0]);
		}
	}

	/// <summary>
	/// Only sets the flag. OnAndroidCreate reads it to decide whether to fetch the activity again.
	/// </summary>
	public static void HideFakeLoading()
	{
		isFakeLoadingHidden = true;
	}

	public static bool IsFullScreenReady()
	{
		// An ad-free player always gets false, and neither the Java side nor the cache is touched.
		if (GlobalData.isAdFree)
		{
			return false;
		}
		// Java is asked only while the cached value is false. If three calls return false, false,
		// true, a fourth call returns true with no Java call.
		if (currentActivity != null && !isFullScreenReady)
		{
			isFullScreenReady = currentActivity.Call<bool>("isFullScreenSmallReady", new object[0]);
		}
		return isFullScreenReady;
	}

	public static bool IsFullScreenShowing()
	{
		bool result = false;
		if (currentActivity != null)
		{
			result = currentActivity.Call<bool>("isFullScreenShowing", new object[0]);
		}
		return result;
	}

	public static bool IsVideoReady()
	{
		// Short-circuits, so off Android this returns false without any Java call.
		return currentActivity != null && currentActivity.Call<bool>("isVideoReady", new object[0]);
	}

	/// <summary>
	/// Re-reads currentActivity from the cached jc, but only after HideFakeLoading has set the flag
	/// and PlatformInit has created jc.
	/// </summary>
	private void OnAndroidCreate()
	{
		if (isFakeLoadingHidden && jc != null)
		{
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	private void OnBundlePurchaseSuccess(string content)
	{
		// Same parse rule as the other string handlers: text that is not an integer becomes -1,
		// and any negative value is ignored. The parsed number is used only for that check.
		int num = -1;
		if (!int.TryParse(content, out num))
		{
			num = -1;
		}
		if (num >= 0)
		{
			// Reports code 2, tells the limited-sales controller about the purchase, and refreshes
			// the money display when a main menu controller exists.
			FlurryLimitedSales(2);
			GlobalData.limitSalesController.OnPurchaseSuccess();
			if (MonoInstance<S_MainMenuController>.instance != null)
			{
				MonoInstance<S_MainMenuController>.instance.RefreshMoney();
			}
		}
	}

	private void OnCoinPurchaseSuccess(string content)
	{
		int num = -1;
		if (!int.TryParse(content, out num))
		{
			num = -1;
		}
		// Content "3" reports index 3 and confirms it on whichever of the game scene and main menu
		// controllers exist; both get it if both are present.
		if (num >= 0)
		{
			FlurryPurchaseCoinSuccess(num);
			if (MonoInstance<GameSceneController>.instance != null)
			{
				MonoInstance<GameSceneController>.instance.uiInAppPurchase.OnPurchaseConfirm(num, MoneyType.Coin);
			}
			if (MonoInstance<S_MainMenuController>.instance != null)
			{
				MonoInstance<S_MainMenuController>.instance.menuInAppBuy.OnPurchaseConfirm(num, MoneyType.Coin);
			}
		}
	}

	public static void OnDailyBonusGain()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("onBonusGain", new object[0]);
		}
	}

	/// <summary>
	/// Clears the UI that is waiting on the full-screen ad: the game scene's ad display and, only
	/// if its object is active, the main menu's exit menu.
	/// </summary>
	private void OnFullScreenClosed()
	{
		if (MonoInstance<GameSceneController>.instance != null)
		{
			MonoInstance<GameSceneController>.instance.adDisplayManager.HideFullScreenAd();
		}
		if (MonoInstance<S_MainMenuController>.instance != null && MonoInstance<S_MainMenuController>.instance.menuExit.gameObject.active)
		{
			MonoInstance<S_MainMenuController>.instance.menuExit.Hide();
		}
	}

	public static void OnGameFinished()
	{
		if (currentActivity != null)
		{
			// Sends GlobalData.showNotification as the only argument.
			object[] arg = new object[]
			{
				GlobalData.showNotification
			};
			currentActivity.Call("onGameFinished", arg);
		}
	}

	private void OnGemPurchaseSuccess(string content)
	{
		int num = -1;
		if (!int.TryParse(content, out num))
		{
			num = -1;
		}
		if (num >= 0)
		{
			FlurryPurchaseGemSuccess(num);
			if (MonoInstance<GameSceneController>.instance != null)
			{
				MonoInstance<GameSceneController>.instance.uiInAppPurchase.OnPurchaseConfirm(num, MoneyType.Gem);
			}
			if (MonoInstance<S_MainMenuController>.instance != null)
			{
				MonoInstance<S_MainMenuController>.instance.menuInAppBuy.OnPurchaseConfirm(num, MoneyType.Gem);
			}
		}
	}

	public static void PlatformInit()
	{
		// Zeroed on every call and on every platform, before the platform check.
		fakeLoadingTimeLeft = 0f;
		// Off Android both handles are set to null, which disables every forwarding method in this
		// class.
		if (Application.platform != RuntimePlatform.Android)
		{
			jc = null;
			currentActivity = null;
			return;
		}
		// These two lines run on every Android call, so calling PlatformInit again refreshes the
		// activity even after initLock is set.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Ensures the video-ad counter check below runs at most once per process.
		if (initLock)
		{
			return;
		}
		// On first run, starts a 24-hour window with a count of zero.
		if (!PlayerPrefs.HasKey("VideoAdLoginTime"))
		{
			PlayerPrefs.SetInt("VideoAdCount", 0);
			PlayerPrefs.SetString("VideoAdLoginTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		}
		else
		{
			string value = PlayerPrefs.GetString("VideoAdLoginTime");
			// The time is written and read in the invariant culture, so a device culture change
			// between runs does not break the parse.
			TimeSpan timeSpan = DateTime.Now - DateTime.Parse(value, CultureInfo.InvariantCulture);
			// Resets the count once a full day has passed since the window began. A window stamped
			// 30 hours ago is reset and stamped with the current time; one stamped 23 hours ago
			// keeps its count.
			if (timeSpan.TotalHours >= 24.0)
			{
				PlayerPrefs.SetInt("VideoAdCount", 0);
				PlayerPrefs.SetString("VideoAdLoginTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
			}
		}
		initLock = true;
	}

	public static void Purchase(int index)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("purchase", arg);
		}
	}

	/// <summary>
	/// Folds the login-day count into a 1–7 cycle: 0 gives 1, 6 gives 7, 7 gives 1 and 9 gives 3.
	/// Input that is negative or does not parse leaves the current value unchanged.
	/// </summary>
	private void SetAlreadyLoginDays(string content)
	{
		int num = -1;
		if (!int.TryParse(content, out num))
		{
			num = -1;
		}
		if (num >= 0)
		{
			GlobalData.dailyBonusController.continousLoginDays = num % 7 + 1;
		}
	}

	/// <summary>
	/// Every call marks the game online, even when content does not parse. Only a non-negative
	/// count turns on the daily bonus, and it is stored as is, without the 1–7 folding that
	/// SetAlreadyLoginDays applies.
	/// </summary>
	private void SetLoginDays(string content)
	{
		GlobalData.isOnline = true;
		int num = -1;
		if (!int.TryParse(content, out num))
		{
			num = -1;
		}
		if (num >= 0)
		{
			GlobalData.dailyBonusController.needShowDailyBonus = true;
			GlobalData.dailyBonusController.continousLoginDays = num;
		}
	}

	public static void ShowFeatureView(int index)
	{
		// Skipped for ad-free players.
		if (!GlobalData.isAdFree && currentActivity != null)
		{
			object[] arg = new object[]
			{
				index
			};
			currentActivity.Call("showFeatureView", arg);
		}
	}

	public static void ShowFullScreen()
	{
		// Ad-free players skip both the report and the ad. Otherwise the ad show is reported even
		// when currentActivity is null.
		if (!GlobalData.isAdFree)
		{
			FlurryAdShow();
			if (currentActivity != null)
			{
				currentActivity.Call("showFullScreenSmall", new object[0]);
			}
		}
	}

	public static void ShowFullScreenExit()
	{
		if (!GlobalData.isAdFree)
		{
			FlurryAdShow();
			if (currentActivity != null)
			{
				currentActivity.Call("showFullScreenSmallExit", new object[0]);
			}
		}
	}

	public static void ShowMoreGames()
	{
		if (currentActivity != null)
		{
			currentActivity.Call("showMoreGames", new object[0]);
		}
	}

	/// <summary>
	/// On Android, the target object's name and method name go to the Java side as strings. On
	/// other platforms, the named object's method is called at once through SendMessage. Nothing
	/// happens if no object has that name.
	/// </summary>
	public static void ShowVideoAd(string name, string methodName, GameObject obj)
	{
		if (currentActivity != null)
		{
			object[] arg = new object[]
			{
				name,
				methodName
			};
			currentActivity.Call("showVideoAd", arg);
		}
		else if (GameObject.Find(name) != null)
		{
			GameObject.Find(name).SendMessage(methodName);
		}
	}

	/// <summary>
	/// Keeps the first Platform as instance. Any later one destroys its whole game object, not just
	/// this component, and the first one survives scene loads.
	/// </summary>
	private void Start()
	{
		if (instance != null)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		instance = this;
		GameObject.DontDestroyOnLoad(this);
	}
}
