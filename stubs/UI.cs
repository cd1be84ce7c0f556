// Stand-in for Unity's UI, EventSystems, Events and TextMeshPro: controls as plain state with their events. Not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => _listeners.Add(call);
		public void Invoke() => _listeners.ForEach(listener => listener());
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
		public void Invoke(T0 arg0) => _listeners.ForEach(listener => listener(arg0));

		internal void Change(ref T0 field, T0 value)
		{
			if (EqualityComparer<T0>.Default.Equals(field, value))
				return;
			field = value;
			Invoke(value);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}
}

namespace UnityEngine.UI
{
	public sealed class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution;
	}

	public sealed class Mask : MonoBehaviour
	{
	}

	public class Image : MonoBehaviour
	{
		public enum Type { Simple, Filled }
		public enum FillMethod { Horizontal }

		public Sprite sprite;
		public Type type;
		public FillMethod fillMethod;
		public int fillOrigin;
		public float fillAmount = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void Start() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		public virtual void OnDeselect(BaseEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();

		/// <summary>
		/// The click fires whenever OnSubmit is called, with no check on interactable or active
		/// state as a Unity button makes.
		/// </summary>
		public virtual void OnSubmit(BaseEventData eventData) => onClick.Invoke();
	}

	public class Slider : Selectable
	{
		private float _value;

		public float minValue;
		public float maxValue = 1f;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value { get => _value; set => Set(value, true); }

		protected virtual void Set(float input, bool sendCallback)
		{
			input = Math.Clamp(input, minValue, maxValue);
			if (input == _value)
				return;
			_value = input;
			if (sendCallback)
				onValueChanged.Invoke(input);
		}
	}

	public class Toggle : Selectable
	{
		private bool _isOn;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn { get => _isOn; set => onValueChanged.Change(ref _isOn, value); }
	}
}

namespace TMPro
{
	using UnityEngine;
	using UnityEngine.UI;

	public class TextMeshProUGUI : MonoBehaviour
	{
		public string text { get; set; }
	}

	public class TMP_Dropdown : Selectable
	{
		private int _value;

		public UnityEvent<int> onValueChanged = new UnityEvent<int>();

		/// <summary>
		/// Unlike TMP, setting the value does not clamp it to the option list, and no caption is
		/// refreshed; the event fires only when the value changes.
		/// </summary>
		public int value { get => _value; set => onValueChanged.Change(ref _value, value); }

		public void SetValueWithoutNotify(int input) => _value = input;
	}

	public class TMP_InputField : Selectable
	{
		public UnityEvent<string> onSubmit = new UnityEvent<string>();

		public string text { get; set; }

		public void SetTextWithoutNotify(string input) => text = input;
	}
}
