// Stand-in for the Unity engine (UnityEngine): headless; StandIn calls the message methods
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnTrigger*) by name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		const string InvokePrefix = "\u0001Invoke:";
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
				if (ReferenceEquals(c.owner, this) && (c.methodName == null || !c.methodName.StartsWith(InvokePrefix)))
				{
					c.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Coroutine.Start(this, Repeat(methodName, time, repeatRate), InvokePrefix + methodName);
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				StandIn.Message(this, methodName, null);
				if (repeatRate < 0f)
				{
					yield break;
				}
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public void CancelInvoke()
		{
			foreach (Coroutine c in StandIn.coroutines)
			{
				if (ReferenceEquals(c.owner, this) && c.methodName != null && c.methodName.StartsWith(InvokePrefix))
				{
					c.done = true;
				}
			}
		}

		public void CancelInvoke(string methodName)
		{
			StopCoroutine(InvokePrefix + methodName);
		}
	}
}
