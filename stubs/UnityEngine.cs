/*
 * Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only the members
 * that the scripts in src/ and the start call, and does their work without rendering: math,
 * objects and prefabs, a frame loop with coroutines, plain box physics with no collision response,
 * input set by the host, PlayerPrefs kept in a text file, and GUI buttons and sliders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-6f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			return new Vector3(Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
				Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
				Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x + 0, y + 0, z + 0);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(y, new Vector3(0, 1, 0)) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, new Vector3(0, 0, 1));
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double ax = Math.Asin(Math.Max(-1, Math.Min(1, -m12)));
				return new Vector3(Degrees(ax), Degrees(Math.Atan2(m02, m22)), Degrees(Math.Atan2(m10, m11)));
			}
			set { this = Euler(value); }
		}

		static float Degrees(double radians)
		{
			// Rounds to four decimals and wraps into [0, 360), so 359.99999 reads as 0; Unity
			// returns the angles unrounded.
			double d = Math.Round(radians * 180 / Math.PI, 4) % 360;
			return (float)(d < 0 ? d + 360 : d + 0);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
			double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180 / Math.PI;
			return Euler((float)pitch, (float)yaw, 0);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);

		// A critically damped spring that closes most of the gap in about smoothTime seconds.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			// Unity's SmoothDamp also takes a maxSpeed and stops the value from passing the
			// target; this one has neither, so it can overshoot.
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float x = omega * Time.deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			return target + (change + temp) * exp;
		}

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float delta = (target - current) % 360;
			if (delta > 180) delta -= 360;
			if (delta < -180) delta += 360;
			return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height);
	}

	public class Object
	{
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		internal Object Copy() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone(original as GameObject ?? ((Component)original).gameObject);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// The object and its children leave the scene at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.destroying.Add(obj as GameObject ?? ((Component)obj).gameObject);
		}
	}

	public class GameObject : Object
	{
		// The object's own flag, as in Unity 3: switching a group takes SetActiveRecursively.
		public bool active = true;
		internal bool prefab, destroyed;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool live => !prefab && !destroyed;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.scripts.Add(m);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string methodName)
		{
			// A method that no script has is skipped in silence, whereas Unity's SendMessage, with
			// its default option, logs an error when nothing receives the message.
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) Engine.Call(m, methodName, null);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public GUITexture guiTexture => gameObject.guiTexture;
		internal virtual void Cloned() { }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			// Unity keeps the world position when the parent changes. This setter keeps
			// localPosition and localRotation instead, so the world place moves with the new
			// parent.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parent == null ? p : parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parent != null) point = parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		Material own;

		// As in Unity, the first use of material gives this renderer its own copy.
		public Material material => own ??= (Material)(sharedMaterial ?? new Material()).Copy();

		internal override void Cloned() => own = (Material)own?.Copy();
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class AudioSource : Component
	{
		public float volume = 1, pitch = 1;
		public bool mute, isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
		/// PlayOneShot plays nothing and leaves isPlaying as it was.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		/// <summary>
		/// Takes the first active object with a Camera, in creation order, whereas Unity's
		/// Camera.main takes the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float tan => (float)Math.Tan(fieldOfView * Math.PI / 360);
		float aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 dir = new Vector3((2 * p.x / Screen.width - 1) * tan * aspect, (2 * p.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, (transform.rotation * dir).normalized);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * tan * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * tan) + 1) / 2 * Screen.height, l.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	// A box the size of its object's scale, at its position and rotation.
	public class Collider : Component
	{
		public bool isTrigger;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// No gravity is applied to any body here, unlike Unity, where useGravity is on by default.
		/// </summary>
		public float mass = 1, drag;
		public bool isKinematic;
		public Vector3 velocity;
		internal Vector3 force;
		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();

		static Rigidbody Body(Transform t) => t == null ? null : t.GetComponent<Rigidbody>() ?? Body(t.parent);

		static List<Collider> Colliders() => Engine.objects.Where(o => o.active).Select(o => o.collider).Where(c => c != null).ToList();

		// One 0.02 s step: forces and drag change the velocity, bodies move, and overlapping boxes
		// get their trigger and collision messages. Bodies pass through each other.
		internal static void Step()
		{
			const float dt = 0.02f;
			foreach (Rigidbody body in Engine.objects.Where(o => o.active).Select(o => o.rigidbody).Where(b => b != null).ToList())
			{
				if (!body.isKinematic)
				{
					body.velocity = (body.velocity + body.force * (dt / body.mass)) * Math.Max(0, 1 - body.drag * dt);
					body.transform.position += body.velocity * dt;
				}
				body.force = Vector3.zero;
			}
			List<Collider> all = Colliders();
			var boxes = all.Select(c => { c.Bounds(out Vector3 min, out Vector3 max); return (c, min, max, body: Body(c.transform)); }).ToList();
			var now = new HashSet<(Collider, Collider, bool)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i];
					var b = boxes[j];
					if ((a.body == null && b.body == null) || a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y || a.min.z >= b.max.z || b.min.z >= a.max.z) continue;
					bool trigger = a.c.isTrigger || b.c.isTrigger;
					var key = (a.c, b.c, trigger);
					now.Add(key);
					if (trigger)
					{
						if (!contacts.Contains(key)) Both(a.c, b.c, "OnTriggerEnter");
						Both(a.c, b.c, "OnTriggerStay");
					}
					else if (!contacts.Contains(key))
					{
						Vector3 va = a.body?.velocity ?? Vector3.zero, vb = b.body?.velocity ?? Vector3.zero;
						Engine.Send(a.c.gameObject, "OnCollisionEnter", new Collision { gameObject = b.c.gameObject, relativeVelocity = va - vb });
						Engine.Send(b.c.gameObject, "OnCollisionEnter", new Collision { gameObject = a.c.gameObject, relativeVelocity = vb - va });
					}
				}
			}
			contacts = now;
		}

		static void Both(Collider a, Collider b, string message)
		{
			Engine.Send(a.gameObject, message, b);
			Engine.Send(b.gameObject, message, a);
		}

		// The nearest active box that the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// A ray starting inside a box hits it at distance 0, unlike Unity, whose raycasts skip
			// colliders that contain the origin.
			hit = default;
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				Vector3 o = c.transform.InverseTransformPoint(ray.origin);
				Vector3 d = c.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
				float near = 0, far = float.MaxValue;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (Math.Abs(ds[k]) < 1e-9f)
					{
						if (Math.Abs(os[k]) > 0.5f) near = float.MaxValue;
						continue;
					}
					float t1 = (-0.5f - os[k]) / ds[k], t2 = (0.5f - os[k]) / ds[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < best)
				{
					best = near;
					hit = new RaycastHit { collider = c };
				}
			}
			return hit.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// Set by the host before each frame; mousePosition has its origin bottom-left.
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Touch[] touches = new Touch[0];
		public static HashSet<string> keys = new HashSet<string>();
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKey(string name) => keys.Contains(name);
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable here so the host can set the size; in Unity they are read-only.
		/// </summary>
		public static int width = 480, height = 320, sleepTimeout;
	}

	public static class Time
	{
		public static int frameCount;
		public static float timeScale = 1;
		internal static double now;
		/// <summary>
		/// Always 0.02 s times timeScale, unlike Unity, where it follows the real frame time, so a
		/// frame here is exactly one physics step of game time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int seed { set => random = new System.Random(value); }
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Kept in a plain text file, one "type<tab>key<tab>value" line a key, backslash-escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file = "playerprefs.txt";

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length != 3) continue;
				string key = Regex.Unescape(part[1]), value = Regex.Unescape(part[2]);
				values[key] = part[0] == "int" ? int.Parse(value, CultureInfo.InvariantCulture) : part[0] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : value;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Escape(kv.Key) + "\t" + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\r", "\\r");

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
	}

	// GUI rectangles have their origin top-left.
	public static class GUI
	{
		public static Color backgroundColor = new Color(1, 1, 1, 1);

		static bool Inside(Rect r)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}

		/// <summary>
		/// True on any release inside the rectangle, wherever the press began, and the text is
		/// unused; a Unity button needs both the press and the release on it.
		/// </summary>
		public static bool Button(Rect position, string text) => Input.mouseUp && Inside(position);

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (!(Input.mouseHeld && Inside(position))) return value;
			return leftValue + (Input.mousePosition.x - position.x) / position.width * (rightValue - leftValue);
		}
	}

	public static class Application
	{
		public static bool quitRequested;
		public static void Quit() => quitRequested = true;
	}

	public enum iPhoneKeyboardType { Default }

	public class iPhoneKeyboard
	{
		public string text;
		public static iPhoneKeyboard open;
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type) => open = new iPhoneKeyboard { text = text };
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() => Console.WriteLine("vibrate");
	}

	// The host's part: the objects of the scene, and one frame at a time.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<GameObject> destroying = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, int frame, double until)> routines = new List<(MonoBehaviour, IEnumerator, int, double)>();
		static Dictionary<(Type, string), (MethodInfo method, bool withArg)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();

		public static void Reset()
		{
			objects.Clear();
			scripts.Clear();
			destroying.Clear();
			routines.Clear();
			Time.frameCount = 0;
			Time.now = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.quitRequested = false;
			Input.mousePosition = Input.acceleration = Vector3.zero;
			Input.mouseHeld = false;
			iPhoneKeyboard.open = null;
		}

		// Templates: out of the frame loop and of Find until instantiated.
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
		}

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					}
				}
				c.Cloned();
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name) { active = original.active };
			Transform t = go.transform, o = original.transform;
			t.parent = parent;
			t.localPosition = o.localPosition;
			t.localRotation = o.localRotation;
			t.localScale = o.localScale;
			map[original] = go;
			map[o] = t;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Copy();
				if (copy is MonoBehaviour m) m.started = false;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in o.children.ToList()) CopyTree(child.gameObject, t, map);
			return go;
		}

		static bool Runs(MonoBehaviour m) => m.gameObject.live && m.gameObject.active;

		internal static void Call(MonoBehaviour m, string name, object arg)
		{
			if (!methods.TryGetValue((m.GetType(), name), out var found))
			{
				MethodInfo info = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				found = methods[(m.GetType(), name)] = (info, info?.GetParameters().Length == 1);
			}
			if (found.method == null) return;
			try
			{
				object result = found.method.Invoke(m, found.withArg ? new[] { arg } : null);
				if (result is IEnumerator routine) StartCoroutine(m, routine);
			}
			catch (TargetInvocationException e)
			{
				// As Unity does, the error is logged and the frame goes on.
				Console.Error.WriteLine(m.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		internal static void Send(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) if (Runs(m)) Call(m, message, arg);
		}

		// Runs to the first yield at once; a wait counts scaled time.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add(Waiting(owner, routine));
		}

		static (MonoBehaviour, IEnumerator, int, double) Waiting(MonoBehaviour owner, IEnumerator routine)
		{
			double until = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds - 1e-6 : 0;
			return (owner, routine, Time.frameCount, until);
		}

		static void Each(string name, List<MonoBehaviour> running)
		{
			foreach (MonoBehaviour m in running) if (Runs(m)) Call(m, name, null);
		}

		/// <summary>
		/// Unlike Unity, no Awake, OnEnable, OnDisable or LateUpdate is called. FixedUpdate runs
		/// exactly once per frame while timeScale is above 0, and OnGUI runs once rather than once
		/// per GUI event.
		/// </summary>
		public static void Frame()
		{
			foreach (MonoBehaviour m in scripts.ToList())
			{
				if (!m.started && Runs(m))
				{
					m.started = true;
					Call(m, "Start", null);
				}
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate", scripts.ToList());
				Physics.Step();
			}
			// As in Unity, a script switched on during the update pass first runs on the next frame.
			List<MonoBehaviour> running = scripts.Where(Runs).ToList();
			Each("Update", running);
			Each("OnGUI", running);
			Time.now += Time.deltaTime;
			foreach (var r in routines.ToList())
			{
				if (r.frame == Time.frameCount || Time.now < r.until) continue;
				routines.Remove(r);
				if (Runs(r.owner) && r.routine.MoveNext()) routines.Add(Waiting(r.owner, r.routine));
			}
			foreach (GameObject go in destroying.ToList()) Remove(go);
			destroying.Clear();
			scripts.RemoveAll(m => m.gameObject.destroyed);
			Time.frameCount++;
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
		}
	}
}
