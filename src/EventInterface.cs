using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 给物体绑定事件，事件发生时 receiver.SendMessage(method, 该物体)。
/// "onClick": 点击该物体；"onSliderChang": 它的 Slider 值改变。
/// </summary>
public class EventInterface : MonoBehaviour, IPointerClickHandler
{
	GameObject clickReceiver;
	string clickMethod;

	/// <summary>
	/// A null target is passed over. A new "onClick" binding replaces the old one on that object;
	/// slider bindings are added to the Slider's onValueChanged.
	/// </summary>
	public static void AddOnEvent(GameObject target, GameObject receiver, string method, string eventName)
	{
		if (target == null)
		{
			return;
		}
		switch (eventName)
		{
			case "onClick":
				{
					EventInterface ei = target.GetComponent<EventInterface>();
					if (ei == null)
					{
						ei = target.AddComponent<EventInterface>();
					}
					ei.clickReceiver = receiver;
					ei.clickMethod = method;
				}
				break;
			case "onSliderChang":
				{
					Slider slider = target.GetComponent<Slider>();
					if (slider == null)
					{
						print("没有Slider组件--" + target.name);
						return;
					}
					slider.onValueChanged.AddListener(delegate (float value)
					{
						if (receiver != null)
						{
							receiver.SendMessage(method, target);
						}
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
		// The receiver may have been destroyed (a closed panel) while this object lives on.
		if (clickReceiver != null)
		{
			clickReceiver.SendMessage(clickMethod, gameObject);
		}
	}
}
