// Stand-in for the Unity engine: objects, components and game objects, and the scene they join.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Game objects and components kept in a scene list for the other stubs; unlike Unity, Object
	/// overloads no ==, so a destroyed object is not equal to null.
	/// </summary>
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Copies a game object with its children, components and their public fields into the scene.
		// References inside the copied hierarchy point to the copies, as in Unity.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			// Only game objects and their public fields are copied here, where Unity also copies
			// components and private serialized fields.
			var copy = Copy((GameObject)original, map);
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue(pair.Key), mapped;
					field.SetValue(pair.Value, value != null && map.TryGetValue(value, out mapped) ? mapped : value);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var component in original.components)
			{
				if (component is Transform) continue;
				var added = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(added);
				map[component] = added;
			}
			foreach (var child in original.transform.children.ToArray())
				Copy(child.gameObject, map).transform.SetParentLocal(copy.transform);
			return copy;
		}

		// Takes a game object out of the scene at the end of the frame.
		public static void Destroy(Object obj) { Engine.destroyed.Add((GameObject)obj); }

		public static void DestroyImmediate(Object obj)
		{
			// A component fails the cast here; Unity would destroy just that component.
			if (obj != null) Engine.Remove((GameObject)obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			var found = new List<T>();
			foreach (var go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (var component in go.components)
						if (component is T) found.Add((T)component);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// Unity 4's shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			inScene = true;
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here; Unity would also send OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is BoxCollider) Physics.boxes.Add((BoxCollider)component);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Attach(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in components)
				if (component is T) return (T)component;
			return null;
		}

		// An active game object of the scene with that name, or null.
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
