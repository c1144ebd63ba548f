/*
 * Checks the Platform class. Initialization takes the activity only on Android and resets the
 * video ad count once a day. Calls print "Android:" lines when the platform is Android, except ads
 * for ad-free players. Purchase and login-day messages sent to the "Platform" object are handled,
 * and one Platform object is shared across scenes. Android sets the platform and clears initLock
 * before each PlatformInit, because a repeated PlatformInit without clearing it leaves the count
 * as it was.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	private static void Android()
	{
		Application.platform = RuntimePlatform.Android;
		Platform.initLock = false;
		Platform.PlatformInit();
	}

	[Fact]
	public void InitTakesTheActivityOnAndroidOnlyAndResetsTheVideoCountDaily()
	{
		Play.NewPlayer();
		// NewPlayer sets LinuxPlayer, so this init leaves currentActivity null.
		Platform.PlatformInit();
		Assert.Null(Platform.currentActivity);
		Android();
		Assert.NotNull(Platform.jc);
		Assert.NotNull(Platform.currentActivity);
		// The -1 default would show if nothing were written; the first Android init stores 0.
		Assert.Equal(0, PlayerPrefs.GetInt("VideoAdCount", -1));

		PlayerPrefs.SetInt("VideoAdCount", 3);
		// Login times are stored with the invariant culture. A time 23 hours back keeps the count
		// at 3. A time 25 hours back resets it to 0, but only on an init with initLock cleared.
		PlayerPrefs.SetString("VideoAdLoginTime", DateTime.Now.AddHours(-23).ToString(CultureInfo.InvariantCulture));
		Android();
		Assert.Equal(3, PlayerPrefs.GetInt("VideoAdCount"));
		PlayerPrefs.SetString("VideoAdLoginTime", DateTime.Now.AddHours(-25).ToString(CultureInfo.InvariantCulture));
		Platform.PlatformInit();
		Assert.Equal(3, PlayerPrefs.GetInt("VideoAdCount"));
		Android();
		Assert.Equal(0, PlayerPrefs.GetInt("VideoAdCount"));
	}

	[Fact]
	public void CallsReachTheActivityOnAndroidExceptAdsForAdFreePlayers()
	{
		Play.NewPlayer();
		Application.platform = RuntimePlatform.Android;
		// Output collects the console text printed while the menu starts and the calls run.
		string menu = Play.Output(() =>
		{
			Play.Menu(false);
			Play.Send("MainMenuController", "TapMoreGames");
			Platform.FlurryAchievement(2, 3);
			Platform.Purchase(1);
			Platform.ShowFeatureView(4);
		});
		Assert.Contains("Android: showFullScreenSmall()", menu);
		Assert.Contains("Android: showMoreGames()", menu);
		Assert.Contains("Android: flurryAchievement(2, 3)", menu);
		Assert.Contains("Android: purchase(1)", menu);
		Assert.Contains("Android: showFeatureView(4)", menu);
		Assert.False(Platform.IsFullScreenReady());

		GlobalData.isAdFree = true;
		// With isAdFree set, the full-screen and feature-view calls print nothing and readiness
		// reads false.
		Assert.Equal(string.Empty, Play.Output(() => { Platform.ShowFullScreen(); Platform.ShowFeatureView(1); Assert.False(Platform.IsFullScreenReady()); }));
		GlobalData.isAdFree = false;
		Platform.isFullScreenReady = true;
		// Setting isFullScreenReady makes IsFullScreenReady return true without printing; the flag
		// is reset afterwards so later tests start with it false.
		Assert.Equal(string.Empty, Play.Output(() => Assert.True(Platform.IsFullScreenReady())));
		Platform.isFullScreenReady = false;
	}

	[Fact]
	public void PurchaseMessagesPayThePackInEitherScene()
	{
		S_MainMenuController menu = Play.Menu();
		// Coin pack 2 takes coins from 0 to 12000. Bundle 0 then adds 5000 coins and 100 gems,
		// giving 17000 and 100.
		Play.Send("Platform", "OnCoinPurchaseSuccess", "2");
		Assert.Equal(12000, GlobalData.coins);
		Assert.Equal("12000", menu.menuInAppBuy.textCoins.text);
		Play.Send("Platform", "OnBundlePurchaseSuccess", "0");
		Assert.Equal(new[] { 17000, 100 }, new[] { GlobalData.coins, GlobalData.gems });
		Assert.Equal("100", menu.textGem.text);
		// Non-numeric, negative and empty arguments leave both totals unchanged for the gem and
		// bundle handlers.
		foreach (string bad in new[] { "x", "-1", "" })
		{
			Play.Send("Platform", "OnGemPurchaseSuccess", bad);
			Play.Send("Platform", "OnBundlePurchaseSuccess", bad);
		}
		Assert.Equal(new[] { 17000, 100 }, new[] { GlobalData.coins, GlobalData.gems });

		// Game(false) keeps the money. Gem pack 1 adds 55 to the 100 gems, and the game scene's
		// purchase UI shows 155.
		Play.Game(false);
		Play.Send("Platform", "OnGemPurchaseSuccess", "1");
		Assert.Equal(155, GlobalData.gems);
		Assert.Equal("155", MonoInstance<GameSceneController>.instance.uiInAppPurchase.textGems.text);
	}

	[Fact]
	public void FullScreenClosedHidesTheAdOverlayAndTheExitPanel()
	{
		S_MainMenuController menu = Play.Menu();
		menu.menuExit.Show();
		// In the menu this hides the exit panel; in the game scene it deactivates the full-screen
		// ad overlay.
		Play.Send("Platform", "OnFullScreenClosed");
		Assert.False(Play.Shown(menu.menuExit));
		Play.Game(false);
		Play.Send("Platform", "OnFullScreenClosed");
		Assert.False(MonoInstance<GameSceneController>.instance.adDisplayManager.fullScreenAd.active);
	}

	[Fact]
	public void LoginDayMessages()
	{
		Play.Menu();
		GlobalData.isOnline = false;
		GlobalData.dailyBonusController.needShowDailyBonus = false;
		// A non-numeric day count still sets isOnline but does not ask for the daily bonus.
		Play.Send("Platform", "SetLoginDays", "x");
		Assert.True(GlobalData.isOnline);
		Assert.False(GlobalData.dailyBonusController.needShowDailyBonus);
		Play.Send("Platform", "SetLoginDays", "3");
		Assert.True(GlobalData.dailyBonusController.needShowDailyBonus);
		Assert.Equal(3, GlobalData.dailyBonusController.continousLoginDays);
		// SetAlreadyLoginDays stores one more than its argument, and 7 wraps to 1: 6 gives 7,
		// while 7 gives 1.
		Play.Send("Platform", "SetAlreadyLoginDays", "6");
		Assert.Equal(7, GlobalData.dailyBonusController.continousLoginDays);
		Play.Send("Platform", "SetAlreadyLoginDays", "7");
		Assert.Equal(1, GlobalData.dailyBonusController.continousLoginDays);
	}

	[Fact]
	public void VideoAdGoesToTheActivityOnAndroid()
	{
		Play.Menu();
		Android();
		// On Android the video ad goes to the activity with the names MainMenuController and
		// VideoBouns instead of paying at once, so gems stay 0.
		Assert.Contains("Android: showVideoAd(MainMenuController, VideoBouns)", Play.Output(() => Play.Send("MainMenuController", "ShowVideoAd")));
		Assert.Equal(0, GlobalData.gems);
	}

	[Fact]
	public void OnePlatformObjectAcrossScenes()
	{
		Play.Menu();
		Platform first = Platform.instance;
		Play.Game(false);
		Assert.Same(first, Platform.instance);
		// Only one object named Platform exists after the switch from the menu to the game scene.
		Assert.Single(GameObject.all, g => g.name == "Platform");
	}
}
