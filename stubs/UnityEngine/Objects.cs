// Stand-in for the Unity engine: its objects, components and frame loop, as the scripts and the host call them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = (GameObject)(Object)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.components = source.components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// With no delay the object leaves the scene list at once, whereas Unity always delays
			// destruction until after the current Update loop.
			if (t <= 0)
				World.objects.Remove(obj as GameObject);
			else
				World.pending.Add((obj as GameObject, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			World.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return World.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponent(string type)
		{
			return gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
		}

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		// With no parents the local rotation is the rotation.
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Debug.Log(message); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Every frame lasts 0.05 seconds here, whereas Unity's deltaTime follows the real time
		/// each frame took.
		/// </summary>
		public static float deltaTime { get { return 0.05f; } }
	}

	/// <summary>The host's side of the engine: the scene's objects and one frame of its loop.</summary>
	public static class World
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(GameObject obj, float due)> pending = new List<(GameObject, float)>();
		static readonly HashSet<Component> started = new HashSet<Component>();

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach ((GameObject obj, float due) p in pending.Where(p => Time.time >= p.due).ToList())
			{
				objects.Remove(p.obj);
				pending.Remove(p);
			}
			List<MonoBehaviour> live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live.Where(started.Add).ToList())
				Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in live.Where(b => b.gameObject.activeSelf))
				Call(behaviour, "Update");
			SceneManagement.SceneManager.Step();
			Input.touches = new Touch[0];
			Input.mouseButtonDown = false;
		}

		static void Call(MonoBehaviour behaviour, string method)
		{
			behaviour.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(behaviour, null);
		}

		public static void Clear()
		{
			objects.Clear();
			pending.Clear();
			started.Clear();
			PlayerPrefs.values.Clear();
			SceneManagement.SceneManager.loads.Clear();
			Application.quitRequested = false;
		}
	}
}
