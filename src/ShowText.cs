using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD 上显示选中物品的说明文字。Sits on an object of the HUD that carries a Text; the text comes
/// from readItemData (empty for an unknown name, such as an empty slot's "item").
/// </summary>
public class ShowText : MonoBehaviour
{
	public static ShowText instance;
	Text text;

	void Awake()
	{
		instance = this;
		text = GetComponent<Text>();
	}

	public void showText(string itemName)
	{
		text.text = readItemData.getInfo(itemName);
	}
}
