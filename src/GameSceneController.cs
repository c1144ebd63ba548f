using UnityEngine;

public class GameSceneController : MonoInstance<GameSceneController>
{
	public NewUIPlaying uiPlaying;
	public NewUIMessage uiMessage;
	public NewUIGainMagic uiGainMagic;
	public UIPurchaseConfirmation uiPurchaseComfirmation;
	public UIInAppPurchase uiInAppPurchase;
	public AdDisplayManager adDisplayManager;
	public GameObject uiRevive;

	// Start runs after every Awake, so the player's SkillManager is there for the player tables.
	// The game quits when any table fails to load, as the menu does.
	private void Start()
	{
		if (!GlobalStringManager.Initialize())
		{
			Application.Quit();
		}
		if (!ItemFileReader.SetItemDrawing())
		{
			Application.Quit();
		}
		if (!MoneyFileReader.SetConsumableMoney())
		{
			Application.Quit();
		}
		if (!PlayerFileReader.SetPlayerAttribute())
		{
			Application.Quit();
		}
	}

	public void ShowRevive()
	{
		uiPlaying.Hide();
		NGUITools.SetActive(uiRevive, true);
	}

	public void HideRevive()
	{
		NGUITools.SetActive(uiRevive, false);
		uiPlaying.Show();
	}
}
