// Stand-in for the Unity engine's player loop, time, input, application and saved preferences.
// Engine is this stand-in's own class: the example and the tests drive the frames through it.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>The level builders by index, as Unity's scenes are; the host registers them.</summary>
		public static readonly Dictionary<int, System.Action> Levels = new Dictionary<int, System.Action>();
		internal static bool building;
		internal static int pending = -1, frame;
		internal static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the level, then wakes it.</summary>
		public static void Load(int level)
		{
			Objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
			int first = Objects.Count;
			building = true;
			Levels[level]();
			building = false;
			foreach (var m in Objects.Skip(first).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
				if (m.gameObject.activeInHierarchy)
					Wake(m);
		}

		/// <summary>Forgets every object and all time and input, kept objects too (for tests).</summary>
		public static void Reset()
		{
			Objects.ToList().ForEach(Object.Destroy);
			touching.Clear();
			pending = -1;
			Time.time = 0;
			Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
			Application.quitting = false;
		}

		public static void Frame(float seconds = Step, GameObject hit = null)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			if (hit != null && hit.activeInHierarchy && hit.GetComponent<Collider>() != null)
				hit.SendMessage("OnMouseDown");
			foreach (var m in Behaviours())
				if (On(m) && !m.started) {
					m.started = true;
					Call(m, "Start");
				}
			foreach (var m in Behaviours())
				if (On(m))
					Call(m, "Update");
			// A wait is done at the first frame that reaches its end, summed frame times' rounding aside.
			foreach (var r in routines.ToList())
				if (routines.Contains(r) && r.frame < frame && r.until <= Time.time + 1e-4f)
					Resume(r);
			Triggers();
			Input.down = Input.up = false;
			Input.key = null;
			if (pending >= 0) {
				int level = pending;
				pending = -1;
				Load(level);
			}
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)System.Math.Round(seconds / Step); i > 0; i--)
				Frame();
		}

		/// <summary>A finger taps the object: the button goes down in this frame and up in the next.</summary>
		public static void Tap(GameObject target)
		{
			Press(Input.mousePosition, target);
			Release();
		}

		public static void Press(Vector3 at, GameObject hit = null)
		{
			Input.mousePosition = at;
			Input.down = true;
			Frame(Step, hit);
		}

		public static void Move(Vector3 to)
		{
			Input.mousePosition = to;
			Frame();
		}

		public static void Release()
		{
			Input.up = true;
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
		}

		internal static List<MonoBehaviour> Behaviours() => Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		static bool On(MonoBehaviour m) => m.enabled && !m.destroyed && m.gameObject.activeInHierarchy;

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled)
				Call(m, "OnEnable");
		}

		/// <summary>Calls the named method, private ones too, if the target has it.</summary>
		internal static object Call(object target, string method, object value = null)
		{
			var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
		{
			var r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			Resume(r);
		}

		static void Resume(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext())
				routines.Remove(r);
			else
				r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		/// <summary>Coroutines end with their object's activity.</summary>
		internal static void Prune() => routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);

		/// <summary>OnTriggerEnter goes to both objects when two active boxes begin to overlap in x and y.</summary>
		static void Triggers()
		{
			var boxes = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position - b.transform.position;
					if (System.Math.Abs(d.x) * 2 < a.size.x + b.size.x && System.Math.Abs(d.y) * 2 < a.size.y + b.size.y
						&& now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					}
				}
			touching = now;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	/// <summary>Waits in scaled time: nothing waiting resumes while timeScale is 0.</summary>
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, up;
		internal static KeyCode? key;

		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;
		public static bool GetKeyUp(KeyCode k) => key == k;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static bool quitting;

		public static void Quit()
		{
			System.Console.WriteLine("Application.Quit");
			quitting = true;
		}

		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pending = index;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Resources
	{
		public static Object Load(string path) => new AudioClip { name = path };
	}

	/// <summary>Kept in a plain text file, a key and a value a line; PLAYERPREFS names the file.</summary>
	public static class PlayerPrefs
	{
		public static string Path = System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static string loaded;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get {
				if (loaded != Path) {
					loaded = Path;
					values = File.Exists(Path) ? File.ReadLines(Path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(values[key]) : defaultValue;
		public static float GetFloat(string key) => HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(Path, values.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
