// Plain stand-in of uGUI's graphics: Graphic, Image and Text hold their values; nothing is drawn.
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Graphic : UIBehaviour {
		private Color tint = Color.white;
		[NonSerialized] private Tween fade;

		public virtual Color color { get { return tint; } set { tint = value; } }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		// Moves the alpha of color to the given value over the duration, on the frame clock.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
			fade.Kill();
			if (duration <= 0) { Color c = color; c.a = alpha; color = c; return; }
			fade = DOTween.ToAlpha(() => color, c => color = c, alpha, duration);
			fade.target = this;
		}

		public virtual void SetNativeSize() { }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

		private Sprite mainSprite, otherSprite;
		private float fill = 1;

		public Sprite sprite { get { return mainSprite; } set { mainSprite = value; } }
		public Sprite overrideSprite { get { return otherSprite ?? mainSprite; } set { otherSprite = value; } }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
	}

	public class Text : MaskableGraphic {
		private string value = "";
		private int size = 14;

		public string text { get { return value; } set { this.value = value ?? ""; } }
		public int fontSize { get { return size; } set { size = value; } }
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMaxSize { get; set; } = 40;

		// A plain estimate: half the font size per character.
		public float preferredWidth { get { return value.Length * size * 0.5f; } }
		public float preferredHeight { get { return value.Split('\n').Length * size * 1.2f; } }
	}
}
