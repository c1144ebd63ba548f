/*
 * Drives the main menu scene. Awake starts the SDK, settings and platform, then loads achievement,
 * money, item and string data and quits the app if any load fails. Start fits the UI root to the
 * screen, initializes save and world data, hides the sub-menus and decides whether the intro runs.
 * Until the platform loading screen is hidden, Update waits out its time and then shows the intro
 * or the main menu. After that, Escape closes the topmost open panel. The remaining public methods
 * switch panels by hiding one and showing another.
 */
using UnityEngine;

using System.Collections;

public class S_MainMenuController : MonoInstance<S_MainMenuController> {
	private void Awake()
	{
		RiseSdk.Instance.Init();
		GlobalData.InitialSettings();		// 이걸 호출해야 정상
		Platform.PlatformInit();
		base.Awake();
		// firstOpen is static, so this block runs only when the scene loads again. On the first
		// load, Update starts the music after the loading screen hides.
		if (firstOpen == false)
		{
            Platform.GetServerTimeForDailyBonus();

			if (GlobalData.musicSwitch)
			{
				bgAudio.Play();
			}
		}

		// Each loader reports failure with false, and the app quits instead of running with
		// missing data.
		if (!AchievementFileReader.SetAchievementAttribute())
		{
			Application.Quit();
		}

		if (!MoneyFileReader.SetConsumableMoney())
		{
			Application.Quit();
		}

		if (!ItemFileReader.SetItemDrawing())
		{
			Application.Quit();
		}

		if (!GlobalStringManager.Initialize())
		{
			Application.Quit();
		}
		firstOpen = false;
	}

	public void EnterCourseSelect()
	{
		menuMain.Hide();
		menuTutorialSelect.Show();
	}

	public void EnterLS()
	{
	}

	public void EnterAccomplishment()
	{
		menuSelect.Hide();
		menuAccomplish.Show();
	}

	public void EnterDailyReward()
	{
		menuMain.Hide();
		menuSelect.Hide();
		menuDailyReward.Show();
	}

	public void EnterMenuSettings()
	{
		menuMain.Hide();
		menuSettings.Show();
	}

	public void EnterMenuRate()
	{
		menuRate.Show();
	}

	/// <summary>
	/// Ignored while the intro is running.
	/// </summary>
	public void HideCourseSelect()
	{
		if (menuIntro.IsEnabled == false)
		{
			menuTutorialSelect.Hide();
			menuMain.Show();
		}
	}

	public void HIdeAccomplish()
	{
		menuAccomplish.Hide();
		menuSelect.Show();
	}

	public void HideDailyReward()
	{
		menuDailyReward.Hide();
		menuSelect.Show();
	}

	public void HideMenuSettings()
	{
		menuSettings.Hide();
		menuMain.Show();
	}

	public void RefreshMoney()
	{
		textGold.text = GlobalData.coins.ToString();
		textGem.text = GlobalData.gems.ToString();
	}

	public void SelectWorld()
	{
		menuMain.Hide();
		menuSelect.Show();
	}

	public void SetMusicEnable(bool enable)
	{
		bgAudio.enabled = enable;
	}

	public void ShowVideoAd()
	{
        Platform.ShowVideoAd(gameObject.name, "VideoBouns", gameObject);
	}

	/// <summary>
	/// Waits for the end of three frames before hiding the Android loading screen.
	/// </summary>
	private IEnumerator HideFakeLoading()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Platform.HideAndroidFakeLoading();
	}

	private void Start()
	{
		int width = 1280;
		int height = 720;

		if (menuRoot != null)
		{
			// Keeps the 1280x720 reference width. A 1024x768 screen is taller than 16:9, so
			// manualHeight becomes round(1280/1024*768) = 960. Wider screens keep 720.
			if ((float)Screen.height / Screen.width > (float)height / width)
			{
				menuRoot.manualHeight = Mathf.RoundToInt((float)width / Screen.width * Screen.height);
			}
			else
			{
				menuRoot.manualHeight = height;
			}
		}
		GlobalData.isTutorial = false;
		SaveHelper.Init();
		WorldInfoManager.Init();
		GlobalDataFile.Init();

		menuSelect.Hide();
		menuTutorialSelect.Hide();
		menuAccomplish.Hide();
		menuSettings.Hide();
		menuDailyReward.Hide();

		// If the loading screen is already gone, the main menu shows now. Otherwise Update shows
		// it when the loading time ends.
		if (Platform.isFakeLoadingHidden)
		{
			menuMain.Show();
			NGUITools.SetActive(menuStaticLoading, false);
		}
		else
		{
			StartCoroutine(HideFakeLoading());
		}

		startTime = Time.time;

		bgAudio.enabled = GlobalData.musicSwitch;

		GlobalData.firstOpenGame = false;
		PlayerPrefs.SetInt("FirstOpen", 0);
		FirstGamePlay = PlayerPrefs.GetInt("FIRSTGAME", 0);

		if (GlobalData.firstOpenGame)
		{
			menuIntro.Initialize();
			menuIntro.IsEnabled = true;
			GlobalData.firstTutorial = true;
			PlayerPrefs.SetInt("FIRSTGAME", 1);
		}
		else
		{
			// A stored FIRSTGAME value of 1 starts the intro immediately and marks the tutorial as
			// the first one.
			if (GlobalData.firstOpenGame == false && PlayerPrefs.GetInt("FIRSTGAME", 0) == 1)
			{
				menuIntro.IsEnabled = true;
				GlobalData.firstTutorial = true;
				menuIntro.Initialize();
				menuIntro.StartIntro();
				FirstGamePlay = PlayerPrefs.GetInt("FIRSTGAME", 0);
			}
			else
			{
				menuIntro.IsEnabled = false;
				GlobalData.firstTutorial = false;
			}
		}
	}

	public void TapMoreGames()
	{
		GlobalData.isOpenedMoreGames = true;
		menuMain.imgMoreGamesTip.enabled = false;
		PlayerPrefs.SetInt("MoreGames", 1);

		Platform.FlurryMoreGames();
		Platform.ShowMoreGames();
	}

	private void Update()
	{
		// While the loading screen is up, nothing below runs. Once fakeLoadingTimeLeft has passed
		// since Start, it hides the screen and shows the intro or the main menu with music.
		if (!Platform.isFakeLoadingHidden)
		{
			if (Time.time - startTime > Platform.fakeLoadingTimeLeft) // Fake Loading check
			{
				Platform.HideFakeLoading();
				NGUITools.SetActive(menuStaticLoading, false);
				Platform.ShowFullScreen();
				if (GlobalData.firstOpenGame && menuIntro.IsEnabled)
				{
					menuIntro.StartIntro();
					return;
				}
				else
				{
					menuMain.Show();
					if (GlobalData.musicSwitch)
					{
						bgAudio.Play();
					}
					NGUITools.SetActive(menuStaticLoading, false);
				}
			}
			else
			{
				return; // no show main menu more
			}
		}

		if (menuIntro.IsEnabled)
		{
			if (Input.GetKeyDown(KeyCode.Escape) && Platform.IsFullScreenShowing())
			{
				Platform.CloseFullScreen();
			}
		}
		else
		{
			// Escape closes the first open panel in this order: purchase dialogs, the platform
			// full-screen view, then sub-menus back to the main menu. The main menu itself ignores
			// Escape.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (menuInAppBuy.gameObject.active)
				{
					menuInAppBuy.Hide();
				}
				else if (menuBuyComfirmation.gameObject.active)
				{
					menuBuyComfirmation.Hide();
				}
				else if (Platform.IsFullScreenShowing())
				{
					Platform.CloseFullScreen();
				}
				else if (menuMain.gameObject.active)
				{
					//nothing
				}
				else if (menuSelect.gameObject.active)
				{
					// In edit mode, Escape leaves edit mode instead of closing the world list.
					if (menuSelect.mode == MenuSelect.SelectMode.Edit)
					{
						menuSelect.ChangeMode();
					}
					else
					{
						menuSelect.Hide();
						menuMain.Show();
					}
				}
				else if (menuTutorialSelect.gameObject.active)
				{
					menuTutorialSelect.Hide();
					menuMain.Show();
				}
				else if (menuAccomplish.gameObject.active)
				{
					menuAccomplish.Hide();
					menuMain.Show();
				}
				else if (menuSettings.gameObject.active)
				{
					menuSettings.Hide();
					menuMain.Show();
				}
				else if (menuDailyReward.gameObject.active)
				{
					HideDailyReward();
				}
			}
		}
	}

	public void VideoBouns() // check success ad button event
	{
		GlobalData.GetVideoReward();
		menuVideoBouns.GetComponent<UIVideoComfirmation>().Show();		 // success ad message
	}

	public void WorldSelectHide()
	{
		menuSelect.Hide();
		menuMain.Show();
	}

	public UIRoot menuRoot;
	public S_MenuMain menuMain;
	public MenuSelect menuSelect;
	public S_MenuCrouseSelect menuTutorialSelect;
	public S_MenuAccomplish menuAccomplish;
	public S_MenuSettings menuSettings;
	public MenuDailyReward menuDailyReward;
	public UIInAppPurchase menuInAppBuy;
	public UIPurchaseConfirmationInMain menuBuyComfirmation;
	public UIQuit menuExit;
	public MenuRate menuRate;
	public UICredit menuCredit;
	public S_MenuIntro menuIntro;
	public GameObject menuStaticLoading;
	public GameObject menuVideoBouns;
	public UILabel textGold;
	public UILabel textGem;
	public AudioSource bgAudio;
	private float startTime;
	public int FirstGamePlay;
	public UIButton btTutorial;
	public UIButton btOption;
	public GameObject PlayFinger;
	public UIButton btPlay;
	public UIPanel pnCreateNewWorld;

	/// <summary>
	/// Keeps its value across scene reloads, so only the first Awake in a run sees true.
	/// </summary>
	private static bool firstOpen = true;
}
