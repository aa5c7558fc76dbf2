// Stand-in for the Unity engine's services (Time, Screen, Application, Input, Debug, Camera,
// Collider, assets, attributes), and the host part that Unity itself plays: Host runs the frames,
// loads screens through the builders registered by name, and takes key presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> pendingDestroys = new List<Object> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		static HashSet<KeyCode> pressedKeys = new HashSet<KeyCode> ();

		/// <summary>
		/// Input.GetKeyDown sees the key during the next frame only.
		/// </summary>
		public static void Press (KeyCode key) { pressedKeys.Add (key); }

		/// <summary>
		/// One frame: Start and Update, due Invokes, a step of each coroutine, then pending Destroys.
		/// </summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			keysDown = pressedKeys;
			pressedKeys = new HashSet<KeyCode> ();

			foreach (GameObject go in objects.ToArray ()) {
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (!behaviour || !behaviour.enabled || !behaviour.awoken || !go.activeInHierarchy) continue;
					if (!behaviour.started) {
						behaviour.started = true;
						behaviour.Receive ("Start", null);
					}
					behaviour.Receive ("Update", null);
				}
			}
			foreach (var invoke in invokes.ToArray ()) {
				if (invoke.time <= Time.time && invokes.Remove (invoke) && invoke.target) invoke.target.Receive (invoke.method, null);
			}
			foreach (var coroutine in coroutines.ToArray ()) {
				if (!coroutine.owner || !coroutine.routine.MoveNext ()) coroutines.Remove (coroutine);
			}
			foreach (Object o in pendingDestroys.ToArray ()) Kill (o);
			pendingDestroys.Clear ();
		}

		static void Kill (Object o) {
			o.destroyed = true;
			if (o is Component component) component.gameObject.components.Remove (component);
			if (o is GameObject go) {
				go.transform.parent = null;
				foreach (Transform child in go.transform.children.ToArray ()) Kill (child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove (go);
			}
		}

		/// <summary>
		/// An empty world, for the next test.
		/// </summary>
		public static void Clear () {
			foreach (GameObject go in objects.ToArray ()) Kill (go);
			invokes.Clear ();
			coroutines.Clear ();
			pendingDestroys.Clear ();
			scenes.Clear ();
			Time.time = 0f;
		}
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Screen {
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application {
		/// <summary>
		/// Runs the builder that the host registered for the level.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync (string levelName) {
			Host.scenes[levelName] ();
			return new AsyncOperation ();
		}

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	public class AsyncOperation {
		public bool isDone { get { return true; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Host.keysDown.Contains (key); }
	}

	public class Camera : Behaviour {
		public float depth;
	}

	public class Collider : Behaviour { }

	public class AudioClip : Object { }

	public class TextAsset : Object {
		public TextAsset (string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute {
		public RequireComponent (Type requiredComponent) { }
	}
}
