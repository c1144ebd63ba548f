public class UIInAppPurchase : NewUIBase
{
	public UILabel textCoins;
	public UILabel textGems;

	/// <summary>Pays the bought pack and shows the new balance.</summary>
	public void OnPurchaseConfirm(int index, MoneyType type)
	{
		if (type == MoneyType.Coin)
		{
			GlobalData.coins += MoneyFileReader.coinPacks[index];
		}
		else
		{
			GlobalData.gems += MoneyFileReader.gemPacks[index];
		}
		textCoins.text = GlobalData.coins.ToString();
		textGems.text = GlobalData.gems.ToString();
	}
}
