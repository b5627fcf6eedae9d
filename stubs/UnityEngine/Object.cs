// Stand-in for the Unity engine's object model (UnityEngine): plain C# classes that do what the
// game's scripts, the example and the tests call, and no more.
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object FindObjectOfType(System.Type type) =>
			Engine.Objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

		public static void Destroy(Object obj)
		{
			var go = (GameObject)obj;
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			Engine.Objects.Remove(go);
			Engine.Prune();
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>
		/// Clones the component's object with its name, tag, active state, transform and a copy of
		/// each component, and returns the clone's matching component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Component
		{
			var from = original.gameObject;
			var go = new GameObject(from.name + "(Clone)") { tag = from.tag, activeSelf = from.activeSelf };
			go.components.Clear();
			from.components.ForEach(c => go.Attach((Component)c.MemberwiseClone()));
			return (T)go.components[from.components.IndexOf(original)];
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the named method's IEnumerator at once up to its first yield.</summary>
		public void StartCoroutine(string methodName) =>
			Engine.Run(this, methodName, (System.Collections.IEnumerator)Engine.Call(this, methodName));

		public void StopCoroutine(string methodName) =>
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
			Attach(new Transform());
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour m) {
				m.awoken = m.started = false;
				if (!Engine.building && activeInHierarchy)
					Engine.Wake(m);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>Activation wakes the behaviours that become active; deactivation stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.building || was == activeInHierarchy)
				return;
			if (!value)
				Engine.Prune();
			else
				foreach (var m in Engine.Behaviours().Where(m => m.gameObject.activeInHierarchy && m.transform.IsChildOf(transform)))
					Engine.Wake(m);
		}

		public void SendMessage(string methodName, object value = null) =>
			components.ToList().ForEach(c => Engine.Call(c, methodName, value));

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public void Translate(Vector3 translation) => position += translation;
		public bool IsChildOf(Transform other) => this == other || parent != null && parent.IsChildOf(other);
	}

	/// <summary>One screen pixel is one world unit, the screen's centre at the camera.</summary>
	public class Camera : Behaviour
	{
		public int pixelWidth = 960, pixelHeight = 1440;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position - new Vector3(pixelWidth / 2, pixelHeight / 2, 0);
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>A blank placeholder: the game's sounds are not shipped.</summary>
	public class AudioClip : Object { }

	/// <summary>Plays nothing aloud: it keeps whether it plays, and the one-shot clips played.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool playOnAwake = true, isPlaying;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}
}
