using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the text tables of the talk, choice and tip panels (Data/TalkInfo, Data/SeleInfo,
/// Data/TipInfo), in the same Excel XML shape as readItemData: sheet "Sheet1", a header row, then
/// rows of ID, 中文, English, 日本語. Rows that share an ID are returned in table order. The
/// table is read again on each call, so it is never out of date.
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
		TextAsset ta = Resources.Load(table) as TextAsset;
		if (ta == null)
		{
			MonoBehaviour.print("没有找到表格--" + table);
			return lines;
		}
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(ta.text);

		XmlNodeList nodeList = null;
		foreach (XmlNode item in xmlDoc.LastChild.ChildNodes)
		{
			if (item.Attributes != null && item.Attributes.Count > 0 && item.Attributes[0].Value == "Sheet1")
			{
				nodeList = item.FirstChild.ChildNodes;
			}
		}
		if (nodeList == null)
		{
			return lines;
		}
		int col = GetColumn();
		int rowPos = 0;
		foreach (XmlNode row in nodeList)
		{
			if (row.Name != "Row")
				continue;
			rowPos++;
			// The first row is the header.
			if (rowPos == 1 || GetCell(row, 0) != id + "")
				continue;
			string text = GetCell(row, col);
			if (text == "")
			{
				text = GetCell(row, 2);
			}
			lines.Add(text);
		}
		if (lines.Count == 0)
		{
			MonoBehaviour.print("当前EXCEl里没有该ID，请添加--" + table + " " + id);
		}
		return lines;
	}

	static string GetCell(XmlNode row, int index)
	{
		if (index >= row.ChildNodes.Count)
			return "";
		return row.ChildNodes[index].InnerText.Trim();
	}

	//中文 1，日本語 3，其他语言 English 2
	static int GetColumn()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				return 1;
			case SystemLanguage.Japanese:
				return 3;
			default:
				return 2;
		}
	}
}
