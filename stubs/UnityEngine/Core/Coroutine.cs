// Stand-in for the Unity engine (UnityEngine): headless; a coroutine runs on StandIn's frames and Time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done;
		IEnumerator routine;
		int resumeFrame;
		bool atEndOfFrame;
		Func<bool> until;
		Coroutine awaited;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		Coroutine()
		{
		}

		// Runs at once up to the first yield, as StartCoroutine does.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			StandIn.coroutines.Add(c);
			c.Step();
			return c;
		}

		internal bool Ready(bool endOfFrame)
		{
			return !done && (object)awaited == null && atEndOfFrame == endOfFrame && Time.frameCount >= resumeFrame && (until == null || until());
		}

		internal void Step()
		{
			object current;
			try
			{
				if (!routine.MoveNext())
				{
					Finish();
					return;
				}
				current = routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				done = true;
				return;
			}
			// Null, WaitForFixedUpdate and any other yielded value resume on the next frame in
			// this stub, whereas Unity resumes WaitForFixedUpdate after the next physics step.
			resumeFrame = Time.frameCount + 1;
			atEndOfFrame = false;
			until = null;
			if (current is WaitForSeconds)
			{
				float at = Time.time + ((WaitForSeconds)current).seconds;
				until = () => Time.time >= at;
			}
			else if (current is WaitForEndOfFrame)
			{
				atEndOfFrame = true;
				resumeFrame = StandIn.endOfFrame ? Time.frameCount + 1 : Time.frameCount;
			}
			else if (current is AsyncOperation)
			{
				until = () => ((AsyncOperation)current).isDone;
			}
			else if (current is WWW)
			{
				until = () => ((WWW)current).isDone;
			}
			else if (current is Coroutine || current is IEnumerator)
			{
				Coroutine child = current as Coroutine ?? Start(owner, (IEnumerator)current, null);
				if (!child.done)
				{
					awaited = child;
					child.waiters.Add(this);
				}
			}
		}

		// A coroutine waiting on this one goes on in the same frame.
		void Finish()
		{
			done = true;
			foreach (Coroutine waiter in waiters)
			{
				waiter.awaited = null;
				if (!waiter.done)
				{
					waiter.Step();
				}
			}
		}
	}
}
