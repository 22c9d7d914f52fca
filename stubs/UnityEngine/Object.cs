// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and the attributes the scripts use. It keeps the engine's rules that the scripts rely on (a destroyed
// object equals null, Instantiate copies a whole object, messages are found by name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public partial class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go) go.transform.root.gameObject.scene = Engine.DontDestroyScene;
		}
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type, false); }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])Engine.FindObjects(typeof(T), false); }
	}

	public sealed partial class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal string scene;
		internal bool isAsset;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types) {
			this.name = name;
			scene = Engine.CurrentScene;
			transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.Register(this);
			foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		void Attach(Component c) { c.gameObject = this; c.name = name; components.Add(c); }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.ActivationChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list) {
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children) Collect(child, includeInactive, list);
		}

		public static GameObject Find(string path) { return Engine.Find(path); }
	}

	public partial class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public partial class Behaviour : Component {
		internal bool enabledFlag = true;
		internal bool awoken, started, enableSent;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (value == enabledFlag) return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) {
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
	}

	/// <summary>
	/// Both attributes drop their text here, while Unity's HeaderAttribute and TooltipAttribute
	/// keep it in the public readonly fields header and tooltip.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	/** Copies an object as Instantiate does: a GameObject with all its children and components, references inside the copy pointing at the copies. */
	static class Cloner {
		public static Object Clone(Object original) {
			// This returns the clone's first live component of the original's type. When the
			// source holds two components of one type, Unity returns the copy of the one that was
			// passed, which may be the second.
			if (original is Component c) return ((GameObject)Clone(c.gameObject)).GetComponent(c.GetType());
			if (!(original is GameObject go)) {
				var copy = (Object)MemberwiseCopy(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			Engine.loading++;
			GameObject root = CopyTree(go, null, map, pairs);
			root.name = go.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			Engine.loading--;
			Engine.FinishLoading();
			return root;
		}

		static object MemberwiseCopy(object o) {
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			dst.tag = src.tag; dst.layer = src.layer; dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst;
			if (parent != null) dst.transform.SetParent(parent, false);
			foreach (Component c in src.components) {
				if (c.destroyed) continue;
				Component copy = c is Transform ? dst.transform : dst.AddComponent(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Fields of script types are copied only when they are public, whatever their
					// type. Unity's Instantiate copies serialized fields instead, which takes in
					// private fields marked [SerializeField] and leaves out [NonSerialized] fields
					// and types it cannot serialize, such as dictionaries.
					if (!engine && !f.IsPublic) continue;
					if (f.IsInitOnly || (t == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children"))) continue;
					f.SetValue(dst, Map(f.GetValue(src), map));
				}
			}
			if (dst is Behaviour db && src is Behaviour sb) db.enabledFlag = sb.enabledFlag;
		}

		static object Map(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			if (v is Events.UnityEventBase ev) return ev.Copy();
			if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0])) {
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) copy.Add(Map(e, map));
				return copy;
			}
			// Anything else, including arrays and lists of plain values and script-defined
			// classes, is shared by reference with the source. Unity gives the clone its own
			// copies of serialized arrays, lists and classes.
			return v;
		}
	}
}
