// Stand-in for the Unity engine, which can't be had here: its object model and frame loop, only
// as far as the game's scripts use them, so that they run on plain .NET. The host (the start or a
// test) builds the objects and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.destroyed.Add(obj);
			}
		}

		/// <summary>
		/// Copies the object with its components and children. Fields that point inside the copied
		/// tree point at the copies.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, copies);
			foreach (Object clone in copies.Values)
			{
				for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(clone) is Object target && copies.TryGetValue(target, out Object mapped))
						{
							field.SetValue(clone, mapped);
						}
					}
				}
			}
			Engine.Activate(copy);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
			copy.components.Clear();
			copies[source] = copy;
			foreach (Component component in source.components)
			{
				var clone = (Component)component.MemberwiseClone();
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.awake = behaviour.started = false;
					behaviour.routines = new List<KeyValuePair<string, IEnumerator>>();
				}
				copies[component] = clone;
				copy.components.Add(clone);
			}
			copy.transform = (Transform)copies[source.transform];
			copy.transform.children = new List<Transform>();
			copy.transform.up = parent;
			parent?.children.Add(copy.transform);
			foreach (Transform child in source.transform)
			{
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Scenes are never unloaded here, so every object already lives on.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; internal set; }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// The first active object of that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was)
			{
				Engine.Activate(this);
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A Transform such as RectTransform takes the place of the object's plain one; add it
		/// before the object gets a parent or children.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			if (component is Transform replacement)
			{
				components.Remove(transform);
				transform = replacement;
			}
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
			{
				Engine.Wake(behaviour);
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// The components of type T on this object and all its children.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>(gameObject.components.OfType<T>());
			foreach (Transform child in transform)
			{
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>
		/// Calls the method of that name, whatever its access, on every component of this object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				Engine.Send(component, methodName);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;
		internal List<KeyValuePair<string, IEnumerator>> routines = new List<KeyValuePair<string, IEnumerator>>();

		/// <summary>
		/// Runs the named IEnumerator method one step a frame, after Update.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, Engine.Any, null, Type.EmptyTypes, null);
			routines.Add(new KeyValuePair<string, IEnumerator>(methodName, (IEnumerator)method.Invoke(this, null)));
		}

		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.Key == methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// The sum of every Rotate, in degrees, not wrapped.
		/// </summary>
		public Vector3 eulerAngles;

		/// <summary>
		/// Parents only offset their children; rotation and scale are not passed down.
		/// </summary>
		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Transform parent
		{
			get { return up; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Keeps the world position.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			up?.children.Remove(this);
			up = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin;
	}

	/// <summary>
	/// The frame loop. The host calls Frame; the engine's own messages are sent from here.
	/// </summary>
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		/// <summary>
		/// Runs one frame of the given length: Start where due, Update, the coroutines' steps, the
		/// scene loads' progress, then the pending Destroys.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Running())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Running())
			{
				// One added during this frame's Starts waits for its own Start next frame.
				if (behaviour.started)
				{
					Send(behaviour, "Update");
				}
			}
			foreach (MonoBehaviour behaviour in Running())
			{
				foreach (KeyValuePair<string, IEnumerator> routine in behaviour.routines.ToArray())
				{
					if (!routine.Value.MoveNext())
					{
						behaviour.routines.Remove(routine);
					}
				}
			}
			foreach (AsyncOperation load in loads.ToArray())
			{
				load.Step();
			}
			foreach (Object gone in destroyed)
			{
				Remove(gone);
			}
			destroyed.Clear();
		}

		/// <summary>
		/// Forgets every object, load, saved pref and the time, as if the program started again.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			destroyed.Clear();
			loads.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = null;
			Application.quit = false;
		}

		static List<MonoBehaviour> Running()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void Remove(Object gone)
		{
			if (gone is GameObject gameObject)
			{
				gameObject.transform.up?.children.Remove(gameObject.transform);
				gameObject.transform.up = null;
				foreach (Transform child in gameObject.transform.GetComponentsInChildren<Transform>())
				{
					objects.Remove(child.gameObject);
				}
			}
			else if (gone is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// Awake once, then OnEnable, for the behaviours of an object that has become active and
		/// of its active children.
		/// </summary>
		internal static void Activate(GameObject gameObject)
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				Wake(behaviour);
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Activate(child.gameObject);
			}
		}

		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.awake)
			{
				behaviour.awake = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled)
			{
				Send(behaviour, "OnEnable");
			}
		}

		internal static void Send(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, Any, null, Type.EmptyTypes, null);
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
