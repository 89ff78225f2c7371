using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tip panel of GameManager.showTip(id): shows tip id from Data/TipInfo. GameManager keeps the
/// panel and calls showTalk again for the next tip; a click anywhere on it closes it.
/// </summary>
public class showTipPanel : MonoBehaviour
{
	Text tipText;

	void Awake()
	{
		tipText = transform.Find("root/Text").GetComponent<Text>();
		NewEventInterface.AddOnEvent(transform, onClick, "onClick");
	}

	public void showTalk(int id)
	{
		var lines = readTextData.getLines("Data/TipInfo", id);
		tipText.text = lines.Count > 0 ? lines[0] : "";
	}

	void onClick(Transform tr)
	{
		Destroy(gameObject);
	}
}
