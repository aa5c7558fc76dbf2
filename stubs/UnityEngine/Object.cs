// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the scripts call, working plainly. Messages (Awake,
// OnEnable, Start, Update, SendMessage) reach private methods by name, as Unity's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// A destroyed object counts as null, as in Unity.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Done at the end of the frame.
		/// </summary>
		public static void Destroy (Object o) { Host.pendingDestroys.Add (o); }

		/// <summary>
		/// This does nothing here, because loading a level in this stub only adds objects; Unity
		/// uses it to keep the object alive through a level load that would otherwise destroy it.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { }

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Host.objects) {
				foreach (Component c in go.components) {
					if (go.activeInHierarchy && type.IsInstanceOfType (c)) return c;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			Host.objects.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// An object that becomes active wakes its components and its active children.
		/// </summary>
		public void SetActive (bool value) {
			// Turning an object off sends no OnDisable here, and neither does the enabled setter.
			// Unity sends OnDisable in both cases.
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy) Wake ();
		}

		void Wake () {
			foreach (Component c in components.ToArray ()) c.Wake ();
			foreach (Transform child in transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) child.gameObject.Wake ();
			}
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (activeInHierarchy) component.Wake ();
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> () {
			List<T> found = components.OfType<T> ().ToList ();
			foreach (Transform child in transform.children) found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		/// <summary>
		/// The newest active object of that name.
		/// </summary>
		public static GameObject Find (string name) {
			return Host.objects.LastOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) c.Receive (methodName, value);
		}
	}

	public class Component : Object {
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }

		internal void Wake () {
			if (!awoken) {
				awoken = true;
				Receive ("Awake", null);
			}
			if (!(this is Behaviour behaviour) || behaviour.enabled) Receive ("OnEnable", null);
		}

		/// <summary>
		/// Calls the method of that name, private or inherited, with the value when it takes one.
		/// </summary>
		internal void Receive (string methodName, object value) {
			MethodInfo method;
			if (!methods.TryGetValue ((GetType (), methodName), out method)) {
				for (Type type = GetType (); type != null && method == null; type = type.BaseType) {
					method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length <= 1);
				}
				methods[(GetType (), methodName)] = method;
			}
			if (method != null) {
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class Behaviour : Component {
		bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set {
				bool wasEnabled = mEnabled;
				mEnabled = value;
				if (value && !wasEnabled && awoken && gameObject.activeInHierarchy) Receive ("OnEnable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) { Host.invokes.Add ((this, methodName, Time.time + time)); }
		public void CancelInvoke () { Host.invokes.RemoveAll (i => i.target == this); }

		/// <summary>
		/// The first step runs at once; each later one in a frame of its own.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			// Whatever the routine yields is ignored, because each later step is just one frame's
			// MoveNext. Unity instead waits out a yielded WaitForSeconds. The routine also stops
			// here only when its owner is destroyed.
			if (routine.MoveNext ()) Host.coroutines.Add ((this, routine));
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public List<Transform> children = new List<Transform> ();
		Transform mParent;

		public Transform parent {
			get { return mParent; }
			set {
				if (!ReferenceEquals (mParent, null)) mParent.children.Remove (this);
				mParent = value;
				// Unlike Unity, which keeps the world position when the parent changes, this keeps
				// localPosition as it was.
				if (value != null) value.children.Add (this);
			}
		}
	}
}
