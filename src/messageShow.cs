using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box of GameManager.showMessage: a title, a message and one button that closes it.
/// Closing destroys the object, so GameManager.messageShowObj reads null again and the next
/// message can open.
/// </summary>
public class messageShow : MonoBehaviour
{
	Text tatilText, messageText;
	Transform ok_btn;

	void Awake()
	{
		tatilText = transform.Find("root/tatil").GetComponent<Text>();
		messageText = transform.Find("root/message").GetComponent<Text>();
		ok_btn = transform.Find("root/ok");
		NewEventInterface.AddOnEvent(ok_btn, onClick, "onClick");
	}

	public void showMessage(string tatil, string message)
	{
		tatilText.text = tatil;
		messageText.text = message;
	}

	void onClick(Transform tr)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		Destroy(gameObject);
	}
}
