// Plain stand-in of UnityEngine.EventSystems: the EventSystem that is current while it is enabled, and its selection;
// the pointer events a scene or prefab wires on an object (EventTrigger), which the player raises for a finger on it.
using UnityEngine.Events;

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour {
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour {
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		protected virtual void OnEnable() { current = this; }

		protected virtual void OnDisable() { if (current == this) current = null; }
	}

	public class EventTrigger : MonoBehaviour {
		public UnityEvent pointerDown = new UnityEvent(), drag = new UnityEvent(), pointerUp = new UnityEvent();
	}
}
