/*
 * Stores per-level, per-scene game progress as text records through SQLiter.SQLiteTT, and passes
 * inventory calls to the same store. Each record key is built as "L" + level + scene + key +
 * index, and the stored value repeats that key followed by '|' and the payload, which GetDataByKey
 * splits back out. Typed getters read the string "-1" as no record and turn the payload into ints
 * or bools. The can-open and can't-open name lists are comma-separated strings, one per level and
 * scene, and adding a name to either list first removes it from the other.
 */
using System;
using System.Collections;
using UnityEngine;

public class SQLManager : MonoBehaviour
{
    static private SQLManager instance;
    /// <summary>
    /// Creates the component lazily on the first call, on a new GameObject named SQLManager, and
    /// returns that same component afterwards.
    /// </summary>
    static public SQLManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("SQLManager").AddComponent(typeof(SQLManager)) as SQLManager;
        }
        return instance;
    }

	// Use this for initialization
	void Start ()
    {

    }
    #region 存储指定key数据
    /// <summary>
    /// Level 1, scene 2, key "_OverGuiZi", index 3 and value 5 give the key "L12_OverGuiZi3" and
    /// the stored text "L12_OverGuiZi3|5". The int is written as decimal text, and both branches
    /// give "0" for zero.
    /// </summary>
    public void SaveDataByKey(string key, int level, int scene, int index, int value = 0)
    {
        string vstr = "";
        {
            if (value == 0)
                vstr = "0";
            else
                vstr = value.ToString();
        }
        SQLiter.SQLiteTT.Instance.AddData("L" + level + scene + key + index, level, scene, "L" + level + scene + key + index + "|" + vstr);
    }
    public void SaveDataByKey(string key, int level, int scene, int index, string value)
    {
        SQLiter.SQLiteTT.Instance.AddData("L" + level + scene + key + index, level, scene, "L" + level + scene + key + index + "|" + value);
    }

    /// <summary>
    /// Builds the key the same way SaveDataByKey does. The sentinel "-1" is returned untouched;
    /// otherwise the payload is the text after the first '|', ending at any second '|'.
    /// </summary>
    public string GetDataByKey(string key, int level, int scene, int index)
    {
        string str = SQLiter.SQLiteTT.Instance.GetValue("L" + level + scene + key + index);
        if (str == "-1")
        {
            return str;

        }
        return str.Split('|')[1];
    }

    #endregion
    #region 获取及存储 上个镜面完成进度
    public void SaveOverGuiZi(int level, int scene, int index, int value)
    {
        SaveDataByKey("_OverGuiZi", level, scene, index, value);

    }
    /// <summary>
    /// Returns -1 when nothing is stored; otherwise the payload is parsed as an int, which throws
    /// if the stored text is not numeric.
    /// </summary>
    public int GetOverGuiZi(int level, int scene, int index)
    {

        string str = GetDataByKey("_OverGuiZi", level, scene, index);

        if (str == "-1")
        {
            return -1;

        }
        else
            return int.Parse(str);
    }
    #endregion

    #region 获取及存储 每个镜子的开启状态
    /// <summary>
    /// Stores 1 or 0 under index 0, with the mirror name folded into the key, so each name has its
    /// own record per level and scene.
    /// </summary>
    public void ChangeGuiZiState(string guiziName, int level, int scene, Boolean open)
    {
        if (open)
            SaveDataByKey("_GuiZiState_" + guiziName, level, scene,0, 1);
        else
            SaveDataByKey("_GuiZiState_" + guiziName, level, scene,0, 0);

    }
    public int GetGuiZiState(string guiziName, int level, int scene)
    {
        string state = GetDataByKey("_GuiZiState_" + guiziName, level, scene, 0);
        if (state == "-1")
            return -1; 
        return int.Parse(state);
    }

    #endregion


    #region 获取及存储 每个场景里面每个物体的触发情况
    /// <summary>
    /// Item records use scene 0 and index 0, so they are kept per level only. Only a stored "1"
    /// counts; a missing record ("-1") reads as false.
    /// </summary>
    public bool GetGetItemState(string itemName, int level)
    {
        string state = GetDataByKey("_GetItemState_" + itemName, level, 0, 0);

        if (state != null && state=="1")
            return true;
        else
            return false;
    }
    /// <summary>
    /// Writes only when isGet is true; passing false leaves any existing record unchanged.
    /// </summary>
    public void ChangeGetItemState(string ItemName, int level, bool isGet)
    {
        if (isGet)
            SaveDataByKey("_GetItemState_" + ItemName, level, 0 ,0, 1);
    }
    #endregion
    #region 存储已经被使用过的事件
    //------只有done事件才会使用该函数
    public int GetOverEvent(int level, int scene, int index)
    {
        // Reads the record at the given index: -1 means none, else the payload is parsed as an
        // int.
        string statestr = GetDataByKey("_OverEvent", level, scene, index);

        if (statestr == "-1")
        {
            return -1;

        }
            return int.Parse(statestr);
    }
    #endregion

    #region 获取并存储放置物体可以放置的状况
    /// <summary>
    /// The string is stored as the payload unchanged, so its format is up to the caller.
    /// </summary>
    public void ChangePutItemState_canGet(string keyName, int level, int scene, string allItems)
    {
        SaveDataByKey("PutItemState_canGet_" + keyName, level, scene, 0, allItems);

    }
    public string GetPutItemState_canGet(string keyName, int level, int scene)
    {
        return (GetDataByKey("PutItemState_canGet_" + keyName, level, scene, 0));
    }
    #endregion

    #region 获取并存储放置物体的状况
    /// <summary>
    /// True only for a stored "1"; a stored "0" and a missing record both give false.
    /// </summary>
    public bool GetPutItemState(string ItemName, int level, int scene)
    {
        string state = GetDataByKey("_PutItemState_" + ItemName, level, scene, 0);
        if (state != null && state == "1")
            return true;

        else
            return false;
    }
    public void ChangePutItemState(string ItemName, int level, int scene,bool isPut)
    {
        if (isPut)
            SaveDataByKey("_PutItemState_" + ItemName, level, scene, 0, 1);
        else
            SaveDataByKey("_PutItemState_" + ItemName, level, scene, 0, 0);

    }
    #endregion


    #region 记录当前场景可拼出物名
    public string GetAllCanOpenName(int level, int scene)
    {
        return GetDataByKey("AllCanOpenName", level, scene, 0);
    }
    /// <summary>
    /// Writes the same key and value shape that SaveDataByKey would build for key "AllCanOpenName"
    /// and index 0, so GetAllCanOpenName reads it back.
    /// </summary>
    public void SetAllCanOpenName(int level, int scene, string str)
    {
        SQLiter.SQLiteTT.Instance.AddData("L" + level + scene + "AllCanOpenName" + "0", level, scene, "L" + level + scene + "AllCanOpenName" + "0" + "|" + str);

    }
    /// <summary>
    /// Matches whole comma-separated entries exactly: in "ab,c", the key "a" is not found but "c"
    /// is.
    /// </summary>
    private bool isContainsValue(string list, string key)
    {
        string[] allValues = list.Split(',');
        foreach (string c in allValues)
        {
            if (c == key)
            {
                return true;
            }
          
        }
        return false;
    }
    /// <summary>
    /// Takes scene before level, while the getters and setters take level before scene. Removing
    /// the name from the can't-open list first keeps it in at most one of the two lists for this
    /// level and scene.
    /// </summary>
    public void addCanOpenName(string name, int sceneIndex, int levelIndex)
    {
        deleDontCanOpenName(name, sceneIndex, levelIndex);
        string arrData = GetAllCanOpenName(levelIndex, sceneIndex);

        // "-1" means no list is stored yet, and "" that its last name was removed, so the name
        // becomes the whole list. An entry already present is not added twice.
        if (arrData != "-1" && arrData != "")
        {
            if (!isContainsValue(arrData, name))
            {
                arrData = arrData + "," + name;
            }
        }

        else
        {
            arrData = name;
        }

        SetAllCanOpenName(levelIndex, sceneIndex, arrData);
    }
    /// <summary>
    /// Rebuilds a comma list without any entry equal to key: {"a","b","a"} with key "a" gives "b",
    /// and removing the only entry gives "".
    /// </summary>
    string deleKeyAndRegroup(string[] arr, string key)
    {
        string st = "";
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] != key)
            {
                if (st != "")
                {
                    st = st + "," + arr[i];
                }
                else
                    st = arr[i];
            }
        }
        return st;

    }
    /// <summary>
    /// Writes back only when the list exists and holds the name, so removing an absent name leaves
    /// the store untouched.
    /// </summary>
    public void deleCanOpenName(string name, int sceneIndex, int levelIndex)
    {
        string arrData = GetAllCanOpenName(levelIndex, sceneIndex);
        if (arrData != "-1")
        {
            if (isContainsValue(arrData, name))
            {
                string[] allValues = arrData.Split(',');
                arrData = deleKeyAndRegroup(allValues, name);
                SetAllCanOpenName(levelIndex, sceneIndex, arrData);
            }
        }
    }
    public string GetAllDontCanOpenName(int level, int scene)
    {
        return GetDataByKey("AllDontCanOpenName", level, scene, 0);
    }
    public void SetAllDontCanOpenName(int level, int scene, string str)
    {
        SQLiter.SQLiteTT.Instance.AddData("L" + level + scene + "AllDontCanOpenName" + "0", level, scene, "L" + level + scene + "AllDontCanOpenName" + "0|"+ str);
    }
    public void deleDontCanOpenName(string name, int sceneIndex, int levelIndex)
    {
        string arrData = GetAllDontCanOpenName(levelIndex, sceneIndex);
        if (arrData != "-1")
        {
            if (isContainsValue(arrData, name))
            {
                string[] allValues = arrData.Split(',');
                arrData = deleKeyAndRegroup(allValues, name);
                SetAllDontCanOpenName(levelIndex, sceneIndex, arrData);
            }
        }

    }
    /// <summary>
    /// Mirrors addCanOpenName: moves the name out of the can-open list, then appends it here unless
    /// it is already present; a missing ("-1") or empty list makes the name the whole list.
    /// </summary>
    public void addDontCanOpenName(String DontCanOpen, int sceneIndex, int levelIndex)
    {
        deleCanOpenName(DontCanOpen, sceneIndex, levelIndex);
        string arrData = GetAllDontCanOpenName(levelIndex, sceneIndex);

        if (arrData != "-1" && arrData != "")
        {
            if (!isContainsValue(arrData, DontCanOpen))
            {
                arrData = arrData + "," + DontCanOpen;

            }
        }

        else
        {
            arrData = DontCanOpen;
        }

        SetAllDontCanOpenName(levelIndex, sceneIndex, arrData);
    }
    #endregion
    

    #region 记录本场景已经显示的物体名
    public string GetAllShowOBJName(int level, int scene)
    {
        return GetDataByKey("AllShowOBJName", level, scene, 0);
    }
    public void SetAllShowOBJName(int level, int scene, string str)
    {
        SQLiter.SQLiteTT.Instance.AddData("L" + level + scene + "AllShowOBJName" + "0", level, scene, "L" + level + scene + "AllShowOBJName" + "0|"+str);

    }
    #endregion

    #region 背包管理
    public ArrayList GetInventory()
    {
        return SQLiter.SQLiteTT.Instance.GetAllInventory();
    }
    /// <summary>
    /// Records the item under GameManager.cur_level with the given times.
    /// </summary>
    public void AddItem(string itemName,int level=1, int times = 1)
    {
        SQLiter.SQLiteTT.Instance.Add_inventoryItem(itemName,GameManager.cur_level, times);
    }
    public bool UseItem(string itemName)
    {
        //使用
       return  SQLiter.SQLiteTT.Instance.UseItem(itemName);
    }
    public int GetItemCount(string itemName)
    {
        return SQLiter.SQLiteTT.Instance.GetItemCount(itemName);
    }
    #endregion

    #region 获取及存储 每个OP是否开启

    public void ChangeOPState(string opName, int level, int scene, Boolean open)
    {
        if (open)
            SaveDataByKey("OP" + opName, level, scene, 0, 1);
        else
            SaveDataByKey("OP" + opName, level, scene, 0, 0);

    }
    /// <summary>
    /// A stored "1" gives true and a missing record ("-1") gives Def; "0" or any other text gives
    /// false.
    /// </summary>
    public bool GetOPState(string opName, int level, int scene,Boolean Def)
    {
        string state = GetDataByKey("OP" + opName, level, scene, 0);

        if (state != null && state == "1")
            return true;
        else
            if (state == "-1")
        {
            if (Def)
            {
                return true;

            }
            else
                return false;
        }
        else if (state == "0")
            return false;
        else
            return false;
    }

    #endregion

    /// <summary>
    /// 删除所有数据
    /// </summary>
    public void DeleAllData(int level)
    {
        SQLiter.SQLiteTT.Instance.DeleteAllTableInfo(level);
    }
    public void DeleAll() {
        SQLiter.SQLiteTT.Instance.DeleteAll();
    }

}
