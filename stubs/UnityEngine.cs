// Stand-in for the parts of the UnityEngine API that the scripts in src/ call. Unity is the host
// that loads these scripts and can't be had here. No physics and no rendering: where the engine
// would raise a trigger, the caller sends the message with GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>Stand-in for the engine's player loop: the caller runs the frames.</summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>A new scene: no objects, time running, no keys held.</summary>
		public static void Reset() {
			objects.Clear();
			Time.timeScale = 1;
			Input.keys.Clear();
		}

		/// <summary>
		/// One frame: Awake on the behaviours of active objects that have not had it, then Start on
		/// the enabled ones that have not had it, then Update on the enabled ones.
		/// </summary>
		public static void Frame(float seconds = 1 / 60f) {
			Time.deltaTime = seconds * Time.timeScale;
			foreach (string step in new[] { "Awake", "Start", "Update" })
				foreach (GameObject go in objects.ToArray())
					foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
						if (objects.Contains(go) && go.activeInHierarchy && b.Runs(step))
							b.Call(step);
			Input.keys.Clear();
		}
	}

	public class Object {
		/// <summary>A destroyed object leaves the scene at once.</summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject go)
				Engine.objects.Remove(go);
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>Calls the method, private or not, on every behaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		bool awoken, started;

		public static void print(object message) => Console.WriteLine(message);

		internal bool Runs(string step) {
			if (step == "Awake")
				return !awoken && (awoken = true);
			if (!enabled)
				return false;
			return step == "Start" ? !started && (started = true) : started;
		}

		internal void Call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class Camera : Behaviour {
		/// <summary>The camera of the first object tagged "MainCamera".</summary>
		public static Camera main => Engine.objects.FirstOrDefault(go => go.tag == "MainCamera")?.GetComponent<Camera>();
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D { }

	public class CircleCollider2D : Collider2D { }

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public float gravityScale = 1;
	}

	/// <summary>Holds the parameters it is given, so that they can be read back; plays nothing.</summary>
	public class Animator : Behaviour {
		public float speed = 1;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
	}

	/// <summary>Plays no sound: Play marks it as playing until the caller clears isPlaying.</summary>
	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.EventSystems {
	public interface IPointerClickHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData { }
}
