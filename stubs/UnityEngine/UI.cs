// Stand-in for the Unity engine: UI components, UnityEvent and the event system, with the click
// and drag dispatch that the start program uses.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Only AddListener and Invoke exist in this stub, unlike Unity's UnityEvent, which also has
	/// RemoveListener and RemoveAllListeners, so a listener added here stays for the event's
	/// lifetime.
	/// </summary>
	public class UnityEvent
	{
		readonly List<UnityAction> mCalls = new List<UnityAction>();
		public void AddListener(UnityAction pCall) { mCalls.Add(pCall); }
		public void Invoke() { foreach (UnityAction a in mCalls.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> pCall) { mCalls.Add(pCall); }
		public void Invoke(T0 pArg) { foreach (UnityAction<T0> a in mCalls.ToArray()) a(pArg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)gameObject.AddComponent(typeof(RectTransform)); } }
	}

	public sealed class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment;
	}

	public sealed class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
		/// <summary>
		/// Both always return null in this stub, unlike Unity, which follows the Selectable's
		/// navigation settings to a neighbouring Selectable; only a subclass override returns
		/// anything here.
		/// </summary>
		public virtual Selectable FindSelectableOnLeft() { return null; }
		public virtual Selectable FindSelectableOnRight() { return null; }

		/// Interactable itself, enabled, active, and every CanvasGroup above it interactable.
		public bool IsInteractable()
		{
			if (!interactable || !isActiveAndEnabled) return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
					if (g.enabled && !g.interactable) return false;
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool mbIsOn;
		public bool isOn
		{
			get { return mbIsOn; }
			set { if (mbIsOn == value) return; mbIsOn = value; onValueChanged.Invoke(value); }
		}
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public string text = "";
	}

	/// Content position and the horizontal normalized position follow each other: 0 puts the
	/// content's left edge on the view's left edge, 1 its right edge on the view's right edge.
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical;

		float ViewWidth { get { return ((RectTransform)transform.gameObject.AddComponent(typeof(RectTransform))).size.x; } }
		public float horizontalNormalizedPosition
		{
			get
			{
				float lRoom = content.size.x - ViewWidth;
				return lRoom <= 0 ? 0 : (-ViewWidth / 2 + content.pivot.x * content.size.x - content.localPosition.x) / lRoom;
			}
			set
			{
				float lRoom = Mathf.Max(0, content.size.x - ViewWidth);
				Vector3 p = content.localPosition;
				p.x = -ViewWidth / 2 - value * lRoom + content.pivot.x * content.size.x;
				content.localPosition = p;
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.UI;

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem pSystem) { }
	}
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta;
		public int pointerId;
		public PointerEventData(EventSystem pSystem) : base(pSystem) { }
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }
		void Awake() { current = this; }
		public void SetSelectedGameObject(GameObject pSelected) { currentSelectedGameObject = pSelected; }

		static void Send<T>(GameObject pTarget, System.Action<T> pCall)
		{
			for (Transform t = pTarget.transform; t != null; t = t.parent)
			{
				T[] lHandlers = t.GetComponents<T>();
				if (lHandlers.Length == 0) continue;
				foreach (T h in lHandlers) pCall(h);
				return;
			}
		}

		/// A click: pointer down, then the Button's onClick (or the Toggle's switch) when it and
		/// every CanvasGroup above it are interactable, then pointer up.
		public static void ExecuteClick(GameObject pTarget)
		{
			PointerEventData e = new PointerEventData(current);
			Send<IPointerDownHandler>(pTarget, h => h.OnPointerDown(e));
			Selectable lSel = pTarget.GetComponentInParent<Selectable>();
			if (lSel != null && lSel.IsInteractable())
			{
				if (lSel is Button b) b.onClick.Invoke();
				else if (lSel is Toggle t) t.isOn = !t.isOn;
			}
			Send<IPointerUpHandler>(pTarget, h => h.OnPointerUp(e));
		}

		/// A horizontal drag of the ScrollRect on or above the target: its content moves by pDelta
		/// over a few frames between begin-drag and end-drag.
		public static void ExecuteDrag(GameObject pTarget, float pDelta)
		{
			ScrollRect lScroll = pTarget.GetComponentInParent<ScrollRect>();
			GameObject lTarget = lScroll != null ? lScroll.gameObject : pTarget;
			PointerEventData e = new PointerEventData(current) { delta = new Vector2(pDelta / 5, 0) };
			Send<IBeginDragHandler>(lTarget, h => h.OnBeginDrag(e));
			for (int i = 0; i < 5; i++)
			{
				if (lScroll != null && lScroll.horizontal) lScroll.content.localPosition += new Vector3(pDelta / 5, 0, 0);
				Send<IDragHandler>(lTarget, h => h.OnDrag(e));
				EngineHost.Step();
			}
			Send<IEndDragHandler>(lTarget, h => h.OnEndDrag(e));
		}
	}
}
