/// <summary>
/// On Show, enables the tip sprite only while isOpenedMoreGames is false, then refreshes the money
/// display.
/// </summary>
public class S_MenuMain : NewUIBase
{
	public UISprite imgMoreGamesTip;

	public override void Show()
	{
		base.Show();
		imgMoreGamesTip.enabled = !GlobalData.isOpenedMoreGames;
		MonoInstance<S_MainMenuController>.instance.RefreshMoney();
	}
}
