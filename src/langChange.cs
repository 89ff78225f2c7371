/*
 * Provides localized UI strings, picking each one from Application.systemLanguage at call time
 * with a switch. Nothing is cached, so a change of language shows up on the next call. Each method
 * handles its own set of languages and falls back to English for anything not listed, including
 * SystemLanguage.Unknown.
 */
using UnityEngine;

public static class langChange
{
    /// <summary>
    /// Chinese and ChineseSimplified share one string, while Traditional, German, Korean, French
    /// and Japanese each have their own; Russian falls through to English.
    /// </summary>
    public static string text1()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                str = "必须先打通上一关"; break;
            case SystemLanguage.ChineseTraditional:
                str = "必須先打通上一關"; break;
            case SystemLanguage.German:
                str = "Wir müssen über die Hürde"; break;
            case SystemLanguage.Korean:
                str = "우리는 장애물을 통과해야한다"; break;
            case SystemLanguage.French:
                str = "Nous devons franchir l'obstacle"; break;
            case SystemLanguage.Japanese:
                str = "私たちは、ハードルを乗り越える必要があります"; break;
            default:
                str = "You have to get through the last level";
                break;
        }
        return str;
    }

    /// <summary>
    /// Same language set as text1, so Russian users also get the English text here.
    /// </summary>
    public static string text2()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                str = "提前解锁"; break;
            case SystemLanguage.ChineseTraditional:
                str = "提前解鎖"; break;
            case SystemLanguage.German:
                str = "Schalte Voraus"; break;
            case SystemLanguage.Korean:
                str = "미리 잠금 해제"; break;
            case SystemLanguage.French:
                str = "Déverrouillez avance"; break;
            case SystemLanguage.Japanese:
                str = "事前のロックを解除"; break;
            default:
                str = "Unlock in advance";
                break;
        }
        return str;
    }

    /// <summary>
    /// 解锁一页需要5个金币
    /// </summary>
    public static string GetEachTipsText()
    {
        string str = "";
        // Unlike text1, Chinese and ChineseSimplified are separate cases with the same text, and
        // Russian gets its own string.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
                str = "五个金币可以解锁一页提示"; break;
            case SystemLanguage.ChineseSimplified:
                str = "五个金币可以解锁一页提示"; break;
            case SystemLanguage.ChineseTraditional:
                str = "五個金幣可以解鎖一頁提示"; break;
            case SystemLanguage.German:
                str = "Die Freischaltung jeder Seite erfordert 5 Goldmünzen"; break;
            case SystemLanguage.Korean:
                str = "각 페이지의 잠금을 해제하려면 5 개의 금화가 필요합니다."; break;
            case SystemLanguage.French:
                str = "Débloquer chaque page nécessite 5 pièces d'or"; break;
            case SystemLanguage.Russian:
                str = "5 золото отпереть один подсказка"; break;
            case SystemLanguage.Japanese:
                str = "各ページのロックを解除するには5個の金貨が必要です"; break;
            default:
                str = "Each tips can be unlocked with 5 gold coins";
                break;
        }
        return str;
    }

    /// <summary>
    /// Only the three Chinese settings are handled, and all return the same simplified text;
    /// Japanese, Korean and every other language get "Review game".
    /// </summary>
    public static string PJToGetCoins()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
                str = "评论游戏"; break;
            case SystemLanguage.ChineseSimplified:
                str = "评论游戏"; break;
            case SystemLanguage.ChineseTraditional:
                str = "评论游戏"; break;
            default:
                str = "Review game";
                break;
        }
        return str;
    }

    /// <summary>
    /// Covers the same eight languages as GetEachTipsText, but here Chinese and ChineseSimplified
    /// share one case.
    /// </summary>
    public static string GetFreeGoldPJText()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                str = "给个好评"; break;
            case SystemLanguage.ChineseTraditional:
                str = "給個好評"; break;
            case SystemLanguage.German:
                str = "Geben sie ein Großes lob"; break;
            case SystemLanguage.Korean:
                str = "여기 개 호평"; break;
            case SystemLanguage.French:
                str = "- un éloge"; break;
            case SystemLanguage.Japanese:
                str = "好評を与える"; break;
            case SystemLanguage.Russian:
                str = "дать  высокую оценку"; break;
            default:
                str = "Give a good opinion";
                break;
        }
        return str;
    }

    /// <summary>
    /// All three Chinese settings share one string and Japanese has its own; every other language,
    /// Korean and German included, gets English.
    /// </summary>
    public static string GetstoreDetil1()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                str = "30个金币"; break;
            case SystemLanguage.Japanese:
                str = "30個の金貨"; break;
            default:
                str = "30 gold coins";
                break;
        }
        return str;
    }

    /// <summary>
    /// Same three-way choice as GetstoreDetil1: Chinese, Japanese, or English for the rest.
    /// </summary>
    public static string GetstoreDetil_curLevel()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                str = "当前关卡"; break;
            case SystemLanguage.Japanese:
                str = "現在のステージ"; break;
            default:
                str = "Current level";
                break;
        }
        return str;
    }

    /// <summary>
    /// Again Chinese, Japanese or an English default, matching the other store detail texts.
    /// </summary>
    public static string GetstoreDetil2()
    {
        string str = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                str = "所有关卡"; break;
            case SystemLanguage.Japanese:
                str = "すべてのステージ"; break;
            default:
                str = "All levels";
                break;
        }
        return str;
    }
}
