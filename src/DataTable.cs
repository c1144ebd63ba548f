using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads a table from Resources as PlayerFileReader does: a header line, then rows of comma-separated
/// columns; a row of the wrong width, or a value that does not parse, fails the load.
/// </summary>
public static class DataTable
{
	public static string[][] Read(string name, int columns)
	{
		string[] lines = (Resources.Load(name) as TextAsset).text.Trim().Split('\n');
		string[][] rows = new string[lines.Length - 1][];
		for (int i = 1; i < lines.Length; i++)
		{
			rows[i - 1] = lines[i].Trim().Split(',');
			if (rows[i - 1].Length != columns)
			{
				throw new IOException("Wrong data length");
			}
		}
		return rows;
	}

	public static bool Load(Action load)
	{
		try
		{
			load();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message + "\n" + ex.StackTrace);
			return false;
		}
		return true;
	}
}
