// A plain stand-in for the Unity engine, not the engine: what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal NV num => new NV (x, y, z);
		public static implicit operator Vector3 (NV v) => new Vector3 (v.X, v.Y, v.Z);
		public float magnitude => num.Length ();
		public static Vector3 operator + (Vector3 a, Vector3 b) => a.num + b.num;
		public static Vector3 operator - (Vector3 a, Vector3 b) => a.num - b.num;
		public static Vector3 operator * (Vector3 a, float d) => a.num * d;
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		NQ num => new NQ (x, y, z, w);
		internal static Quaternion From (NQ q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		const float Rad = MathF.PI / 180;
		public static Quaternion Euler (Vector3 e) => From (NQ.CreateFromYawPitchRoll (e.y * Rad, e.x * Rad, e.z * Rad));
		public static Quaternion Inverse (Quaternion q) => From (NQ.Inverse (q.num));
		public static Quaternion operator * (Quaternion a, Quaternion b) => From (a.num * b.num);
		public static Vector3 operator * (Quaternion q, Vector3 v) => NV.Transform (v.num, q.num);
		// z, then x, then y, as Unity; degrees from 0 to 360.
		public Vector3 eulerAngles => new Vector3 (Deg (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Deg (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Deg (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
		static float Deg (float r) => (r / Rad + 360) % 360;
	}

	public static class Mathf {
		public static float MoveTowards (float current, float target, float maxDelta) =>
			Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
	}

	/// <summary>
	/// Every frame lasts exactly 0.02 s in this stub, while Unity's deltaTime is the measured time
	/// of the last frame.
	/// </summary>
	public static class Time { public static float deltaTime => 0.02f; }

	public static class Debug { public static void Log (object message) { Console.Error.WriteLine (message); } }

	public enum KeyCode { LeftArrow, RightArrow }

	public enum ForceMode { Impulse }

	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		/// <summary>
		/// Stays zero unless code sets it, whereas Unity reads the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration;
		public static bool GetKey (KeyCode key) => keys.Contains (key);
	}

	public class WaitForSeconds {
		internal int frame;
		public WaitForSeconds (float seconds) { frame = Engine.frame + (int)MathF.Round (seconds / Time.deltaTime); }
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name, GameObject parent = null) {
			this.name = name;
			transform = new Transform { gameObject = this, parent = parent?.transform };
			parent?.transform.children.Add (transform);
			Engine.objects.Add (this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			// Unlike Unity, activation is printed, and OnEnable goes only to this object's own
			// behaviours, not to those of its children.
			Console.WriteLine (name + (value ? " shown" : " hidden"));
			if (activeInHierarchy)
				foreach (var b in components.OfType<Behaviour> ().Where (b => b.enabled)) Engine.Send (b, "OnEnable");
		}
		public bool CompareTag (string tag) => this.tag == tag;
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			// Awake is sent even to a component added to an inactive object, whereas Unity waits
			// until the object becomes active.
			Engine.Send (c, "Awake");
			return c;
		}
		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();
		public T GetComponentInParent<T> () where T : class =>
			GetComponent<T> () ?? transform.parent?.gameObject.GetComponentInParent<T> ();
		public T GetComponentInChildren<T> () where T : class => !activeInHierarchy ? null :
			GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () where T : class => gameObject.GetComponentInChildren<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) Engine.coroutines.Add (routine);
		}
	}

	public class Transform : Component {
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.From (NQ.Identity);
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		public Vector3 forward => rotation * new Vector3 (0, 0, 1);
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler (new Vector3 (x, y, z)); }
		public void LookAt (Transform target) {
			var m = System.Numerics.Matrix4x4.CreateWorld (NV.Zero, (position - target.position).num, NV.UnitY);
			rotation = Quaternion.From (NQ.CreateFromRotationMatrix (m));
		}
	}

	public class Collider : Component { public float radius = 0.5f; }

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// The force is added straight to velocity whatever the mode, and velocity never moves the
		/// object, since this stub runs no physics step.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode) { velocity += force; Console.WriteLine (gameObject.name + " pushed " + force); }
	}

	public class ParticleSystem : Component { public bool enableEmission = true; }

	public class Animator : Behaviour {
		public string trigger;
		public void SetTrigger (string name) { trigger = name; Console.WriteLine (gameObject.name + ": " + name); }
	}

	public class AudioClip { public string name; }

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		/// <summary>
		/// Prints the clip's name and plays nothing.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound: " + clip.name); }
	}

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<IEnumerator> coroutines = new List<IEnumerator> ();
		static List<(Collider, Collider)> touching = new List<(Collider, Collider)> ();
		public static int frame;
		// A new scene, with no keys held.
		public static void Clear () {
			objects.Clear (); coroutines.Clear (); touching.Clear (); Input.keys.Clear ();
			frame = 0;
		}
		static List<T> Live<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();
		static void SendAll (string message) {
			foreach (var b in Live<MonoBehaviour> ().Where (b => b.enabled)) Send (b, message);
		}
		// One frame: Start, FixedUpdate, OnTriggerEnter (both sides), Update, coroutines.
		public static void Step () {
			frame++;
			foreach (var b in Live<MonoBehaviour> ().Where (b => b.enabled && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			SendAll ("FixedUpdate");
			var cs = Live<Collider> ();
			// Two live colliders touch when their centres lie closer than their summed radii, so
			// OnTriggerEnter needs neither a Rigidbody nor a trigger flag here, unlike Unity.
			var now = cs.SelectMany (a => cs.Where (b => a != b && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius), (a, b) => (a, b)).ToList ();
			foreach (var (a, b) in now.Except (touching).ToList ())
				foreach (var m in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Send (m, "OnTriggerEnter", b);
			touching = now;
			SendAll ("Update");
			foreach (var c in coroutines.ToList ())
				if (!(c.Current is WaitForSeconds w && w.frame > frame) && !c.MoveNext ()) coroutines.Remove (c);
		}
		// Finds a message by name, private ones and those of base classes too.
		internal static void Send (Component c, string message, params object[] args) {
			for (var t = c.GetType (); t != null; t = t.BaseType)
				if (t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is MethodInfo m) {
					m.Invoke (c, args);
					return;
				}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}
