// Stand-in for the Unity engine, which can't be had here: objects, components and behaviours,
// with only the members that the scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// True for any non-null reference; Unity also gives false for a destroyed object, but
		/// Destroy in this stub leaves the reference true.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Clones the object with its children and components, and puts the clone in the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject copy = source.Clone(clones, null);
			// References between the original's parts now point at their clones.
			foreach (Object clone in clones.Values) {
				for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(clone) as Object;
						if (value != null && clones.ContainsKey(value)) {
							f.SetValue(clone, clones[value]);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.Join();
			return clones[original];
		}

		/// <summary>
		/// Casts to GameObject, so destroying a component throws, and it removes the object at
		/// once; Unity also destroys components and waits until the current Update loop ends.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject go = (GameObject) o;
			go.transform.parent = null;
			go.Leave();
		}

		/// <summary>
		/// Only objects in the scene and active in the hierarchy are found.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool inScene;

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// A new object joins the current scene.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Join();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			c.Created();
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Deactivating sends no OnDisable in this stub, unlike Unity, which calls OnDisable on
		/// each enabled behaviour it deactivates.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				// Behaviours that have not started get OnEnable with their Start.
				foreach (MonoBehaviour b in Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.started)) {
					Engine.Send(b, "OnEnable");
				}
			}
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently in this stub, where Unity's default
		/// logs a no-receiver error.
		/// </summary>
		public void SendMessage(string methodName, params object[] args) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(b, methodName, args);
			}
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in transform.children.ToArray()) {
				foreach (GameObject g in child.gameObject.Tree()) {
					yield return g;
				}
			}
		}

		internal void Join() {
			foreach (GameObject g in Tree()) {
				g.inScene = true;
				Engine.scene.Add(g);
			}
		}

		internal void Leave() {
			foreach (GameObject g in Tree()) {
				g.inScene = false;
				Engine.scene.Remove(g);
			}
		}

		internal GameObject Clone(Dictionary<Object, Object> clones, Transform parent) {
			GameObject copy = (GameObject) MemberwiseClone();
			clones[this] = copy;
			copy.components = new List<Component>();
			foreach (Component c in components) {
				Component k = c.Copy(copy);
				clones[c] = k;
				copy.components.Add(k);
			}
			copy.transform = (Transform) clones[transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parent = parent;
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(clones, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Inactive children are included in this stub; Unity leaves them out unless
		/// includeInactive is passed as true.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			return gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Runs when the component is added or cloned.
		/// </summary>
		internal virtual void Created() {
		}

		internal Component Copy(GameObject owner) {
			Component k = (Component) MemberwiseClone();
			k.gameObject = owner;
			k.Created();
			return k;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override void Created() {
			started = false;
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void Invoke(string methodName, float time) {
			Engine.Schedule(new Call { owner = this, method = methodName }, time);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Schedule(new Call { owner = this, method = methodName, rate = repeatRate }, time);
		}

		/// <summary>
		/// Runs the coroutine up to its first yield at once, as the engine does.
		/// </summary>
		public void StartCoroutine(string methodName) {
			Engine.Resume(new Call { owner = this, routine = (System.Collections.IEnumerator) Engine.Send(this, methodName) });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localEulerAngles;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
