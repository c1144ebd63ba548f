/*
 * Loads the two-column Global_String table into a key-to-text dictionary; Initialize returns false
 * if anything fails.
 */
using System.Collections.Generic;

public static class GlobalStringManager
{
	public static Dictionary<string, string> dict;

	public static bool Initialize()
	{
		return DataTable.Load(delegate
		{
			dict = new Dictionary<string, string>();
			foreach (string[] row in DataTable.Read("Global_String", 2))
			{
				// Indexer assignment, so a repeated key keeps the later row's text.
				dict[row[0]] = row[1];
			}
		});
	}
}
