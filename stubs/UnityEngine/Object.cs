// A plain stand-in for the Unity engine, written from the game's calls: objects, game objects,
// components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Host.doomed.Add(o); }

		public static void DestroyImmediate(Object o) { Host.Kill(o); }

		/// <summary>
		/// Unlike Unity, where a component passed here keeps its whole game object and hierarchy,
		/// this stub casts to GameObject, so passing a component throws an InvalidCastException.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

		/// <summary>Copies the GameObject and its components (not its children).</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.activeSelf = false;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component c in source.components.Where(c => !(c is Transform))) {
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// and references to the source's own objects still point at the source; Unity
				// copies only serialized fields and remaps references inside the copied hierarchy
				// to the copy.
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			copy.SetActive(source.activeSelf);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type) {
			// Only components are searched here, so asking for GameObject or another non-component
			// type gives an empty array, while Unity's FindObjectsOfType also finds loaded objects
			// of those types.
			return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this, awoken = true };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool active { get { return activeSelf; } set { SetActive(value); } }

		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		/// <summary>Components of an inactive object wait: they wake when it becomes active.</summary>
		public void SetActive(bool value) {
			if(activeSelf == value) {
				return;
			}
			activeSelf = value;
			if(value && activeInHierarchy) {
				Host.Wake(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the required components first, and fills serializable fields as the editor does.</summary>
		public Component AddComponent(Type type) {
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach(Type required in r.types.Where(t => t != null && GetComponent(t) == null)) {
					AddComponent(required);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			for(Type t = type; t != null; t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
					if(serialized && f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
						f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
					}
				}
			}
			components.Add(c);
			if(activeInHierarchy) {
				Host.Wake(c);
			}
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component {
			if(!activeInHierarchy) {
				return null;
			}
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>Calls the method of that name, private or public, on each of the object's scripts.</summary>
		public void SendMessage(string methodName, object value) {
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				Host.Message(b, methodName, value);
			}
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>The engine's own work for this component in each frame (agents, bodies).</summary>
		internal virtual void Step() {
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;

		/// <summary>Enabling sends OnEnable; a script that never started starts on the next frame.</summary>
		public bool enabled {
			get { return _enabled; }
			set {
				bool was = _enabled;
				_enabled = value;
				// Disabling sends nothing in this stub, whereas Unity calls OnDisable when an
				// active behaviour is disabled.
				if(value && !was && awoken && gameObject.activeInHierarchy && this is MonoBehaviour) {
					Host.Message((MonoBehaviour)this, "OnEnable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Host.Call(this, methodName, null));
		}

		public void StopAllCoroutines() {
			foreach(Coroutine c in Host.coroutines.Where(c => c.owner == this)) {
				c.done = true;
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if(_parent != null) {
					_parent.children.Remove(this);
				}
				_parent = value;
				if(value != null) {
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.rotation.Inverse() * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : _parent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Scale is ignored here and in the position setter, while Unity's TransformPoint and
		/// position also apply the scale of the transform and its parents.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Transform target) { LookAt(target, Vector3.up); }

		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}
}
