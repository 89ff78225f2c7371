/*
 * Loads a spreadsheet saved as XML from the Data/GameTip resource into a static two-level table,
 * keyed first by game ID and then by country, and serves text from it by device language. Start
 * reads the file only while the table is empty, so later instances and scenes reuse the rows
 * loaded first. getInfo is static and reads the shared table, so it returns "" for every ID until
 * some instance has run Start.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GameTIshi : MonoBehaviour {

    public static GameTIshi instance;

    public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();//一级键为游戏序号 语言为二级键 值为对应文字
    void Start ()
    {
        instance = this;
        if ( langhuageDire.Count == 0)
            newRead();
    }

    public static string getInfo(int gameID)
    {
        string contury = "";
        // Maps the device language to the country key used in the sheet's first column. All three
        // Chinese values share one key, Japanese has its own, and every other language falls back
        // to the USA key. For example, gameID 24 on a Japanese device reads the entry under "24",
        // then the Japanese key.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
                contury = "中国";break;
            case SystemLanguage.Japanese:
                contury = "日本";
                break;
            default:
                //根据语言进行判断
                contury = "USA";break;
        }
        //检测游戏序号是否查找到
        if (!langhuageDire.ContainsKey(gameID + ""))
        {
            MonoBehaviour.print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
            // Both misses log a message and return an empty string rather than null, so the result
            // can go straight into a Text.
            return "";
        }
        if (!langhuageDire[gameID + ""].ContainsKey(contury))
        {
            //检测当前国家在EXCEL里面有没有
            MonoBehaviour.print("当前EXCEl里没有该国家提示，请添加Contury--" + contury);
            return "";
        }
        return langhuageDire[gameID + ""][contury];

    }

    void newRead()
    {
        //读取XML
        XmlDocument xml = new XmlDocument();
        // Clearing the resolver stops the load from fetching any external DTD or entity.
        xml.XmlResolver = null;
        TextAsset xmlAsset = Resources.Load("Data/GameTip") as TextAsset;
        xml.LoadXml(xmlAsset.text);
        XmlNodeList table = null;
        // The document's last child is taken as the spreadsheet root. Its children are scanned for
        // one whose first attribute value is Sheet1, and if several match, the last one wins.
        XmlNode rootNode = xml.LastChild;

        foreach (XmlNode item in rootNode.ChildNodes)
        {
            if (item.Attributes.Count > 0)
            {
                if (item.Attributes[0].Value == "Sheet1")
                {
                    // The matched sheet's first child holds the rows. Only its children named Row
                    // are read below.
                    table = item.FirstChild.ChildNodes;
                }
            }
        }
        if (table != null)
        {
            // i counts Row elements only, so the first Row is treated as a header and skipped.
            int i = 0; ;
            foreach (XmlNode item in table)
            {
                if (item.Name == "Row")
                {
                    i++;
                    //检测是否是第一行
                    if (i == 1)
                    {

                    }
                    else
                    {
                        //每一行必不为空
                        //检测内容是否完整
                        if (item.ChildNodes[0] != null && item.ChildNodes[0].ChildNodes[0] != null)
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            string contury = item.ChildNodes[0].ChildNodes[0].InnerText;//国家
                            // An empty cell, or one left out at the end of the row, reads as "".
                            string gameId = item.ChildNodes[1]?.ChildNodes[0]?.InnerText ?? "";//游戏序号
                            string info = item.ChildNodes[2]?.ChildNodes[0]?.InnerText ?? "";//文字提示
                            dic.Add(contury, info);
                            // An empty country cell ends the whole load with return, so every row
                            // after it is dropped and the dic built for it is discarded.
                            if (contury == ""){
                                return;
                            }
                            // A new game ID takes this row's one-entry dic. A known ID gains the
                            // new country. A repeated ID and country pair is overwritten, so the
                            // last such row in the sheet wins.
                            if (!langhuageDire.ContainsKey(gameId))
                            {
                                //把gameid添加进大字典
                                langhuageDire.Add(gameId, dic);
                            }
                            else if (!langhuageDire[gameId].ContainsKey(contury))
                            {
                                //添加内容
                                langhuageDire[gameId].Add(contury, info);
                            }
                            else
                            {
                                //修改内容
                                langhuageDire[gameId][contury] = info;

                            }
                        }


                    }
                }
            }
        }
    }
}
