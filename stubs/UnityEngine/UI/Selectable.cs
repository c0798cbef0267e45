// Plain stand-in of uGUI's controls: Selectable, Button, Slider, InputField, ScrollRect and the layout groups.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	/// <summary>
	/// Controls here keep their values in fields, and Slider and InputField fire onValueChanged
	/// only when a set changes the stored value after clamping or trimming.
	/// </summary>
	public struct ColorBlock {
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock {
			get {
				return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
					disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f };
			}
		}
	}

	public class Selectable : UIBehaviour {
		private bool isInteractable = true;
		private Graphic target;
		private ColorBlock colorBlock = ColorBlock.defaultColorBlock;

		public bool interactable { get { return isInteractable; } set { isInteractable = value; } }
		public Graphic targetGraphic { get { return target ?? GetComponent<Graphic>(); } set { target = value; } }
		public Image image { get { return targetGraphic as Image; } set { target = value; } }
		public ColorBlock colors { get { return colorBlock; } set { colorBlock = value; } }

		public virtual void Select() {
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }

		private ButtonClickedEvent clicked = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }
	}

	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }

		private float current, min, max = 1;
		private bool whole;
		private SliderEvent changed = new SliderEvent();

		public SliderEvent onValueChanged { get { return changed; } set { changed = value; } }
		public float minValue { get { return min; } set { min = value; this.value = current; } }
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public bool wholeNumbers { get { return whole; } set { whole = value; this.value = current; } }
		public float normalizedValue { get { return max == min ? 0 : (current - min) / (max - min); } set { this.value = min + (max - min) * value; } }

		public float value {
			get { return current; }
			set { set(value, true); }
		}

		public void SetValueWithoutNotify(float input) { set(input, false); }

		private void set(float input, bool notify) {
			float v = Mathf.Clamp(input, min, max);
			if (whole) v = Mathf.Round(v);
			if (v == current) return;
			current = v;
			if (notify) changed.Invoke(v);
		}
	}

	public class InputField : Selectable {
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		private string content = "";
		private SubmitEvent endEdit = new SubmitEvent();
		private OnChangeEvent changed = new OnChangeEvent();

		public SubmitEvent onEndEdit { get { return endEdit; } set { endEdit = value; } }
		public OnChangeEvent onValueChanged { get { return changed; } set { changed = value; } }
		public int characterLimit { get; set; }
		/// <summary>
		/// isFocused always gives false and ActivateInputField does nothing, unlike uGUI, where
		/// activating the field focuses it for typing.
		/// </summary>
		public bool isFocused { get { return false; } }

		public string text {
			get { return content; }
			set {
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == content) return;
				content = v;
				changed.Invoke(v);
			}
		}

		public void ActivateInputField() { }
		public void DeactivateInputField() { }
	}

	public class ScrollRect : UIBehaviour {
		private float horizontalPosition, verticalPosition = 1;

		public RectTransform content { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public float horizontalNormalizedPosition { get { return horizontalPosition; } set { horizontalPosition = Mathf.Clamp01(value); } }
		public float verticalNormalizedPosition { get { return verticalPosition; } set { verticalPosition = Mathf.Clamp01(value); } }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		public float spacing { get; set; }
		public bool childForceExpandWidth { get; set; } = true;
		public bool childForceExpandHeight { get; set; } = true;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
