using UnityEngine;

/// <summary>
/// Event 面板的控制：sits on the root of an event panel (a close look at an item or clue, opened
/// over the scene); its "return" child closes the panel and goes back to the panel under it
/// (gameSceneManager.lastPanel). baseGuizi.aotoClose, from a step two levels down,
/// clicks that child after a solved step.
/// </summary>
public class Event_guiziContl : MonoBehaviour
{
	Transform returnBtn;

	void Awake()
	{
		returnBtn = transform.Find("return");
		NewEventInterface.AddOnEvent(returnBtn, Click, "onClick");
	}

	public void Click(Transform tr)
	{
		if (tr != null && tr == returnBtn)
		{
			audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
			gameSceneManager.instance.lastPanel(false, false);
		}
	}
}
