/*
 * On enable, shows the first child only when the journal page chosen by pageIndex is complete. A
 * page is complete when every member of its EventName enum has a nonzero PlayerPrefs entry under
 * the member's name. The seven public static checks repeat this for pages 1 to 7.
 */
using UnityEngine;

public class showXiongShou : MonoBehaviour
{
    public int pageIndex;
    // Use this for initialization
    private void OnEnable()
    {
        if (check())
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    bool check()
    {
        // pageIndex 0, or any value outside 1 to 7, hides the child.
        switch (pageIndex)
        {
            case 0:
                return false;
            case 1:
                return page1IsOK();
            case 2:
                return page2IsOK();
            case 3:
                return page3IsOK();
            case 4:
                return page4IsOK();
            case 5:
                return page5IsOK();
            case 6:
                return page6IsOK();
            case 7:
                return page7IsOK();
            default:
                return false;
        }
    }

    /// <summary>
    /// Stops at the first member whose key is unset or 0, and an enum with no members counts as
    /// complete. For example, if one member's key is 1 and another's is unset, the page is
    /// incomplete.
    /// </summary>
    public static bool page1IsOK()
    {
        //遍历所有枚举
        foreach (EventName_1page item in System.Enum.GetValues(typeof(EventName_1page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }
    public static bool page2IsOK()
    {
        //遍历所有枚举
        foreach (EventName_2page item in System.Enum.GetValues(typeof(EventName_2page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }
    public static bool page3IsOK()
    {
        //遍历所有枚举
        foreach (EventName_3page item in System.Enum.GetValues(typeof(EventName_3page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }
    public static bool page4IsOK()
    {
        //遍历所有枚举
        foreach (EventName_4page item in System.Enum.GetValues(typeof(EventName_4page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }
    public static bool page5IsOK()
    {
        //遍历所有枚举
        foreach (EventName_5page item in System.Enum.GetValues(typeof(EventName_5page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }
    public static bool page6IsOK()
    {
        //遍历所有枚举
        foreach (EventName_6page item in System.Enum.GetValues(typeof(EventName_6page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }
    public static bool page7IsOK()
    {
        //遍历所有枚举
        foreach (EventName_7page item in System.Enum.GetValues(typeof(EventName_7page)))
        {
            //获取其日志是否完成
            if (PlayerPrefs.GetInt(item.ToString(), 0) == 0)
                return false;
        }
        return true;
    }

}
