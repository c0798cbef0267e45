// Plain stand-in of UnityEngine.EventSystems: the EventSystem that is current while it is enabled, and its selection.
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
}
