/*
 * Loads per-game hint text from an XML spreadsheet resource into a static map from game id to
 * country label to text, then serves it by device language. Awake reads the file only while the
 * map is empty, so it loads once per process and the data stays across scenes. getInfo returns ""
 * until the map is filled.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Xml;
public class otherInfo : MonoBehaviour
{
    public static otherInfo instance;
    public static Dictionary<string, Dictionary<string,string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();

    void Awake()
    {
        instance = this;
        if(langhuageDire.Count==0){
            newRead();
        }
    }

    /// <summary>
    /// All Chinese variants map to one label, Japanese to another and every other language to
    /// "USA". For example, getInfo(12) on an English device returns langhuageDire["12"]["USA"], or
    /// logs and returns "" when the game or the country is missing.
    /// </summary>
    public static string getInfo(int gameID){
        string Contury = "";
        SystemLanguage systemLanguage = Application.systemLanguage;
        switch (systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                Contury = "中国";
                break;
            default:
                if (systemLanguage == SystemLanguage.Japanese)
                {
                    Contury = "日本";
                }
                else
                {
                    Contury = "USA";
                }

                break;
        }

        if(!langhuageDire.ContainsKey(gameID+"")){
            MonoBehaviour.print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
            return "";
        }
        if(!langhuageDire[gameID+""].ContainsKey(Contury)){
            MonoBehaviour.print("当前EXCEl里没有该国家提示，请添加Contury--" + Contury);
            return "";
        }

        return langhuageDire[gameID+""][Contury];
    }

    private void newRead() {
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset ta = Resources.Load("Data/OtherInfo") as TextAsset;
        xmlDoc.LoadXml(ta.text);

        XmlNodeList nodeList = null;
        // The document's last child is taken as the workbook. The child whose first attribute is
        // Sheet1 gives the rows, read from its first child's children; if several children match,
        // the last one wins.
        foreach (XmlNode item in xmlDoc.LastChild.ChildNodes)  {
            if (item.Attributes.Count > 0) {
                if (item.Attributes[0].Value == "Sheet1") {
                    nodeList = item.FirstChild.ChildNodes;
                }
            }
        }
        if(nodeList==null){
            return;
        }
        int rowPos = 0;
        foreach (XmlNode childNode in nodeList) {
            if (childNode.Name == "Row") {
                rowPos++;
                // Row one is the header; the cells are country, game id, then tip.
                if(rowPos==1)continue;
                if(childNode.ChildNodes[0]==null)continue;
                if(childNode.ChildNodes[0].ChildNodes[0]==null)continue;
                Dictionary <string,string> tipByCountry = new Dictionary<string, string>();
                string Conturytitle = childNode.ChildNodes[0].ChildNodes[0].InnerText;
                // An empty cell, or one left out at the end of the row, reads as "".
                string gameID = childNode.ChildNodes[1]?.ChildNodes[0]?.InnerText ?? "";
                string tip = childNode.ChildNodes[2]?.ChildNodes[0]?.InnerText ?? "";
                tipByCountry.Add(Conturytitle, tip);

                // An empty country cell stops the whole read, so later rows are never loaded, and
                // the entry built just above is dropped.
                if(Conturytitle==""){
                    return;
                }
                if(!langhuageDire.ContainsKey(gameID)){
                    langhuageDire.Add(gameID, tipByCountry);
                }else{
                    if(!langhuageDire[gameID].ContainsKey(Conturytitle)){
                        langhuageDire[gameID].Add(Conturytitle, tip);
                    }else{
                        // When a game id and country pair repeats, the tip from the last such row
                        // is kept.
                        langhuageDire[gameID][Conturytitle]=tip;
                    }
                }
            }
            
        }
    }
}
