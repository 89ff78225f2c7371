using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game ad break of GameManager.showInAD: counts the given seconds down on screen, then closes
/// and runs the action.
/// </summary>
public class InAdPanel : MonoBehaviour
{
	Text timeText;
	Action overAction;
	int timeLeft;

	void Awake()
	{
		timeText = transform.Find("root/time").GetComponent<Text>();
	}

	public void showAD(int second, Action over)
	{
		overAction = over;
		timeLeft = second;
		CancelInvoke();
		countDown();
		if (timeLeft > 0)
		{
			InvokeRepeating("countDown", 1, 1);
		}
	}

	void countDown()
	{
		timeText.text = timeLeft + "";
		if (timeLeft <= 0)
		{
			CancelInvoke();
			Destroy(gameObject);
			if (overAction != null)
			{
				overAction();
			}
			return;
		}
		timeLeft--;
	}
}
