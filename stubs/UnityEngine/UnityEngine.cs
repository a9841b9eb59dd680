// Stand-in for the Unity engine (Unity 4 API), which can't run here and is not rebuilt: only the members
// that the game's scripts, the other stand-ins and the example call, and the host's part (Host): the frame
// step, coroutines, messages, and plain physics (gravity, a floor at y = 0, sphere colliders, no response).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Only a null reference tests false here; in Unity a destroyed object also tests false and
		/// compares equal to null.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true;
		internal List<Component> comps = new List<Component>();

		public GameObject(string name = "New Game Object") { this.name = name; transform = AddComponent<Transform>(); Host.objects.Add(this); }
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's scripts,
		/// which this stub never does.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Only attaches the component: Awake and Start wait for the next Host.Frame, while Unity
		/// runs Awake at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { var c = new T(); c.gameObject = this; comps.Add(c); return c; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		/// <summary>
		/// A method no script has is skipped silently, where Unity's SendMessage by default logs an
		/// error for a message without a receiver.
		/// </summary>
		public void SendMessage(string method) { Host.Send(this, method); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal int state;	// 0 new, 1 awake, 2 started
		public void StartCoroutine(IEnumerator routine)
		{
			var c = new Host.Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(c);
			Host.Step(c);
		}
		public void StartCoroutine(string method) { StartCoroutine((IEnumerator)GetType().GetMethod(method, Host.Any).Invoke(this, null)); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform p;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform root => p ? p.root : this;
		// As in Unity, a new parent keeps the child where it stands.
		public Transform parent { get { return p; } set { Vector3 w = position; Quaternion r = rotation; p = value; position = w; rotation = r; } }
		public Vector3 position {
			get { return p ? p.position + p.rotation * localPosition : localPosition; }
			set { localPosition = p ? Quaternion.Inverse(p.rotation) * (value - p.position) : value; }
		}
		public Quaternion rotation {
			get { return p ? p.rotation * localRotation : localRotation; }
			set { localRotation = p ? Quaternion.Inverse(p.rotation) * value : value; }
		}
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) { Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q); return new Vector3(r.x, r.y, r.z); }
		// Turn about y (yaw), then about x (pitch), with no roll: the up vector is Vector3.up.
		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = Math.Asin(-forward.normalized.y) / 2;
			return new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0 ? -1 : 1;
			double th = Math.Acos(Math.Min(d * s, 1)), sin = Math.Sin(th);
			float ka = sin < 1e-4 ? 1 - t : (float)(Math.Sin((1 - t) * th) / sin), kb = s * (sin < 1e-4 ? t : (float)(Math.Sin(t * th) / sin));
			return new Quaternion(ka * a.x + kb * b.x, ka * a.y + kb * b.y, ka * a.z + kb * b.z, ka * a.w + kb * b.w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color Lerp(Color c, Color d, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
		}
	}

	public static class Time { public static float time, deltaTime, timeScale = 1; }

	public static class Random
	{
		static System.Random r = new System.Random();
		public static int seed { set { r = new System.Random(value); } }
		public static float value => (float)r.NextDouble();
		public static int Range(int min, int max) { return r.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message, Object context = null) { Console.WriteLine("Error: " + message); }
	}

	// Kept in a file in the current folder, so a second launch sees what the first one saved.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, string> d;
		static Dictionary<string, string> D => d ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		internal static void Launch() { d = null; }
		public static int GetInt(string key) { return D.TryGetValue(key, out string v) ? int.Parse(v) : 0; }
		public static float GetFloat(string key) { return D.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0; }
		public static void SetInt(string key, int value) { D[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { D[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void Save() { System.IO.File.WriteAllLines(File, D.Select(p => p.Key + "=" + p.Value)); }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
	}

	public class Camera : Behaviour
	{
		public static Camera main => Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
	}

	public class Collider : Component { public bool isTrigger; }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class Collision { public GameObject gameObject; }
	public enum ForceMode { Acceleration, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Acceleration ? force * Time.deltaTime : force; }
	}

	public class Renderer : Component { public bool enabled = true; }
	public class GUITexture : Behaviour { public Color color; }
	public class AudioClip : Object { public float length; }
	public static class AudioListener { public static float volume = 1; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class HideInInspector : Attribute { }

	// The host: what Unity does with the scripts. Frame() runs one frame of 0.02 s of scaled time.
	public static class Host
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public float until; public int frame; }

		// A new launch: an empty world, time from 0, preferences read again from their file.
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); touching.Clear();
			Time.time = 0; Time.timeScale = 1; AudioListener.volume = 1;
			PlayerPrefs.Launch();
		}

		public static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame(); }

		public static void Frame()
		{
			// The enabled flag is never read, so a disabled script still gets Awake, Start,
			// FixedUpdate and Update, unlike Unity.
			var behaviours = Active().SelectMany(o => o.comps.OfType<MonoBehaviour>()).ToArray();
			foreach (var b in behaviours.Where(b => b.state == 0)) { b.state = 1; Call(b, "Awake"); }
			foreach (var b in behaviours.Where(b => b.state == 1)) { b.state = 2; Call(b, "Start"); }
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			if (Time.timeScale > 0) { Each("FixedUpdate"); Physics(); }
			Each("Update");
			foreach (var c in coroutines.ToArray())
				if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (c.frame < frame && Time.time >= c.until) Step(c);
		}

		static IEnumerable<GameObject> Active() { return objects.ToArray().Where(o => o.activeInHierarchy); }
		static void Each(string method) { foreach (var o in Active()) Send(o, method); }

		internal static void Send(GameObject o, string method, params object[] args)
		{
			if (o.activeInHierarchy) foreach (var b in o.comps.OfType<MonoBehaviour>().ToArray()) Call(b, method, args);
		}

		static void Call(MonoBehaviour b, string method, params object[] args)
		{
			try { b.GetType().GetMethod(method, Any)?.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		// Runs a coroutine to its next yield: 0 or null waits a frame, WaitForSeconds waits on scaled time.
		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.frame = frame;
			c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		static void Physics()
		{
			float dt = Time.deltaTime;
			foreach (var r in Active().Select(o => o.rigidbody).Where(r => r))
			{
				r.velocity.y -= 9.81f * dt;
				Vector3 p = r.transform.position + r.velocity * dt;
				if (p.y < 0) { p.y = 0; r.velocity.y = 0; }
				r.transform.position = p;
			}
			var cs = Active().SelectMany(o => o.comps.OfType<SphereCollider>()).ToArray();
			// Any two sphere colliders on different roots raise events even with no Rigidbody on
			// either, which Unity requires; collisions give no OnCollisionStay or OnCollisionExit
			// here.
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
				{
					SphereCollider a = cs[i], b = cs[j];
					if (a.transform.root == b.transform.root) continue;
					bool now = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
					if (now == touching.Contains((a, b))) continue;
					if (now) touching.Add((a, b)); else touching.Remove((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						string m = now ? "OnTriggerEnter" : "OnTriggerExit";
						Send(a.gameObject, m, b); Send(b.gameObject, m, a);
					}
					else if (now)
					{
						Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
		}
	}
}
