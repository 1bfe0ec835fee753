// Stand-in for the Unity engine: only the members that src/ calls, plus Engine, the host's side
// (scenes, frames, taps, keys). It is a small working engine written from the game's callers,
// not Unity; the example in example/ does the editor's and player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>The host's side: scene builders, frames of a fixed step, taps and key presses.</summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<(MonoBehaviour owner, double due, Action run)> timers = new List<(MonoBehaviour, double, Action)>();
		internal static string scene = string.Empty, load;
		internal static KeyCode? key;
		static double now;

		/// <summary>The active objects of the scene, in the order they were made.</summary>
		public static List<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToList();
		public static T Find<T>() where T : Component => Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		/// <summary>Takes the object out of the scene, as a prefab asset: no Start or Update, not found by tag.</summary>
		public static GameObject Prefab(GameObject o) { objects.Remove(o); return o; }
		/// <summary>The key counts as pressed during the next frame.</summary>
		public static void Press(KeyCode k) => key = k;
		public static void Tap(GameObject o) { foreach (var c in o.components.ToList()) Call(c, "OnMouseDown"); }

		/// <summary>Ends every object, kept ones too, and every timer: a fresh engine.</summary>
		public static void Reset()
		{
			foreach (var o in objects.ToList()) o.Kill();
			timers.Clear(); doomed.Clear();
			now = 0; scene = string.Empty; load = null; key = null;
			Social.Active = null;
		}

		/// <summary>A pending scene load, then Start, Update, due coroutines and Invokes, then the destroyed objects leave.</summary>
		public static void Frame()
		{
			if (load != null)
			{
				doomed.AddRange(objects.Where(o => !o.kept));
				Flush();
				scene = load; load = null;
				Scenes[scene]();
			}
			now += Step;
			var live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live)
				if (!b.started && !b.dead && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			foreach (var b in live)
				if (b.started && !b.dead && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var t in timers.Where(t => t.due <= now).ToList())
			{
				timers.Remove(t);
				if (t.owner is null || !t.owner.dead) t.run();
			}
			key = null;
			Flush();
		}

		static void Flush() { foreach (var o in doomed.ToList()) o.Kill(); doomed.Clear(); }

		internal static void Later(MonoBehaviour owner, float seconds, Action run) => timers.Add((owner, now + seconds, run));

		/// <summary>Runs the routine up to its next yield and wakes it when its WaitForSeconds has passed.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try { if (!routine.MoveNext()) return; }
			catch (Exception e) { Debug.Log(e); return; }
			Later(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(owner, routine));
		}

		/// <summary>Calls a message method by name, any visibility; an exception is logged, as Unity does.</summary>
		internal static void Call(object o, string method)
		{
			try { o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(o, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}
	}

	public class Object
	{
		public string name;
		internal bool dead;
		internal virtual void Kill() { dead = true; }

		static bool Gone(Object o) => o is null || o.dead;
		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) { if (!Gone(obj)) Engine.doomed.Add(obj); }
		public static void Destroy(Object obj, float t) => Engine.Later(null, t, () => Destroy(obj));
		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

		/// <summary>Copies a prefab with all its components and their field values into the scene.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components) copy.Add(c.Copy());
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;

		/// <summary>A new object stands in the active scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T Add<T>(T component) where T : Component { component.gameObject = this; components.Add(component); return component; }
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		internal override void Kill()
		{
			dead = transform.dead = true;
			Engine.objects.Remove(this);
			foreach (var c in components) c.dead = true;
			foreach (var child in Engine.objects.Where(o => o.transform.parent is Transform p && p.gameObject == this).ToList()) child.Kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy() { var c = (Component)MemberwiseClone(); c.started = false; return c; }
		internal override void Kill() { dead = true; gameObject.components.Remove(this); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Engine.Call(this, methodName));
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp(t, 0, 1); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public override string ToString() => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	/// <summary>An orthographic camera at the origin.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5, aspect = 9f / 16;
		public static Camera main => Engine.Find<Camera>();
		public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3((2 * p.x - 1) * orthographicSize * aspect, (2 * p.y - 1) * orthographicSize, p.z);
	}

	public struct Bounds { public Vector3 size; }
	public class Renderer : Component { public Bounds bounds; }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class Sprite : Object { }
	public class Texture : Object { }

	/// <summary>The speaker: a played sound shows as a line.</summary>
	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("sound: " + gameObject.name);
	}

	/// <summary>Kept in a plain file in the working folder, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> store;
		static Dictionary<string, int> Store => store ??= File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Store.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Store[key] = value; Save(); }
		public static void DeleteAll() { Store.Clear(); Save(); }
		static void Save() => File.WriteAllLines(path, Store.Select(p => p.Key + "=" + p.Value));
	}

	public static class Time
	{
		public static float deltaTime => Engine.Step;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
	}

	/// <summary>The console: a logged message shows as a line.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}

	public enum KeyCode { Backspace = 8, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Hands its calls to the active platform.</summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = string.Empty; }
	public class RawImage : Component { public Texture texture; }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	/// <summary>A load takes effect at the start of the next frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.load = sceneName;
		public static Scene GetActiveScene() => new Scene { name = Engine.scene };
	}
}
