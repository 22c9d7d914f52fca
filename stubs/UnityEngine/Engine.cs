// Stand-in for the Unity engine's player loop: the lifecycle of scripts (Awake, OnEnable, Start, Update,
// FixedUpdate, OnGUI, OnDisable, OnDestroy), invokes, coroutines, scenes and the frame clock.
// The host (example/) registers the scenes, feeds the input and calls Engine.Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static partial class Engine {
		public const string DontDestroyScene = "DontDestroyOnLoad";
		internal static int loading;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static readonly List<string> loadedScenes = new List<string>();
		static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		/** Exceptions thrown by the scripts' messages: the engine logs them and goes on. */
		public static readonly List<Exception> exceptions = new List<Exception>();
		internal static string CurrentScene = "";

		/** Ends the running game: every object is gone, the clock starts again and the saved prefs are read anew. */
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); pendingLoads.Clear();
			loadedScenes.Clear(); invokes.Clear(); coroutines.Clear(); exceptions.Clear();
			CurrentScene = ""; fixedClock = 0; loading = 0;
			Time.Reset();
			PlayerPrefs.Reload();
		}

		/** Registers the code that builds a scene's objects under the scene's name. */
		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		/** Loads a scene at once: runs its builder, then Awake and OnEnable of what it built. */
		public static void LoadScene(string name) {
			if (!sceneBuilders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			string previous = CurrentScene;
			CurrentScene = name;
			if (!loadedScenes.Contains(name)) loadedScenes.Add(name);
			loading++;
			try { build(); } finally { loading--; CurrentScene = previous == "" ? name : previous; }
			FinishLoading();
		}
		internal static AsyncOperation LoadSceneAsync(string name) {
			var op = new AsyncOperation();
			pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}
		internal static void UnloadScene(string name) {
			loadedScenes.Remove(name);
			foreach (GameObject go in objects.ToList()) if (go.scene == name && go.transform.parent == null) DestroyNow(go);
		}

		/** Makes an object an asset (a prefab): it is never found, updated or woken; Instantiate makes live copies of it. */
		public static void MakeAsset(GameObject go) {
			go.isAsset = true;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
			pendingAwake.RemoveAll(c => c.gameObject.isAsset);
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed && !g.isAsset); }

		internal static void ComponentAdded(Component c) {
			if (c is Behaviour b) behaviours.Add(b);
			if (loading > 0 || c.gameObject.isAsset) { pendingAwake.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Wake(c);
		}
		internal static void FinishLoading() {
			if (loading > 0) return;
			List<Component> list = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in list) if (!c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c) {
			if (!(c is Behaviour b)) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabledFlag && !b.enableSent && b.gameObject.activeInHierarchy && !b.destroyed) { b.enableSent = true; Send(b, "OnEnable"); }
		}
		static void Sleep(Behaviour b) {
			if (!b.enableSent) return;
			b.enableSent = false;
			Send(b, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool active) {
			if (go.isAsset) return;
			if (loading > 0) { if (active) foreach (Component c in go.GetComponentsInChildren<Component>(true)) if (!pendingAwake.Contains(c)) pendingAwake.Add(c); return; }
			Walk(go.transform, active, true);
		}
		static void Walk(Transform t, bool active, bool root) {
			if (!root && !t.gameObject.activeSelfFlag) return;
			foreach (Component c in t.gameObject.components.ToList()) {
				if (c.destroyed || !(c is Behaviour b)) continue;
				if (active) Wake(b);
				else { Sleep(b); StopCoroutines(b as MonoBehaviour, r => true); }
			}
			foreach (Transform child in t.children.ToList()) Walk(child, active, false);
		}
		internal static void EnabledChanged(Behaviour b) {
			if (b.enabledFlag) { if (b.awoken && b.gameObject.activeInHierarchy) Wake(b); }
			else Sleep(b);
		}

		internal static void Destroy(Object obj, float delay) {
			if (obj is null || obj.destroyed) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			} else if (obj is Component c) {
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is Behaviour b) {
					Sleep(b);
					StopCoroutines(b as MonoBehaviour, r => true);
					if (b.awoken) Send(b, "OnDestroy");
					behaviours.Remove(b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else obj.destroyed = true;
		}

		internal static Object[] FindObjects(Type type, bool includeInactive) {
			var found = new List<Object>();
			foreach (GameObject go in AllObjects()) {
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabledFlag)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		/** GameObject.Find: an active object by name, or by a path from a root object. */
		internal static GameObject Find(string path) {
			string trimmed = path.TrimStart('/');
			if (trimmed.Contains("/")) {
				string rootName = trimmed.Substring(0, trimmed.IndexOf('/'));
				foreach (GameObject root in AllObjects().Where(g => g.transform.parent == null && g.name == rootName && g.activeInHierarchy)) {
					Transform t = root.transform.Find(trimmed.Substring(rootName.Length + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return AllObjects().FirstOrDefault(g => g.name == trimmed && g.activeInHierarchy && (path[0] != '/' || g.transform.parent == null));
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}
		internal static bool Has(Object target, string name) { return Method(target.GetType(), name) != null; }
		/** Calls a script's method by name, whatever its access, with the arguments it takes; logs what it throws. */
		public static object Send(Object target, string name, params object[] args) {
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			int n = m.GetParameters().Length;
			try { return m.Invoke(target, args.Length == n ? args : args.Take(n).ToArray()); }
			catch (TargetInvocationException e) {
				exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}
		/** Sends a message to every live script on active objects (OnApplicationPause, OnApplicationQuit). */
		public static void Broadcast(string name, params object[] args) {
			foreach (Behaviour b in behaviours.ToList()) if (!b.destroyed && b.gameObject.activeInHierarchy && !b.gameObject.isAsset) Send(b, name, args);
		}

		// ---- invokes ----
		class Invocation { public MonoBehaviour target; public string method; public float time, rate; }
		static readonly List<Invocation> invokes = new List<Invocation>();
		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate) {
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method) {
			invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}
		static void RunInvokes() {
			foreach (Invocation inv in invokes.OrderBy(i => i.time).ToList()) {
				if (!invokes.Contains(inv) || inv.time > Time.time) continue;
				if (!inv.target) { invokes.Remove(inv); continue; }
				if (inv.rate > 0) inv.time += inv.rate; else invokes.Remove(inv);
				Send(inv.target, inv.method);
			}
		}

		// ---- coroutines ----
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (routine == null) return null;
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
			if (owner == null) return;
			foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { co.done = true; coroutines.Remove(co); }
		}
		static void Step(Coroutine co) {
			co.frame = Time.frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) {
				exceptions.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				more = false;
			}
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object y = co.routine.Current;
			co.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
			co.waitOn = y is IEnumerator nested && !(y is CustomYieldInstruction) ? co.owner.StartCoroutine(nested) : y;
		}
		static bool Ready(Coroutine co) {
			if (co.frame == Time.frameCount || !co.owner) return false;
			switch (co.waitOn) {
				case WaitForSeconds w: return Time.time >= co.waitUntil;
				case Coroutine c: return c.done;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}
		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToList())
				if (!co.done && coroutines.Contains(co) && Ready(co)) Step(co);
			coroutines.RemoveAll(c => !c.owner);
		}

		// ---- the frame ----
		static float fixedClock;
		/** Runs one frame of `seconds` real time: fixed steps, Start, Update, invokes, coroutines, LateUpdate, OnGUI. */
		public static void Frame(float seconds) {
			// An asynchronous load completes in full at the start of the next frame, and isDone is
			// set only after the scene's Awake and OnEnable have run; Unity may spread such a load
			// over several frames.
			foreach (var load in pendingLoads.ToList()) { pendingLoads.Remove(load); LoadScene(load.Key); load.Value.isDone = true; }
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			// Real time here is only the sum of the seconds the host passes in, not the wall clock
			// that Unity reads.
			Time.realtimeSinceStartup += seconds;
			float delta = Mathf.Min(seconds, Time.maximumDeltaTime) * Time.timeScale;
			fixedClock += delta;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedClock >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0) {
				fixedClock -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.time = Time.fixedTime;
				// Only started scripts get FixedUpdate, and Start is sent after the fixed steps,
				// so a script gets no FixedUpdate in its first frame, whereas Unity calls Start
				// before the first FixedUpdate.
				ForLive("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = delta;
			Time.time = Time.fixedTime + fixedClock;
			Input.BeginFrame();
			foreach (Behaviour b in behaviours.ToList())
				if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
			ForLive("Update");
			RunInvokes();
			RunCoroutines();
			ForLive("LateUpdate");
			GUI.labels.Clear();
			ForLive("OnGUI");
			foreach (var d in pendingDestroy.ToList()) if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
		}
		static bool Live(Behaviour b) { return !b.destroyed && b.enabledFlag && b.awoken && !b.gameObject.isAsset && b.gameObject.activeInHierarchy; }
		static void ForLive(string message) {
			foreach (Behaviour b in behaviours.ToList()) if (Live(b) && b.started && Has(b, message)) Send(b, message);
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitOn;
		internal float waitUntil;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// Only isDone exists here; Unity's progress and allowSceneActivation have no counterpart.
		/// </summary>
		public bool isDone { get; internal set; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}
}

namespace UnityEngine {
	public static partial class Engine {
		/** Runs a handler as the engine runs its callbacks: what it throws is logged and the frame goes on. */
		public static void Guard(Action action) {
			try { action(); }
			catch (Exception e) {
				if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
				exceptions.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}
	}
}
