using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box of GameManager.showMessageHaveCB: a title, a message and a button with its own
/// label. The button closes the box and then runs the callback.
/// </summary>
public class messageBoxHaveCB : MonoBehaviour
{
	Text tatilText, messageText, btnText;
	Transform ok_btn;
	Action callback;

	void Awake()
	{
		tatilText = transform.Find("root/tatil").GetComponent<Text>();
		messageText = transform.Find("root/message").GetComponent<Text>();
		ok_btn = transform.Find("root/ok");
		btnText = ok_btn.Find("Text").GetComponent<Text>();
		NewEventInterface.AddOnEvent(ok_btn, onClick, "onClick");
	}

	public void showMessage(string tatil, string message, string btnText_, Action cb)
	{
		tatilText.text = tatil;
		messageText.text = message;
		btnText.text = btnText_;
		callback = cb;
	}

	void onClick(Transform tr)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		Destroy(gameObject);
		// The callback runs once, even if the button is pressed again before the object is gone.
		Action cb = callback;
		callback = null;
		if (cb != null)
		{
			cb();
		}
	}
}
