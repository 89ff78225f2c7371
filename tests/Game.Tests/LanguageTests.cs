/*
 * Checks that labels, item names, hints and the level-14 language objects follow
 * Application.systemLanguage. Simplified Chinese and Japanese each get their own texts, and any
 * other language, Italian here, gets English. Each case builds the home scene in the chosen
 * language and loads the rating panel and the level-14 lang prefab onto the UI root. It then reads
 * labels from the UI and makes direct table lookups.
 */
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
	/// <summary>The home scene (its tables wake) with level 14's language objects and the rating panel.</summary>
	static Transform ShowIn(SystemLanguage language)
	{
		// The language is set before the scene is built, so the tables read while the objects wake
		// already use it.
		Application.systemLanguage = language;
		Host.BuildScene("home");
		Engine.Run(0.1f);
		var canvas = Find("Canvas_ui/Root").transform;
		PanelManager.GetInstance().LoadOther("Prefabs/public/PJPanel", canvas);
		var lang = PanelManager.GetInstance().LoadOther("game14/lang", canvas).transform;
		Engine.Run(0.1f);
		return lang;
	}

	static string Shown(Transform lang)
	{
		string s = "";
		// Collects the names of the flag's active children in order, such as "cn fh" for Chinese.
		foreach (Transform child in lang.Find("flag")) if (child.gameObject.activeSelf) s += child.name + " ";
		return s.Trim();
	}

	[Fact]
	public void TextsComeFromTheTablesInTheSystemLanguage()
	{
		var lang = ShowIn(SystemLanguage.ChineseSimplified);
		Assert.Equal("cn fh", Shown(lang));
		Assert.Equal("第十四关", TextAt("Canvas_ui/Root/lang(Clone)/title"));
		Assert.Equal("证物", TextAt("Canvas_ui/Root/lang(Clone)/Text_证物"));
		Assert.Equal("钥匙", readItemData.getInfo("s14_key"));
		Assert.Equal("先找钥匙", GameTIshi.getInfo(14));
		Assert.Equal("必须先打通上一关", langChange.text1());
		Assert.Equal("拒绝", TextAt("Canvas_ui/Root/PJPanel(Clone)/bg/jujue/Text"));
	}

	[Fact]
	public void JapaneseGetsItsOwnColumnAndOtherLanguagesGetEnglish()
	{
		var lang = ShowIn(SystemLanguage.Japanese);
		Assert.Equal("jp fh", Shown(lang));
		Assert.Equal("第14ステージ", TextAt("Canvas_ui/Root/lang(Clone)/title"));
		Assert.Equal("鍵", readItemData.getInfo("s14_key"));
		Assert.Equal("ロープ", readItemData.getInfo("g11_rope"));
		Assert.Equal("まず鍵を探す", GameTIshi.getInfo(14));
		Assert.Equal("断ります", TextAt("Canvas_ui/Root/PJPanel(Clone)/bg/jujue/Text"));

		Restart();
		lang = ShowIn(SystemLanguage.Italian);
		Assert.Equal("en fh", Shown(lang));
		Assert.Equal("Level 14", TextAt("Canvas_ui/Root/lang(Clone)/title"));
		// The object keeps its Chinese name while its text becomes the English one.
		Assert.Equal("Evidence", TextAt("Canvas_ui/Root/lang(Clone)/Text_证物"));
		Assert.Equal("Key", readItemData.getInfo("s14_key"));
		Assert.Equal("Find the key first", GameTIshi.getInfo(14));
		Assert.Equal("You have to get through the last level", langChange.text1());
		Assert.Equal("Unlock in advance", langChange.text2());
		Assert.Equal("Refuse", TextAt("Canvas_ui/Root/PJPanel(Clone)/bg/jujue/Text"));
		Assert.Empty(Engine.Exceptions);
	}
}
