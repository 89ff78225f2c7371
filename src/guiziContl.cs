using UnityEngine;

/// <summary>
/// 柜子特写面板的控制：sits on the root of a cabinet close-up panel; its "return" child closes the
/// panel and goes back to the panel under it (gameSceneManager.lastPanel). baseGuizi.aotoClose
/// clicks that child after a solved step.
/// </summary>
public class guiziContl : MonoBehaviour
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
