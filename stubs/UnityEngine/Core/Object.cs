// Stand-in for the Unity engine (UnityEngine): headless; objects, Unity's null for destroyed ones,
// Destroy at frame end and Instantiate as a deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName ?? ""; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null)
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
			{
				StandIn.ScheduleDestroy(obj, Time.time + t);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			StandIn.DestroyNow(obj);
		}

		// As in Unity, only a root object (with its hierarchy) survives a scene load.
		public static void DontDestroyOnLoad(Object target)
		{
			// Unity warns for a non-root object; here the flag is set silently, and such a child
			// still goes with its root.
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if ((object)go != null)
			{
				go.persistent = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>
		/// Only game objects and components are searched; Unity also finds other loaded objects,
		/// such as ScriptableObject instances.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in StandIn.objects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					return go;
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						return c;
					}
				}
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if ((object)source == null)
			{
				// Copied shallowly here, sharing lists, arrays and nested objects with the
				// original; Unity copies serialized fields deeply.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map, 0);
				}
			}
			clone.name = source.name + "(Clone)";
			if (placed)
			{
				clone.transform.localPosition = position;
				clone.transform.localRotation = rotation;
			}
			clone.activeFlag = source.activeFlag;
			if (clone.activeInHierarchy)
			{
				StandIn.Activate(clone);
			}
			return map[original];
		}

		// The copy is built inactive (no Awake) and gets its values before it wakes, as in Unity.
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.activeFlag = false;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform from = source.transform, to = go.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if ((object)parent != null)
			{
				to.parentT = parent;
				parent.children.Add(to);
				go.activeFlag = source.activeFlag;
			}
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					Component copy = StandIn.CreateComponent(go, c.GetType());
					if (c is Behaviour)
					{
						((Behaviour)copy).disabled = ((Behaviour)c).disabled;
					}
					map[c] = copy;
				}
			}
			foreach (Transform child in from.children)
			{
				CloneTree(child.gameObject, to, map);
			}
			return go;
		}

		// Copies what Unity serializes: public and [SerializeField] fields of the game's classes and
		// every field of the engine's own stand-ins; objects inside the copied hierarchy are remapped.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value;
					// Unity never serializes readonly fields; this copies a public or
					// [SerializeField] readonly field too.
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && TryCopy(f.GetValue(from), map, depth, out value))
					{
						f.SetValue(to, value);
					}
				}
			}
		}

		static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = value;
			Object o = value as Object;
			// Null stays null; Unity gives a null list, array or [Serializable] class field a new
			// empty instance.
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return true;
			}
			if ((object)o != null)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
				{
					copy = mapped;
				}
				return true;
			}
			Type type = value.GetType();
			if (depth > 7 || value is Delegate)
			{
				return false;
			}
			if (value is Array && type.GetArrayRank() == 1)
			{
				var source = (Array)value;
				Array array = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					if (!TryCopy(source.GetValue(i), map, depth + 1, out item))
					{
						return false;
					}
					array.SetValue(item, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object element in (IList)value)
				{
					object item;
					if (!TryCopy(element, map, depth + 1, out item))
					{
						return false;
					}
					list.Add(item);
				}
				copy = list;
				return true;
			}
			if (type.Assembly == typeof(Object).Assembly || type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				// The copy keeps the value's runtime type; Unity's serializer builds an instance
				// of the field's declared type.
				copy = StandIn.New(type);
				CopyFields(value, copy, map, depth + 1);
				return true;
			}
			return false;
		}
	}
}
