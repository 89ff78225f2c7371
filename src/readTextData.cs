using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the text tables of the talk, choice and tip panels (Data/TalkInfo, Data/SeleInfo,
/// Data/TipInfo), in the same Excel XML shape as readItemData: sheet "Sheet1", a header row, then
/// rows of ID, 中文, English, 日本語. Rows that share an ID are returned in table order. The
/// table is read again on each call, so it is never out of date. readTipData reads its table here too.
/// </summary>
public static class readTextData
{
	/// <summary>
	/// Texts of every row with this ID, in the column of the system language. An empty cell falls
	/// back to the English column.
	/// </summary>
	public static List<string> getLines(string table, int id)
	{
		List<string> lines = new List<string>();
		foreach (string[] row in getRows(table))
		{
			if (cell(row, 0) != id + "")
				continue;
			string text = cell(row, 1 + languageIndex());
			lines.Add(text == "" ? cell(row, 2) : text);
		}
		if (lines.Count == 0)
		{
			MonoBehaviour.print("当前EXCEl里没有该ID，请添加--" + table + " " + id);
		}
		return lines;
	}

	/// <summary>
	/// The rows of sheet "Sheet1" after the header, as the texts of their cells.
	/// </summary>
	public static List<string[]> getRows(string table)
	{
		List<string[]> rows = new List<string[]>();
		TextAsset ta = Resources.Load(table) as TextAsset;
		if (ta == null)
		{
			MonoBehaviour.print("没有找到表格--" + table);
			return rows;
		}
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(ta.text);
		foreach (XmlNode item in xmlDoc.LastChild.ChildNodes)
		{
			if (item.Attributes == null || item.Attributes.Count == 0 || item.Attributes[0].Value != "Sheet1")
				continue;
			foreach (XmlNode row in item.FirstChild.ChildNodes)
			{
				if (row.Name != "Row")
					continue;
				string[] cells = new string[row.ChildNodes.Count];
				for (int i = 0; i < cells.Length; i++)
					cells[i] = row.ChildNodes[i].InnerText.Trim();
				rows.Add(cells);
			}
		}
		// The first row is the header.
		if (rows.Count > 0)
			rows.RemoveAt(0);
		return rows;
	}

	public static string cell(string[] row, int index)
	{
		return index < row.Length ? row[index] : "";
	}

	//中文 0，English 1，日本語 2 among a table's three language columns
	public static int languageIndex()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				return 0;
			case SystemLanguage.Japanese:
				return 2;
			default:
				return 1;
		}
	}
}
