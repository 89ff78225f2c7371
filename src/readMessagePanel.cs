using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Talk panel of GameManager.showTalk: shows the lines of talk id from Data/TalkInfo one at a
/// time; each click on the panel shows the next. After the last line the panel closes and the
/// callback runs. A talk with no lines closes at once.
/// </summary>
public class readMessagePanel : MonoBehaviour
{
	public delegate void talkOverCallback();

	Text talkText;
	List<string> lines = new List<string>();
	int cur_line;
	talkOverCallback overCB;
	bool isClose;

	void Awake()
	{
		talkText = transform.Find("root/Text").GetComponent<Text>();
		NewEventInterface.AddOnEvent(transform, onClick, "onClick");
	}

	public void showTalk(int id, talkOverCallback cb)
	{
		lines = readTextData.getLines("Data/TalkInfo", id);
		overCB = cb;
		cur_line = -1;
		nextLine();
	}

	void onClick(Transform tr)
	{
		nextLine();
	}

	void nextLine()
	{
		if (isClose)
			return;
		cur_line++;
		if (cur_line < lines.Count)
		{
			talkText.text = lines[cur_line];
			return;
		}
		// Closed before the callback, so a talk started by the callback finds this one gone.
		close();
		if (overCB != null)
		{
			overCB();
		}
	}

	/// <summary>
	/// Removes the panel without running the callback (GameManager does this when a new talk
	/// replaces it).
	/// </summary>
	public void close()
	{
		if (isClose)
			return;
		isClose = true;
		Destroy(gameObject);
	}
}
