// Stand-in for the Unity engine (UnityEngine): headless; StandIn calls the message methods
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnTrigger*) by name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = StandIn.FindMethod(GetType(), methodName, 1) ?? StandIn.FindMethod(GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in StandIn.coroutines)
			{
				if (ReferenceEquals(c.owner, this) && c.methodName == methodName)
				{
					c.done = true;
				}
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if ((object)routine != null && ReferenceEquals(routine.owner, this))
			{
				routine.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in StandIn.coroutines)
			{
				if (ReferenceEquals(c.owner, this))
				{
					c.done = true;
				}
			}
		}
	}
}
