// Stand-in for Unity's UI, events and event system (not rebuilt): the widgets' state and their pointer handlers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 pArg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction pAction) { listeners.Add(pAction); }
		public void Invoke() { foreach (UnityAction tAction in listeners.ToArray()) tAction(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> pAction) { listeners.Add(pAction); }
		public void Invoke(T0 pArg0) { foreach (UnityAction<T0> tAction in listeners.ToArray()) tAction(pArg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// Only stores the object; Unity also sends deselect and select events to the old and new
		/// selections.
		/// </summary>
		public void SetSelectedGameObject(GameObject pSelected, BaseEventData pData = null) { currentSelectedGameObject = pSelected; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem pEventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem pEventSystem) : base(pEventSystem) { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		/// <summary>
		/// Adds a RectTransform beside the Transform when missing, while in Unity the RectTransform
		/// takes the Transform's place.
		/// </summary>
		public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
	}

	public class Text : Graphic { public string text = string.Empty; }

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		/// <summary>The nearest active selectable below this one.</summary>
		public Selectable FindSelectableOnDown()
		{
			Vector3 tPosition = transform.position;
			// Navigation settings are not read and any lower selectable counts, unlike Unity,
			// which honours explicit navigation and weighs direction.
			return Object.FindObjectsOfType<Selectable>().Where(s => s != this && s.isActiveAndEnabled && s.transform.position.y < tPosition.y)
				.OrderBy(s => (s.transform.position - tPosition).sqrMagnitude).FirstOrDefault();
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		bool on;
		public class ToggleEvent : Events.UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return on; }
			set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) isOn = !isOn;
		}
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		public string text = string.Empty;
		public Graphic placeholder;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}
}
