// Stand-in for the Unity player loop: the host program (the console player) calls Frame() for each
// frame of simulated time and Quit() at the end; a scene is built by the host's buildScene.
// Messages are found by reflection, public or private, as Unity does; an exception in a script is
// logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static float step = 1f / 30;
		public static Action<string> buildScene;
		public static int frameCount { get; private set; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> waiting = new List<Coroutine>();
		static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingLevel;
		static GameObject mouseTarget;

		public static void Frame() {
			if (pendingLevel != null) LoadPendingLevel();
			Time.time = frameCount * step;
			Time.deltaTime = step;
			MonoBehaviour[] live = Live();
			foreach (MonoBehaviour b in live) {
				if (frameCount == 0) Send(b, "OnApplicationFocus", true);
				if (b.started) continue;
				b.started = true;
				if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			MouseEvents();
			foreach (MonoBehaviour b in Live()) Send(b, "Update");
			foreach (var call in invokes.ToArray()) {
				if (call.time > Time.time) continue;
				invokes.Remove(call);
				if (call.target != null) Send(call.target, call.method);
			}
			foreach (Coroutine co in waiting.ToArray()) {
				if (co.owner == null) waiting.Remove(co);
				else if (Ready(co)) {
					waiting.Remove(co);
					Resume(co);
				}
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Live()) {
				GUI.Begin(b);
				Send(b, "OnGUI");
			}
			Input.EndFrame();
			frameCount++;
		}

		public static void Quit() {
			foreach (MonoBehaviour b in Live()) Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static MonoBehaviour[] Live() {
			behaviours.RemoveAll(b => b == null);
			return behaviours.Where(b => b.enabled).ToArray();
		}

		internal static void Added(Component c) {
			if (c is MonoBehaviour b) {
				behaviours.Add(b);
				Send(b, "Awake");
			}
		}

		internal static Type FindType(string name) {
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		static object Send(Object target, string message, params object[] args) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method)) {
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(type, message)] = method;
			}
			if (method == null) return null;
			try {
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
				return null;
			}
		}

		static void LogException(Exception e) {
			string where = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0];
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + where);
		}

		// Unity's mouse events: the collider under the mouse when the left button goes down gets
		// OnMouseDrag each frame the button stays down, and OnMouseUp on release.
		static void MouseEvents() {
			Camera camera = Camera.main;
			if (Input.GetMouseButtonDown(0) && camera != null)
				mouseTarget = Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity) ? hit.collider.gameObject : null;
			if (mouseTarget == null) return;
			string message = Input.GetMouseButtonUp(0) ? "OnMouseUp" : Input.GetMouseButton(0) ? "OnMouseDrag" : null;
			if (message == null) return;
			foreach (Component c in mouseTarget.components.ToArray())
				if (c is MonoBehaviour b) Send(b, message);
			if (message == "OnMouseUp") mouseTarget = null;
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay) {
			invokes.Add((target, method, Time.time + delay));
		}

		// A coroutine runs at once to its first yield, then resumes in the order the coroutines yielded:
		// null or a number waits a frame, WaitForSeconds simulated seconds, a WWW until done.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co) {
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
					return;
				}
			} catch (Exception e) {
				co.done = true;
				LogException(e);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frameCount;
			if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
			waiting.Add(co);
		}

		static bool Ready(Coroutine co) {
			if (co.frame == frameCount) return false;
			if (co.wait is WaitForSeconds) return Time.time >= co.until;
			if (co.wait is WWW www) return www.isDone;
			if (co.wait is Coroutine other) return other.done;
			return true;
		}

		static void LoadPendingLevel() {
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray()) {
				Transform root = go.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.kept) Object.Destroy(go);
			}
			Application.loadedLevelName = level;
			buildScene(level);
		}
	}
}
