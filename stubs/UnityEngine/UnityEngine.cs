// Stand-in for the Unity engine, not Unity's code: only what the scripts call, and what the start needs to play the
// engine's part. A Quaternion is kept as its Euler angles (0-360), applied Z, then X, then Y as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = new Vector3((euler.x % 360 + 360) % 360, (euler.y % 360 + 360) % 360, (euler.z % 360 + 360) % 360) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			Vector3 from = a.eulerAngles, to = b.eulerAngles;
			return Euler(new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t)));
		}
	}

	public static class Mathf {
		/// <summary>
		/// Unlike Unity's LerpAngle, t is not clamped to 0..1 here, so a t above 1 overshoots the
		/// target.
		/// </summary>
		public static float LerpAngle(float a, float b, float t) { return a + (((b - a) % 360 + 540) % 360 - 180) * t; }
	}

	public static class Random {
		static int _seed;
		static System.Random generator = new System.Random(0);

		public static int seed {
			get { return _seed; }
			set { _seed = value; generator = new System.Random(value); }
		}

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return generator.Next(min, max); }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 point;
				do point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (point.magnitude > 1);
				return point;
			}
		}

		public static Quaternion rotation { get { return Quaternion.Euler(insideUnitSphere * 360); } }
	}

	public class Object {
		/// <summary>
		/// The object leaves the scene at once, while Unity destroys it only after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(GameObject gameObject) { Engine.objects.Remove(gameObject); }
	}

	public class GameObject {
		/// <summary>
		/// Starts as null here, while Unity gives a new object the tag Untagged.
		/// </summary>
		public string tag;
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool started;

		public GameObject() {
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component { }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class BoxCollider : Component { public Vector3 size = new Vector3(1, 1, 1); }
	public class Collision { public GameObject gameObject; }
	public struct LayerMask { public int value; }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 forward { get { return Turn(new Vector3(0, 0, 1)); } }
		public Vector3 right { get { return Turn(new Vector3(1, 0, 0)); } }
		public Vector3 up { get { return Turn(new Vector3(0, 1, 0)); } }

		public Vector3 localEulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void LookAt(Vector3 target) {
			Vector3 to = target - position;
			float pitch = -MathF.Atan2(to.y, MathF.Sqrt(to.x * to.x + to.z * to.z)), yaw = MathF.Atan2(to.x, to.z);
			rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0) * (180 / MathF.PI));
		}

		Vector3 Turn(Vector3 v) {
			Vector3 angle = rotation.eulerAngles * (MathF.PI / 180);
			float sin = MathF.Sin(angle.z), cos = MathF.Cos(angle.z);
			v = new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
			sin = MathF.Sin(angle.x); cos = MathF.Cos(angle.x);
			v = new Vector3(v.x, v.y * cos - v.z * sin, v.y * sin + v.z * cos);
			sin = MathF.Sin(angle.y); cos = MathF.Cos(angle.y);
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at one sixtieth of a second, while in Unity it is the measured time of the last
		/// frame.
		/// </summary>
		public const float deltaTime = 1f / 60;
	}

	public static class Input {
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> buttonsBefore = new HashSet<string>();

		/// <summary>
		/// Any name is accepted here, while Unity throws for a button that is not set up, as it
		/// does in GetAxis below, which here gives 0 for an unknown axis.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) && !buttonsBefore.Contains(name); }
		public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }
	}

	public static class Screen {
		public static bool lockCursor, showCursor;
	}

	public static class Application {
		public static bool isPlaying = true;
		public static Action<int> levelLoader;

		public static void LoadLevel(int level) {
			Engine.objects.Clear();
			levelLoader(level);
		}

		public static void Quit() { isPlaying = false; }
	}

	public static class Physics {
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) {
			// Only box colliders count here, as axis-aligned boxes that ignore rotation, while
			// Unity tests every collider shape.
			return Engine.Boxes().Any(box => (layerMask >> box.gameObject.layer & 1) == 1
				&& Gap(position - box.transform.position, box.size * 0.5f).magnitude <= radius);
		}

		internal static bool Touch(BoxCollider a, BoxCollider b) {
			return Gap(a.transform.position - b.transform.position, (a.size + b.size) * 0.5f).magnitude == 0;
		}

		static Vector3 Gap(Vector3 offset, Vector3 half) {
			return new Vector3(Math.Max(Math.Abs(offset.x) - half.x, 0), Math.Max(Math.Abs(offset.y) - half.y, 0), Math.Max(Math.Abs(offset.z) - half.z, 0));
		}
	}

	// The scene and its frame: Start on new objects, physics, then Update.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		internal static List<BoxCollider> Boxes() { return objects.Select(o => o.GetComponent<BoxCollider>()).Where(box => box != null).ToList(); }

		public static void Frame() {
			foreach (GameObject o in objects.ToArray())
				if (!o.started) { o.started = true; Send(o, "Start"); }

			List<BoxCollider> boxes = Boxes();
			foreach (GameObject o in objects) {
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body == null) continue;
				body.velocity.y -= 9.81f * Time.deltaTime;
				o.transform.position += body.velocity * Time.deltaTime;
				BoxCollider box = o.GetComponent<BoxCollider>();
				foreach (BoxCollider ground in boxes)
					if (box != null && ground.GetComponent<Rigidbody>() == null && ground.transform.position.y < o.transform.position.y && Physics.Touch(box, ground)) {
						o.transform.position.y = ground.transform.position.y + (ground.size.y + box.size.y) / 2;
						body.velocity = new Vector3();
					}
			}
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			foreach (BoxCollider a in boxes)
				foreach (BoxCollider b in boxes)
					if (a != b && Physics.Touch(a, b)) now.Add((a.gameObject, b.gameObject));
			foreach ((GameObject a, GameObject b) in now)
				if (!touching.Contains((a, b))) Send(a, "OnCollisionEnter", new Collision { gameObject = b });
			touching = now;

			foreach (GameObject o in objects.ToArray())
				if (objects.Contains(o)) Send(o, "Update");
			Input.buttonsBefore = new HashSet<string>(Input.buttons);
		}

		static void Send(GameObject o, string message, params object[] args) {
			foreach (Component component in o.components) {
				MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) method.Invoke(component, args);
			}
		}
	}
}
