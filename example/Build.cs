// Small helpers with which the host builds the scenes' objects in code, as the engine's scene files would.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build {
	/** A new object under parent (or a root object), with the given components added in order. */
	public static GameObject Obj(string name, Transform parent, params Type[] components) {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	/** A UI object (with a RectTransform) under parent. */
	public static GameObject UI(string name, Transform parent, params Type[] components) {
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
	public static GameObject At(this GameObject go, float x, float y, float z = 0) { go.transform.localPosition = new Vector3(x, y, z); return go; }
	public static GameObject Scaled(this GameObject go, float x, float y) { go.transform.localScale = new Vector3(x, y, 1); return go; }
	public static GameObject Off(this GameObject go) { go.SetActive(false); return go; }
	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }
	public static T Get<T>(this GameObject go) { return go.GetComponent<T>(); }

	public static Text Text(string name, Transform parent, string text = "") {
		Text t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}
	public static Image Image(string name, Transform parent) {
		Image i = UI(name, parent).AddComponent<Image>();
		i.sprite = Sprite(name);
		return i;
	}
	/** A button wired to the handler the scene would call. */
	public static Button Button(string name, Transform parent, UnityAction onClick) {
		GameObject go = UI(name, parent);
		go.AddComponent<Image>().sprite = Sprite(name);
		Button b = go.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}
	public static Toggle Toggle(string name, Transform parent, bool isOn, UnityAction<bool> onChange) {
		GameObject go = UI(name, parent);
		go.AddComponent<Image>().sprite = Sprite(name);
		Toggle t = go.AddComponent<Toggle>();
		t.isOn = isOn;
		if (onChange != null) t.onValueChanged.AddListener(onChange);
		return t;
	}
	/** A named placeholder sound. */
	public static AudioClip Clip(string name) { return AudioClip.Create(name); }
	/** A blank placeholder picture. */
	public static Sprite Sprite(string name) {
		var tex = new Texture2D(1, 1) { name = name };
		return UnityEngine.Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}
	public static AnimationCurve Curve() { return AnimationCurve.EaseInOut(0, 0, 1, 1); }
}
