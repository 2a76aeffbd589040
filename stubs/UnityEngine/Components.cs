// A plain stand-in for the Unity engine, written from the game's calls: the built-in components,
// physics and navigation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>Records its triggers and bools so that a host can read them back.</summary>
	public class Animator : Behaviour {
		static List<string> names = new List<string>();
		public List<string> triggers = new List<string>();
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public static int StringToHash(string name) {
			if(!names.Contains(name)) {
				names.Add(name);
			}
			return names.IndexOf(name) + 1;
		}

		public void SetTrigger(string name) {
			triggers.Add(name);
			Console.WriteLine(gameObject.name + ": trigger " + name);
		}

		public void SetTrigger(int id) { SetTrigger(names[id - 1]); }

		public void SetBool(int id, bool value) { bools[names[id - 1]] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo {
	}

	public class AudioClip : Object {
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() { Console.WriteLine(gameObject.name + ": plays " + (clip ? clip.name : "nothing")); }
	}

	/// <summary>Counts what it emitted.</summary>
	public class ParticleSystem : Component {
		public int emitted;

		public void Emit(int count) { emitted += count; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		/// <summary>A perspective camera's ray through a point of the Screen.width by Screen.height screen.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float x = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
			return new Ray(transform.position, transform.rotation * new Vector3(x, (2 * position.y / Screen.height - 1) * tan, 1));
		}
	}

	public class Light : Behaviour {
	}

	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public static class GUIUtility {
		public static int hotControl;
	}

	/// <summary>Goes straight to its destination at speed, until it is there or stopped.</summary>
	public class NavMeshAgent : Behaviour {
		bool going;
		public float speed = 3.5f;
		public Vector3 destination;

		public bool SetDestination(Vector3 target) {
			destination = target;
			going = true;
			return true;
		}

		public void Stop() { going = false; }

		internal override void Step() {
			if(going) {
				transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
				going = transform.position != destination;
			}
		}
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>A body of mass 1 under gravity (9.81 down times gravityScale); its velocity moves its transform.</summary>
	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
		}

		internal override void Step() {
			velocity += new Vector2(0, -9.81f * gravityScale * Time.deltaTime);
			transform.position += (Vector3)(velocity * Time.deltaTime);
		}
	}

	/// <summary>A raycast sees each collider as a sphere around its transform's position.</summary>
	public class Collider : Behaviour {
		internal virtual float size { get { return 0.5f; } }
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;

		internal override float size { get { return radius; } }
	}

	public class CharacterController : Collider {
		public Vector3 center;
		public float height = 2, radius = 0.5f;

		public bool isGrounded { get; private set; }

		internal override float size { get { return radius; } }

		/// <summary>The ground is the plane y = 0: a move never ends below it.</summary>
		public void Move(Vector3 motion) {
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			p.y = Math.Max(p.y, 0);
			transform.position = p;
		}
	}

	public class Collider2D : Behaviour {
	}

	/// <summary>What a host hands to OnCollisionEnter2D: the other collider.</summary>
	public class Collision2D {
		public Collision2D(Collider2D collider) { this.collider = collider; }

		public Collider2D collider { get; private set; }

		/// <summary>The object of the collider's body, else of the collider, as the engine gives it.</summary>
		public GameObject gameObject {
			get {
				Transform t = collider.transform;
				while(t.parent != null && !t.GetComponent<Rigidbody2D>()) {
					t = t.parent;
				}
				return t.GetComponent<Rigidbody2D>() ? t.gameObject : collider.gameObject;
			}
		}
	}

	public struct LayerMask {
		public int value;
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public Transform transform;
	}

	public struct Ray {
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; private set; }
		public Vector3 direction { get; private set; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane {
		Vector3 normal, point;

		public Plane(Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal.normalized;
			point = inPoint;
		}

		public bool Raycast(Ray ray, out float enter) {
			float along = Vector3.Dot(ray.direction, normal);
			enter = along == 0 ? 0 : Vector3.Dot(point - ray.origin, normal) / along;
			return enter > 0;
		}
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest hit among the enabled colliders of active objects; a collider that
		/// holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach(Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled)) {
				Vector3 center = c.transform.position, o = origin - center;
				float b = Vector3.Dot(o, d), outside = o.sqrMagnitude - c.size * c.size;
				float t = -b - (float)Math.Sqrt(b * b - outside);
				if(outside > 0 && t >= 0 && t <= maxDistance) {
					maxDistance = t;
					hitInfo.point = origin + d * t;
					hitInfo.normal = (hitInfo.point - center).normalized;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}
}
