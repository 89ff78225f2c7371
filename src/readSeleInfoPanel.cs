using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Choice panel of GameManager.showSele: question id from Data/SeleInfo, whose first row is the
/// question and next rows choices 1 to 4. Choosing one closes the panel and calls the callback
/// with its number (1 to 4), as seleAction expects. Choice objects without text are hidden.
/// </summary>
public class readSeleInfoPanel : MonoBehaviour
{
	public delegate void seleOverCallback(int index);

	Text questionText;
	Transform[] seleBtns = new Transform[4];
	seleOverCallback overCB;
	bool isClose;

	void Awake()
	{
		questionText = transform.Find("root/question").GetComponent<Text>();
		for (int i = 0; i < 4; i++)
		{
			seleBtns[i] = transform.Find("root/sele" + (i + 1));
			NewEventInterface.AddOnEvent(seleBtns[i], onClick, "onClick");
		}
	}

	public void showTalk(int id, seleOverCallback cb)
	{
		overCB = cb;
		List<string> lines = readTextData.getLines("Data/SeleInfo", id);
		questionText.text = lines.Count > 0 ? lines[0] : "";
		for (int i = 0; i < 4; i++)
		{
			bool has = i + 1 < lines.Count;
			seleBtns[i].gameObject.SetActive(has);
			if (has)
			{
				seleBtns[i].GetComponent<Text>().text = lines[i + 1];
			}
		}
	}

	void onClick(Transform tr)
	{
		if (isClose)
			return;
		int index = System.Array.IndexOf(seleBtns, tr) + 1;
		if (index < 1)
			return;
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		isClose = true;
		Destroy(gameObject);
		if (overCB != null)
		{
			overCB(index);
		}
	}
}
