// Stand-in for the Unity engine: objects, components, transforms and the player loop that calls the
// scripts' messages. Only what the game's scripts, the start and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			return (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		/// <summary>
		/// Takes effect at the end of the frame, as in the engine.
		/// </summary>
		public static void Destroy (Object obj) {
			Player.destroyQueue.Add ((GameObject)obj);
		}

		public static void DestroyImmediate (Object obj) {
			Player.DestroyNow ((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object obj) {
			((GameObject)obj).kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		private bool active = true;

		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			Player.Awaken (this);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add (component);
			if (component is MonoBehaviour) {
				Player.Awaken (this);
			}
			return component;
		}

		public static GameObject Find (string name) {
			return Player.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				Player.Send (behaviour, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// This object's and its descendants' components, depth first; inactive objects are left out.
		/// </summary>
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			Collect (transform, found);
			return found.ToArray ();
		}

		private static void Collect<T> (Transform t, List<T> found) {
			if (t.gameObject.activeInHierarchy) {
				found.AddRange (t.gameObject.components.OfType<T> ());
				foreach (Transform child in t.children) {
					Collect (child, found);
				}
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
	}

	/// <summary>
	/// Positions add up along the parents; the stand-in neither rotates nor scales a child with its parent.
	/// </summary>
	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}
	}

	/// <summary>
	/// The stand-in's player loop, driven by the host (the start or a test); not an engine API.
	/// </summary>
	public static class Player {
		public static List<GameObject> objects = new List<GameObject> ();
		/// <summary>Builds the named scene, as the engine does from its scene file.</summary>
		public static Action<string> buildScene;
		/// <summary>The object under the mouse, which gets OnMouseDown and OnMouseUp.</summary>
		public static GameObject target;

		internal static List<GameObject> destroyQueue = new List<GameObject> ();
		internal static string pendingLevel;

		public static void Frame () {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Start (behaviour);
			}

			if (target != null && Input.down) {
				target.SendMessage ("OnMouseDown");
			}
			if (target != null && Input.up) {
				target.SendMessage ("OnMouseUp");
			}

			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (Start (behaviour)) {
					Send (behaviour, "Update");
				}
			}

			Input.down = Input.up = false;
			Input.key = null;

			foreach (GameObject obj in destroyQueue.ToArray ()) {
				DestroyNow (obj);
			}
			destroyQueue.Clear ();

			if (pendingLevel != null) {
				Load (pendingLevel);
			}
		}

		/// <summary>
		/// Ends the current scene, all but the objects kept by DontDestroyOnLoad, and builds the named one.
		/// </summary>
		public static void Load (string level) {
			pendingLevel = null;
			foreach (GameObject obj in objects.ToArray ()) {
				Transform root = obj.transform;
				while (root.parent != null) {
					root = root.parent;
				}
				if (!root.gameObject.kept) {
					DestroyNow (obj);
				}
			}

			Application.loadedLevelName = level;
			Console.WriteLine ("level loaded: " + level);
			buildScene (level);
		}

		internal static void DestroyNow (GameObject obj) {
			if (obj.destroyed) {
				return;
			}
			foreach (Transform child in obj.transform.children.ToArray ()) {
				DestroyNow (child.gameObject);
			}
			obj.transform.parent = null;
			obj.destroyed = true;
			foreach (Component component in obj.components) {
				component.destroyed = true;
			}
			objects.Remove (obj);
		}

		/// <summary>
		/// Awake goes once to each behaviour of an object that is, or becomes, active in the hierarchy.
		/// </summary>
		internal static void Awaken (GameObject obj) {
			if (!obj.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToArray ()) {
				behaviour.awoken = true;
				Send (behaviour, "Awake");
			}
			foreach (Transform child in obj.transform.children.ToArray ()) {
				Awaken (child.gameObject);
			}
		}

		internal static void Send (MonoBehaviour behaviour, string methodName, object value = null) {
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new [] { value });
			}
		}

		/// <summary>
		/// Start goes once, before the first Update; true while the behaviour is live and active.
		/// </summary>
		private static bool Start (MonoBehaviour behaviour) {
			if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) {
				return false;
			}
			if (!behaviour.started) {
				behaviour.started = true;
				Send (behaviour, "Start");
			}
			return true;
		}

		private static MonoBehaviour[] Behaviours () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}
	}
}
