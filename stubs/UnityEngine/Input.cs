// Stand-in for Unity's input, time, screen, camera and physics. The host sets the keys, mouse buttons
// and mouse position for each frame; the camera looks straight down on the board (screen up is +z).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Return, Escape, P, X }

	public static class Input {
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		public static Vector3 mousePosition;
		public static string inputString = string.Empty;

		public static bool GetKey(string name) {
			return held.Contains(name);
		}

		public static bool GetKeyDown(string name) {
			return down.Contains(name);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key.ToString().ToLowerInvariant());
		}

		public static bool GetMouseButton(int button) {
			return held.Contains("mouse " + button);
		}

		public static bool GetMouseButtonDown(int button) {
			return down.Contains("mouse " + button);
		}

		public static bool GetMouseButtonUp(int button) {
			return up.Contains("mouse " + button);
		}

		// Host side: a key by its Unity name ("return", "x", "left cmd"), or "mouse N" for a button.
		public static void SetKey(string name, bool pressed) {
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			inputString = string.Empty;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Engine.Frame never reads timeScale, so Time.time goes on at one step per frame even at
		/// 0, whereas Unity scales time by it.
		/// </summary>
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 4;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					// This stub returns the first object that has a Camera, whereas Unity returns
					// the first enabled camera tagged MainCamera.
					Camera camera = go.GetComponent<Camera>();
					if (camera != null) return camera;
				}
				return null;
			}
		}

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public Rect pixelRect {
			get { return new Rect(0, 0, Screen.width, Screen.height); }
		}

		float PixelsPerUnit {
			get { return Screen.height / (2 * orthographicSize); }
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * PixelsPerUnit, Screen.height / 2f + (p.z - c.z) * PixelsPerUnit, c.y - p.y);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) / PixelsPerUnit, c.y - s.z, c.z + (s.y - Screen.height / 2f) / PixelsPerUnit);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			return new Ray { origin = ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), direction = new Vector3(0, -1, 0) };
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics {
		// The camera's rays go straight down: the nearest box under the ray's origin is hit.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = default(RaycastHit);
			foreach (GameObject go in Engine.objects) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null) continue;
				Vector3 p = go.transform.position, half = box.size * 0.5f;
				float distance = ray.origin.y - (p.y + half.y);
				if (Mathf.Abs(ray.origin.x - p.x) > half.x || Mathf.Abs(ray.origin.z - p.z) > half.z || distance < 0 || distance > maxDistance) continue;
				if (hit.collider == null || distance < hit.distance) {
					hit.collider = box;
					hit.distance = distance;
				}
			}
			return hit.collider != null;
		}
	}
}
