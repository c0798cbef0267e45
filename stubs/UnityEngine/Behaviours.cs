// Plain stand-in of Unity's Animator, Camera, Canvas and CanvasGroup: value holders, nothing drawn or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	/// <summary>
	/// Empty here: none of Unity's Camera members, such as main or ScreenToWorldPoint, exist.
	/// </summary>
	public class Camera : Behaviour { }

	public class Canvas : Behaviour {
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour {
		private float alphaValue = 1;
		public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	// Keeps what the scripts asked of it (stand-in only: lastTrigger, playedState) so a test can read it.
	public class Animator : Behaviour {
		private RuntimeAnimatorController controller;
		[NonSerialized] private Dictionary<string, object> parameters = new Dictionary<string, object>();

		public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; } }
		public float speed { get; set; } = 1;
		public string lastTrigger { get; private set; }
		public string playedState { get; private set; }

		public void SetTrigger(string name) { lastTrigger = name; parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); if (lastTrigger == name) lastTrigger = null; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// A name never set reads as false, 0 or 0 with no message, where Unity warns that the
		/// parameter does not exist.
		/// </summary>
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0; }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = stateName; }
	}
}
