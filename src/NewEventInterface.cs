using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 给物体绑定事件，回调时传入该物体的 Transform。
/// "onClick": 点击该物体（IPointerClickHandler）；"ButtononClick": 它的 Button.onClick；
/// "onEditEnd": 它的 InputField 结束编辑。
/// Destroying this component strips the object's "onClick" (scenePanel_common does this for
/// noEventList); Button and InputField listeners live on those components and are removed there
/// (uiManager uses onClick.RemoveAllListeners).
/// </summary>
public class NewEventInterface : MonoBehaviour, IPointerClickHandler
{
	public delegate void callBC(Transform tr);

	callBC clickCall;

	/// <summary>
	/// A null target (an unset inspector field) is passed over. A new "onClick" callback replaces
	/// the old one on that object; Button and InputField callbacks are added to theirs.
	/// </summary>
	public static void AddOnEvent(Transform target, callBC cb, string eventName = "onClick")
	{
		if (target == null)
		{
			return;
		}
		switch (eventName)
		{
			case "onClick":
				{
					NewEventInterface ei = target.GetComponent<NewEventInterface>();
					if (ei == null)
					{
						ei = target.gameObject.AddComponent<NewEventInterface>();
					}
					ei.clickCall = cb;
				}
				break;
			case "ButtononClick":
				{
					Button btn = target.GetComponent<Button>();
					if (btn == null)
					{
						print("没有Button组件--" + target.name);
						return;
					}
					btn.onClick.AddListener(delegate ()
					{
						cb(target);
					});
				}
				break;
			case "onEditEnd":
				{
					InputField input = target.GetComponent<InputField>();
					if (input == null)
					{
						print("没有InputField组件--" + target.name);
						return;
					}
					input.onEndEdit.AddListener(delegate (string text)
					{
						cb(target);
					});
				}
				break;
			default:
				print("不支持的事件--" + eventName);
				break;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (clickCall != null)
		{
			clickCall(transform);
		}
	}
}
