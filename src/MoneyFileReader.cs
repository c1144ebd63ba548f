/*
 * Loads the three-column Consumable_Money table through DataTable.Load. Coin and gem rows add pack
 * sizes in table order, and a bundle row sets the amounts of GlobalData's limit sales. Any other
 * kind of row throws, so the load fails.
 */
using System.Collections.Generic;
using System.IO;

public static class MoneyFileReader
{
	public static int[] coinPacks;
	public static int[] gemPacks;

	/// <summary>Each row: coin, gem or bundle, then its coins and gems.</summary>
	public static bool SetConsumableMoney()
	{
		return DataTable.Load(delegate
		{
			List<int> coins = new List<int>();
			List<int> gems = new List<int>();
			foreach (string[] row in DataTable.Read("Consumable_Money", 3))
			{
				if (row[0] == "coin")
				{
					// A coin row uses only column 1, and a gem row below uses only column 2.
					coins.Add(int.Parse(row[1]));
				}
				else if (row[0] == "gem")
				{
					gems.Add(int.Parse(row[2]));
				}
				else if (row[0] == "bundle")
				{
					// With several bundle rows, the last one read wins.
					GlobalData.limitSalesController.bundleCoins = int.Parse(row[1]);
					GlobalData.limitSalesController.bundleGems = int.Parse(row[2]);
				}
				else
				{
					throw new IOException("Unknown pack " + row[0]);
				}
			}
			// The arrays are replaced only after every row is read, so a failed load keeps the
			// earlier ones.
			coinPacks = coins.ToArray();
			gemPacks = gems.ToArray();
		});
	}
}
