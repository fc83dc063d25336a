// Stand-in for Unity: UnityEngine.EventSystems.EventSystem (current one and the selection).
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		// Deselects the previous object and selects the new one (their ISelectHandler/IDeselectHandler components).
		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject)
				return;
			BaseEventData data = new BaseEventData(this);
			GameObject previous = currentSelectedGameObject;
			// Set before OnDeselect runs, unlike Unity, which sets it after.
			currentSelectedGameObject = selected;
			if (previous != null)
				foreach (IDeselectHandler handler in previous.GetComponents<IDeselectHandler>())
					handler.OnDeselect(data);
			if (selected != null)
				foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
					handler.OnSelect(data);
		}

		protected override void OnEnable()
		{
			current = this;
		}

		protected override void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}
}
