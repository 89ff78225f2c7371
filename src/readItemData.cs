/*
 * Loads item text in three languages from an XML spreadsheet resource into a static map from item
 * id to a string array, and getInfo picks the entry for the device language. The read happens in
 * Start and only while the map is empty, so calls made before any instance has started return "".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;

public class readItemData : MonoBehaviour
{
    public static readItemData instance;
    public Text readData;
    public static Dictionary<string, String[]> langhuageDire = new Dictionary<string, String[]>();
    void Start()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }
    public static string getInfo(string itemID)
    {
        if (!langhuageDire.ContainsKey(itemID))
        {
            return "";
        }
        // Array index 0 holds the sheet's second column and serves all Chinese variants. Index 2
        // serves Japanese, and index 1 serves every other language, so an English device gets
        // data2.
        int languageColumn = 0;

        SystemLanguage systemLanguage = Application.systemLanguage;
        switch (systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                languageColumn = 0;
                break;
            default:
                if (systemLanguage == SystemLanguage.Japanese)
                {
                    languageColumn = 2;
                }
                else
                {
                    languageColumn = 1;
                }

                break;
        }
        return langhuageDire[itemID][languageColumn];
    }
    private void newRead()
    {
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset ta = Resources.Load("Data/itemPro") as TextAsset;
        xmlDoc.LoadXml(ta.text);

        XmlNodeList nodeList = null;
        foreach (XmlNode item in xmlDoc.LastChild.ChildNodes)
        {
            if (item.Attributes.Count > 0)
            {
                if (item.Attributes[0].Value == "Sheet1")
                {
                    nodeList = item.FirstChild.ChildNodes;
                }
            }
        }
        if (nodeList == null)
        {
            return;
        }
        int rowPos = 0;
        foreach (XmlNode childNode in nodeList)
        {
            if (childNode.Name == "Row")
            {
                rowPos++;
                // Row one is the header; the cells are item id followed by three text columns.
                if (rowPos == 1) continue;
                if (childNode.ChildNodes[0] == null) continue;
                if (childNode.ChildNodes[0].ChildNodes[0] == null) continue;
                string itemID = childNode.ChildNodes[0].ChildNodes[0].InnerText;
                // An empty language cell, or one left out at the end of the row, reads as "".
                string data1 = childNode.ChildNodes[1]?.ChildNodes[0]?.InnerText ?? "";

                string data2 = childNode.ChildNodes[2]?.ChildNodes[0]?.InnerText ?? "";
                string data3 = childNode.ChildNodes[3]?.ChildNodes[0]?.InnerText ?? "";

                // An empty id stops the whole read, so the rows after it are never loaded.
                if (itemID == "")
                {
                    return;
                }
                // Unlike otherInfo, the first row for a repeated id is kept and later rows with
                // that id are ignored.
                if (!langhuageDire.ContainsKey(itemID))
                {
                    String[] data = {data1, data2, data3};
                    langhuageDire.Add(itemID, data);
                }

            }

        }
    }
}
