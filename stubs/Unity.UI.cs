// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems): components keep their values; input comes from Engine.Click,
// Engine.TypeText and Engine.Slide. Nothing is drawn here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public GameObject pointerPress, pointerEnter;
		public Vector2 position;
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public partial class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
	}

	public partial class MaskableGraphic : Graphic { }

	public partial class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public partial class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public partial class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
	}

	public partial class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public partial class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }
		string _text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public string text
		{
			get { return _text; }
			set
			{
				value = value ?? "";
				if (_text == value) return;
				_text = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public partial class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float _value;
		/// <summary>
		/// These are plain fields here, so changing minValue or maxValue leaves the current value
		/// unclamped and reports nothing; Unity's Slider re-clamps the value when its range
		/// changes.
		/// </summary>
		public float minValue = 0f, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		/// <summary>Clamped to the range; a change is reported to onValueChanged.</summary>
		public float value
		{
			get { return _value; }
			set
			{
				value = Mathf.Clamp(value, minValue, maxValue);
				if (_value == value) return;
				_value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public partial class ScrollRect : EventSystems.UIBehaviour
	{
		public RectTransform content;
	}
}
