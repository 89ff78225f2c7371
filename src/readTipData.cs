/// <summary>
/// 攻略每页的文字，读自 Data/TipData（Excel XML 表 Sheet1，第一行为表头），through readTextData.
/// Columns: level, page, Chinese, English, Japanese.
/// </summary>
public class readTipData
{
	/// <summary>
	/// The text of hint page `page` of level `level` in the system language (English when that
	/// cell is empty); "" for a page the table does not have.
	/// </summary>
	public static string getInfo(int level, int page)
	{
		foreach (string[] row in readTextData.getRows("Data/TipData"))
		{
			if (readTextData.cell(row, 0) == level + "" && readTextData.cell(row, 1) == page + "")
			{
				string text = readTextData.cell(row, 2 + readTextData.languageIndex());
				return text == "" ? readTextData.cell(row, 3) : text;
			}
		}
		return "";
	}
}
