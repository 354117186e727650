// Stand-in for the Unity engine (UnityEngine): headless; a game object with its components and activity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool persistent;
		internal bool asset;
		readonly Transform root;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			root = (Transform)StandIn.CreateComponent(this, typeof(Transform));
			StandIn.objects.Add(this);
		}

		public Transform transform
		{
			get { return root; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any int is kept in this stub; Unity takes only layers 0 to 31 and logs an error for
		/// others.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeFlag; }
		}

		// A prefab (asset) is outside the scene, so it is never active in the hierarchy.
		public bool activeInHierarchy
		{
			get
			{
				Transform parent = root.parentT;
				return activeFlag && ((object)parent == null ? !asset : parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeFlag != value)
			{
				bool was = activeInHierarchy;
				activeFlag = value;
				StandIn.ActiveChanged(this, was);
			}
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeFlag)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.root.children)
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Components named by [RequireComponent] come first; Awake and OnEnable run now if the object is active.
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type type in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (type != null && GetComponent(type) == null)
					{
						AddComponent(type);
					}
				}
			}
			Component c = StandIn.CreateComponent(this, componentType);
			if (c is MonoBehaviour && activeInHierarchy)
			{
				StandIn.Wake((MonoBehaviour)c);
			}
			return c;
		}

		// A name with '/' is a path down the hierarchy; only active objects are found.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in StandIn.objects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy || name.StartsWith("/") && (object)go.root.parentT != null)
				{
					continue;
				}
				Transform t = parts.Length == 1 ? go.root : go.root.Find(parts[1]);
				if ((object)t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour)
					{
						received |= StandIn.Message((MonoBehaviour)c, methodName, value);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
