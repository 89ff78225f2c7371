using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 攻略每页的文字，读自 Data/TipData（Excel XML 表 Sheet1，第一行为表头）。
/// Columns: level, page, Chinese, English, Japanese. Read once, on first use.
/// </summary>
public class readTipData
{
	static Dictionary<string, string[]> tipDire;

	/// <summary>
	/// The text of hint page `page` of level `level` in the system language (as readItemData
	/// picks it; English when that cell is empty); "" for a page the table does not have.
	/// </summary>
	public static string getInfo(int level, int page)
	{
		if (tipDire == null)
		{
			read();
		}
		string[] data;
		if (!tipDire.TryGetValue(level + "_" + page, out data))
		{
			return "";
		}
		int pos;
		switch (Application.systemLanguage)
		{
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				pos = 0;
				break;
			case SystemLanguage.Japanese:
				pos = 2;
				break;
			default:
				pos = 1;
				break;
		}
		if (data[pos] == "")
		{
			return data[1];
		}
		return data[pos];
	}

	static void read()
	{
		tipDire = new Dictionary<string, string[]>();
		TextAsset ta = Resources.Load("Data/TipData") as TextAsset;
		if (ta == null)
		{
			Debug.Log("没有找到 Data/TipData");
			return;
		}
		XmlDocument xmlDoc = new XmlDocument();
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
			return;
		}
		int rowPos = 0;
		foreach (XmlNode row in nodeList)
		{
			if (row.Name != "Row")
			{
				continue;
			}
			rowPos++;
			// 第一行是表头
			if (rowPos == 1)
			{
				continue;
			}
			string level = cell(row, 0).Trim();
			string page = cell(row, 1).Trim();
			if (level == "" || page == "")
			{
				continue;
			}
			tipDire[level + "_" + page] = new string[] { cell(row, 2), cell(row, 3), cell(row, 4) };
		}
	}

	//单元格文字，没有则为空
	static string cell(XmlNode row, int index)
	{
		if (index >= row.ChildNodes.Count || row.ChildNodes[index].FirstChild == null)
		{
			return "";
		}
		return row.ChildNodes[index].FirstChild.InnerText;
	}
}
