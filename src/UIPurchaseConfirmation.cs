/// <summary>
/// Holds one pending purchase: the five-argument Show stores the price, currency, callback and jump
/// type and fills the labels, and OnConfirm later acts on these fields. That Show must run before
/// OnConfirm, or callBack is still null.
/// </summary>
public class UIPurchaseConfirmation : NewUIBase
{
	public UILabel txtMessage;
	public UILabel txtPrice;
	private int price;
	private MoneyType moneyType;
	private PurchaseCallBack callBack;
	private JumpType jumpType;

	public void Show(string message, int price, MoneyType moneyType, PurchaseCallBack callBack, JumpType jumpType)
	{
		this.price = price;
		this.moneyType = moneyType;
		this.callBack = callBack;
		this.jumpType = jumpType;
		txtMessage.text = message;
		txtPrice.text = price.ToString();
		Show();
	}

	/// <summary>The confirm button: pays and calls back, or without the money sends the player to the shop.</summary>
	public void OnConfirm()
	{
		bool isGem = moneyType == MoneyType.Gem;
		// An equal balance is enough: 50 coins against a price of 50 pays and leaves 0.
		if ((isGem ? GlobalData.gems : GlobalData.coins) >= price)
		{
			if (isGem)
			{
				GlobalData.gems -= price;
			}
			else
			{
				GlobalData.coins -= price;
			}
			Hide();
			callBack();
		}
		else
		{
			Platform.FlurryPurchaseJump((int)jumpType);
			Hide();
			MonoInstance<GameSceneController>.instance.uiInAppPurchase.Show();
		}
	}
}
