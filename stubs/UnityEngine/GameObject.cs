// Stand-in for Unity's scene objects (UnityEngine is not served by any registry and does not run
// here): GameObject, Component, MonoBehaviour, Transform and Vector3, with only the members the
// game and its library call. The player (Player.cs) builds the scene from src/objects.txt.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		// Objects without a parent; the scene is every root and its children.
		internal static readonly List<Transform> roots = new List<Transform>();

		readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			roots.Add(transform);
		}

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// Gives the object's T, adding one the first time it is asked for, so the object list
		/// needs no components.
		/// </summary>
		public T GetComponent<T>() where T : Component, new()
		{
			return TryGetComponent(out T found) ? found : AddComponent<T>();
		}

		/// <summary>The object's T if it has one, without adding it.</summary>
		internal bool TryGetComponent<T>(out T found) where T : Component
		{
			found = components.Find(component => component is T) as T;
			return found != null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>Calls the named method on every component of this object that has one.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, null);
			}
		}

		/// <summary>
		/// The first active object with that name; a name with '/' is matched as the end of a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (Transform root in roots)
			{
				Transform found = Find(root, name.Split('/'));
				if (found != null) return found.gameObject;
			}
			return null;
		}

		static Transform Find(Transform node, string[] path)
		{
			if (!node.gameObject.activeSelf) return null;
			if (node.EndsWith(path)) return node;
			foreach (Transform child in node.children)
			{
				Transform found = Find(child, path);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				(parentTransform == null ? GameObject.roots : parentTransform.children).Remove(this);
				parentTransform = value;
				(value == null ? GameObject.roots : value.children).Add(this);
			}
		}

		/// <summary>A child by name, or by a slash path of children; inactive ones are found too.</summary>
		public Transform Find(string path)
		{
			Transform node = this;
			foreach (string part in path.Split('/'))
			{
				node = node.children.Find(child => child.name == part);
				if (node == null) return null;
			}
			return node;
		}

		internal bool EndsWith(string[] path)
		{
			Transform node = this;
			for (int i = path.Length - 1; i >= 0; i--)
			{
				if (node == null || node.name != path[i]) return false;
				node = node.parent;
			}
			return true;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
}
