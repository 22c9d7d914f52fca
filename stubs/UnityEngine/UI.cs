// Stand-in for the Unity engine's UI: Graphic, Text, Image, Button, Toggle, CanvasGroup, RectMask2D,
// Shadow and the events that buttons and toggles raise. The host presses them; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	/** Instantiate gives each copy its own event with the listeners set in the scene. */
	public abstract class UnityEventBase { internal abstract UnityEventBase Copy(); }
	public class UnityEvent : UnityEventBase {
		List<UnityAction> listeners = new List<UnityAction>();
		internal override UnityEventBase Copy() { var e = (UnityEvent)MemberwiseClone(); e.listeners = new List<UnityAction>(listeners); return e; }
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) Engine.Guard(() => a()); }
	}
	public class UnityEvent<T0> : UnityEventBase {
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		internal override UnityEventBase Copy() { var e = (UnityEvent<T0>)MemberwiseClone(); e.listeners = new List<UnityAction<T0>>(listeners); return e; }
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) Engine.Guard(() => a(arg)); }
	}
}

namespace UnityEngine {
	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
		public bool interactable = true;
	}
	public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic {
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
		/// <summary>
		/// This is an estimate of half the font size per character (10 characters at size 14 give
		/// 70), whereas Unity measures the laid-out glyphs of the font.
		/// </summary>
		public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
	}
	public class Image : MaskableGraphic {
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour {
		public bool interactable = true;
	}
	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/** A tap on the button, as the event system sends it. */
		public void Press() { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
	}
	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(on); } }
		/** A tap on the toggle flips it. */
		public void Press() { if (isActiveAndEnabled && interactable) isOn = !isOn; }
	}
	public class RectMask2D : UIBehaviour {
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		/// <summary>
		/// This stub gives the local rect, whereas Unity gives the rectangle in the canvas's space.
		/// </summary>
		public Rect canvasRect { get { return rectTransform.rect; } }
	}
	public class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect { }
	public class ScrollRect : UIBehaviour {
		public RectTransform content;
	}
}
