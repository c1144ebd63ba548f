using System.Collections.Generic;

public static class ItemFileReader
{
	public class Item
	{
		public string name;
		public float damage;
		public int durability;
	}

	public static Dictionary<int, Item> items;

	/// <summary>Each row: id, name, damage, durability (0 for what is not a tool).</summary>
	public static bool SetItemDrawing()
	{
		return DataTable.Load(delegate
		{
			items = new Dictionary<int, Item>();
			foreach (string[] row in DataTable.Read("Item_Drawing", 4))
			{
				items[int.Parse(row[0])] = new Item { name = row[1], damage = float.Parse(row[2]), durability = int.Parse(row[3]) };
			}
		});
	}
}
