/*
 * Builds the main menu scene and checks several things. At startup it reads money from the save
 * file and sizes the UI root from the screen. Button messages switch panels, and Escape closes
 * stacked overlays. The intro shows on a first game, and music and the video reward are checked.
 * Two flags stay set after a restart: the more-games tip and the free-gem cooldown. Tests that
 * prepare saved data call NewPlayer first and then Menu(false), so that the menu build does not
 * wipe that data.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsMainMenuWithSavedMoneyAndSizesTheRoot()
	{
		Play.NewPlayer();
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Save"));
		// The save file holds gold then gems, separated by a comma; the menu shows 120 and 7 from
		// it.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "Save", "GlobalData.txt"), "120,7");
		// The screen size is set only while the menu is built and restored afterwards, so the root
		// height of 2773 comes from the 1080 by 2340 screen.
		Screen.width = 1080;
		Screen.height = 2340;
		S_MainMenuController menu = Play.Menu(false);
		Screen.width = 1280;
		Screen.height = 720;
		Assert.Equal(2773, menu.menuRoot.manualHeight);
		Assert.True(Play.Shown(menu.menuMain));
		Assert.False(menu.menuStaticLoading.active);
		Assert.False(Play.Shown(menu.menuSelect) || Play.Shown(menu.menuAccomplish) || Play.Shown(menu.menuSettings) || Play.Shown(menu.menuDailyReward) || Play.Shown(menu.menuTutorialSelect));
		Assert.Equal("120", menu.textGold.text);
		Assert.Equal("7", menu.textGem.text);
		// Startup also loads the five achievements and the string table.
		Assert.Equal(5, GlobalData.achievementManager.achievementArray.Length);
		Assert.Equal("Revive here?", GlobalStringManager.dict["purchase_revive"]);
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void BrokenTableQuits()
	{
		// The data row has three values under four headings; loading it makes the menu ask to quit
		// rather than throw.
		Play.WithTable("Item_Drawing", "id,name,damage,durability\n0,Hand,0\n", () => Play.Menu());
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ButtonsShowAndHideTheirPanels()
	{
		S_MainMenuController menu = Play.Menu();
		// The steps run in order and each one starts from the state the previous one left. After
		// each step, shown[i] must be the only active panel of panels. For example, HIdeAccomplish
		// returns to menuSelect and WorldSelectHide returns to menuMain.
		string[] steps = { "SelectWorld", "EnterAccomplishment", "HIdeAccomplish", "EnterDailyReward", "HideDailyReward", "WorldSelectHide", "EnterCourseSelect", "HideCourseSelect", "EnterMenuSettings", "HideMenuSettings" };
		NewUIBase[] shown = { menu.menuSelect, menu.menuAccomplish, menu.menuSelect, menu.menuDailyReward, menu.menuSelect, menu.menuMain, menu.menuTutorialSelect, menu.menuMain, menu.menuSettings, menu.menuMain };
		NewUIBase[] panels = { menu.menuMain, menu.menuSelect, menu.menuAccomplish, menu.menuDailyReward, menu.menuTutorialSelect, menu.menuSettings };
		for (int i = 0; i < steps.Length; i++)
		{
			Play.Send("MainMenuController", steps[i]);
			Assert.Equal(new[] { shown[i] }, System.Array.FindAll(panels, Play.Shown));
		}
		// menuRate is not in panels, so only its own visibility is checked.
		Play.Send("MainMenuController", "EnterMenuRate");
		Assert.True(Play.Shown(menu.menuRate));
	}

	[Fact]
	public void EscapeClosesTheTopmostOverlay()
	{
		S_MainMenuController menu = Play.Menu();
		menu.menuInAppBuy.Show();
		menu.menuBuyComfirmation.Show();
		// The first Escape hides menuInAppBuy while the confirmation stays open. The second Escape
		// hides the confirmation, and the third leaves menuMain shown.
		Play.Frames(1, KeyCode.Escape);
		Assert.False(Play.Shown(menu.menuInAppBuy));
		Assert.True(Play.Shown(menu.menuBuyComfirmation));
		Play.Frames(1, KeyCode.Escape);
		Assert.False(Play.Shown(menu.menuBuyComfirmation));
		Play.Frames(1, KeyCode.Escape);
		Assert.True(Play.Shown(menu.menuMain));

		// World select in Edit mode leaves Edit mode first.
		menu.SelectWorld();
		menu.menuSelect.ChangeMode();
		Play.Frames(1, KeyCode.Escape);
		Assert.Equal(MenuSelect.SelectMode.Normal, menu.menuSelect.mode);
		Assert.True(Play.Shown(menu.menuSelect));
		Play.Frames(1, KeyCode.Escape);
		Assert.True(Play.Shown(menu.menuMain) && !Play.Shown(menu.menuSelect));

		NewUIBase[] submenus = { menu.menuTutorialSelect, menu.menuAccomplish, menu.menuSettings };
		foreach (NewUIBase submenu in submenus)
		{
			// menuMain is hidden before each submenu is shown, so the assertion proves that Escape
			// brings it back rather than it having stayed visible.
			menu.menuMain.Hide();
			submenu.Show();
			Play.Frames(1, KeyCode.Escape);
			Assert.True(Play.Shown(menu.menuMain) && !Play.Shown(submenu));
		}
		menu.EnterDailyReward();
		// Escape from the daily reward returns to world select, not to the main menu, just as
		// HideDailyReward does.
		Play.Frames(1, KeyCode.Escape);
		Assert.True(Play.Shown(menu.menuSelect) && !Play.Shown(menu.menuDailyReward));
	}

	[Fact]
	public void IntroBlocksCourseSelectAndEscape()
	{
		Play.NewPlayer();
		// FIRSTGAME is stored before the menu is built, so the intro opens at start. After the
		// course select is opened and hidden and Escape is pressed, the tutorial select is still
		// shown.
		PlayerPrefs.SetInt("FIRSTGAME", 1);
		S_MainMenuController menu = Play.Menu(false);
		Assert.True(menu.menuIntro.IsEnabled && Play.Shown(menu.menuIntro));
		menu.EnterCourseSelect();
		menu.HideCourseSelect();
		Play.Frames(1, KeyCode.Escape);
		Assert.True(Play.Shown(menu.menuTutorialSelect));
	}

	[Fact]
	public void MoreGamesTipStaysGoneAfterARestart()
	{
		S_MainMenuController menu = Play.Menu();
		Assert.True(menu.menuMain.imgMoreGamesTip.enabled);
		Play.Send("MainMenuController", "TapMoreGames");
		Assert.False(menu.menuMain.imgMoreGamesTip.enabled);
		// Rebuilding with newPlayer false keeps PlayerPrefs, so the hidden tip shows that the tap
		// was saved.
		menu = Play.Menu(false);
		Assert.False(menu.menuMain.imgMoreGamesTip.enabled);
	}

	[Fact]
	public void MusicSwitch()
	{
		S_MainMenuController menu = Play.Menu();
		Assert.True(menu.bgAudio.isPlaying);
		Play.Send("MainMenuController", "SetMusicEnable", "false");
		Assert.False(menu.bgAudio.isPlaying);
		Play.Send("MainMenuController", "SetMusicEnable", "true");
		Assert.True(menu.bgAudio.isPlaying);
	}

	[Fact]
	public void VideoAdPaysTheRewardAndConfirms()
	{
		S_MainMenuController menu = Play.Menu();
		Play.Send("MainMenuController", "ShowVideoAd");
		// Off Android (NewPlayer sets LinuxPlayer) the video ad pays VIDEO_REWARD_GEMS at once and
		// counts one view.
		Assert.Equal(GlobalData.VIDEO_REWARD_GEMS, GlobalData.gems);
		Assert.Equal(1, PlayerPrefs.GetInt("VideoAdCount"));
		Assert.True(menu.menuVideoBouns.active);
	}

	[Fact]
	public void FreeGemButtonPaysThenCoolsDownAcrossARestart()
	{
		Play.Menu();
		PlayAd freeGem = GameObject.Find("FreeGem").GetComponent<PlayAd>();
		Assert.True(freeGem.btShowAd.isEnabled && freeGem.imgGem.enabled);
		Play.Send("FreeGem", "ShowAd");
		Play.Frames(1);
		Assert.Equal(freeGem.rewardGemNum, GlobalData.gems);
		Assert.False(freeGem.btShowAd.isEnabled || freeGem.imgGem.enabled);
		// Right after the claim, the countdown reads between 04:00 and 05:59.
		Assert.Matches("^0[45]:[0-5][0-9]$", freeGem.TimeText.text);
		// The menu is rebuilt with saved data kept; the button stays disabled, so the cooldown
		// outlives the restart.
		Play.Menu(false);
		freeGem = GameObject.Find("FreeGem").GetComponent<PlayAd>();
		Assert.False(freeGem.btShowAd.isEnabled);
	}
}
