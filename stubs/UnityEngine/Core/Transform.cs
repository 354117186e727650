// Stand-in for the Unity engine (UnityEngine): headless; the transform hierarchy with local and world values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return (object)parentT == null ? this : parentT.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Vector3 position
		{
			get { return (object)parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = (object)parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		// Keeps the world position, rotation and scale unless told otherwise, as the parent setter does.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, parentT))
			{
				return;
			}
			for (Transform t = parent; (object)t != null; t = t.parentT)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Can't make " + name + " a child of its own descendant.");
					return;
				}
			}
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			bool was = gameObject.activeInHierarchy;
			if ((object)parentT != null)
			{
				parentT.children.Remove(this);
			}
			parentT = parent;
			if ((object)parent != null)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				localScale = (object)parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
			}
			StandIn.ActiveChanged(gameObject, was);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localRotation * Vector3.Scale(localScale, position) + localPosition;
			return (object)parentT == null ? p : parentT.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (object)parentT == null ? position : parentT.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws ArgumentOutOfRangeException from the list here, where
			// Unity throws a UnityException.
			return children[index];
		}

		// Direct children by name, with '/' stepping down; inactive children are found too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if ((object)t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
			{
				child.SetParent(null);
			}
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the child list, so children added or removed during a loop
			// don't change it; Unity's enumerator reads the live children by index.
			return children.ToArray().GetEnumerator();
		}
	}
}
