// Stand-in for the Unity engine (UnityEngine): the host's API, which Unity does not have. Tick runs one
// frame: Time, pending Starts, Update, coroutines, LateUpdate, triggers, end-of-frame coroutines, the
// destruction Destroy asked for, then scene loads. The engine's own bookkeeping lives here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class StandIn
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static bool endOfFrame;
		internal static string loadedLevel = "";
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static IList<string> LoadedScenes
		{
			get { return scenes; }
		}

		public static void Tick(float dt)
		{
			Time.frameCount++;
			// deltaTime is never clamped here; Unity caps it at Time.maximumDeltaTime.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			// Advances by dt and ignores timeScale; Unity reports real wall-clock time.
			Time.realtimeSinceStartup += dt;
			// Behaviours made during a Start start in this pass too, before the frame's Update.
			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.live && !mb.started)
					{
						mb.started = more = true;
						Call(mb, "Start");
					}
				}
			}
			Each("Update");
			RunCoroutines(false);
			Each("LateUpdate");
			// Trigger messages come once per frame after LateUpdate here; Unity sends them from
			// its physics step, before Update, and no FixedUpdate is ever called.
			Triggers();
			endOfFrame = true;
			RunCoroutines(true);
			endOfFrame = false;
			DestroyDue();
			CompleteOperations();
		}

		public static bool Run(Func<bool> until, int maxFrames = 1000, float dt = 1f / 30f)
		{
			for (int i = 0; i < maxFrames && !until(); i++)
			{
				Tick(dt);
			}
			return until();
		}

		// Resources.Load answers this object for the path; it stays out of the scene and gets no Update.
		public static void RegisterPrefab(string resourcesPath, GameObject prefab)
		{
			bool was = prefab.activeInHierarchy;
			prefab.asset = true;
			ActiveChanged(prefab, was);
			prefabs[resourcesPath] = prefab;
		}

		public static void Reset()
		{
			// OnDestroy may make new objects (a singleton asked for again); a few passes take those too.
			for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.destroyed && (object)go.transform.parentT == null)
					{
						DestroyNow(go);
					}
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			prefabs.Clear();
			operations.Clear();
			doomed.Clear();
			scenes.Clear();
			touching.Clear();
			loadedLevel = "";
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.Reset();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.live && mb.started)
				{
					Call(mb, message);
				}
			}
		}

		static void RunCoroutines(bool atEndOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.Ready(atEndOfFrame))
				{
					c.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static object New(Type type)
		{
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			ConstructorInfo ctor = type.GetConstructor(any, null, Type.EmptyTypes, null);
			if (ctor != null)
			{
				return ctor.Invoke(null);
			}
			// Like Unity, a class with no parameterless constructor is made without running one of its own.
			object o = RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type.BaseType; t != null; t = t.BaseType)
			{
				ctor = t.GetConstructor(any, null, Type.EmptyTypes, null);
				if (ctor != null)
				{
					ctor.Invoke(o, null);
					break;
				}
			}
			return o;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			var c = (Component)New(type);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour)
			{
				behaviours.Add((MonoBehaviour)c);
			}
			return c;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (!mb.disabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.live = true;
				Call(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines)
			{
				if (ReferenceEquals(c.owner, mb))
				{
					c.done = true;
				}
			}
			if (mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && go.activeInHierarchy)
				{
					Wake((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeFlag && go.activeInHierarchy)
				{
					Activate(child.gameObject);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Sleep((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeFlag)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was)
			{
				Activate(go);
			}
			else if (was && !now)
			{
				Deactivate(go);
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy)
			{
				return;
			}
			if (mb.disabled)
			{
				if (mb.live)
				{
					mb.live = false;
					Call(mb, "OnDisable");
				}
			}
			else if (!mb.live)
			{
				mb.live = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, at));
		}

		static void DestroyDue()
		{
			List<KeyValuePair<Object, float>> due;
			while ((due = doomed.FindAll(d => d.Value <= Time.time)).Count > 0)
			{
				doomed.RemoveAll(d => d.Value <= Time.time);
				foreach (KeyValuePair<Object, float> d in due)
				{
					DestroyNow(d.Key);
				}
			}
		}

		// OnDisable for what was enabled, then OnDestroy for what was awake, as Unity does.
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed)
			{
				return;
			}
			if (o is GameObject)
			{
				var go = (GameObject)o;
				MonoBehaviour[] all = go.GetComponentsInChildren<MonoBehaviour>(true);
				foreach (MonoBehaviour mb in all)
				{
					Sleep(mb);
				}
				foreach (MonoBehaviour mb in all)
				{
					if (mb.awoken && !mb.destroyed)
					{
						Call(mb, "OnDestroy");
					}
				}
				if ((object)go.transform.parentT != null)
				{
					go.transform.parentT.children.Remove(go.transform);
				}
				MarkDestroyed(go);
				objects.RemoveAll(g => g.destroyed);
				behaviours.RemoveAll(mb => mb.destroyed);
			}
			else if (o is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (o is Component)
			{
				var c = (Component)o;
				var mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					Sleep(mb);
					if (mb.awoken)
					{
						Call(mb, "OnDestroy");
					}
					behaviours.Remove(mb);
				}
				c.owner.components.Remove(c);
				c.destroyed = true;
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children)
			{
				MarkDestroyed(child.gameObject);
			}
		}

		internal static AsyncOperation LoadScene(string name, bool additive)
		{
			var op = new AsyncOperation { scene = name, additive = additive };
			operations.Add(op);
			return op;
		}

		// A single load destroys every root object not kept by DontDestroyOnLoad; no scene content is made.
		static void CompleteOperations()
		{
			foreach (AsyncOperation op in operations.ToArray())
			{
				operations.Remove(op);
				if (op.scene != null)
				{
					if (!op.additive)
					{
						foreach (GameObject go in objects.ToArray())
						{
							if (!go.destroyed && (object)go.transform.parentT == null && !go.persistent && !go.asset)
							{
								DestroyNow(go);
							}
						}
						loadedLevel = op.scene;
					}
					scenes.Add(op.scene);
				}
				op.isDone = true;
			}
		}

		// Colliders whose world bounds overlap, at least one a trigger and one with a rigidbody.
		static void Triggers()
		{
			List<Collider> live = Physics.Colliders();
			int n = live.Count;
			var min = new Vector3[n];
			var max = new Vector3[n];
			var body = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				// Colliders are compared only as axis-aligned min/max boxes, unlike Unity, which
				// tests their actual shapes.
				live[i].WorldBounds(out min[i], out max[i]);
				body[i] = live[i].attachedRigidbody;
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if ((live[i].isTrigger || live[j].isTrigger) && !ReferenceEquals(body[i], body[j]) && !ReferenceEquals(live[i].owner, live[j].owner)
						&& min[i].x <= max[j].x && min[j].x <= max[i].x && min[i].y <= max[j].y && min[j].y <= max[i].y && min[i].z <= max[j].z && min[j].z <= max[i].z)
					{
						now.Add((live[i], live[j]));
					}
				}
			}
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			foreach ((Collider, Collider) pair in now)
			{
				string message = before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Deliver(pair.Item1, pair.Item2, message);
				Deliver(pair.Item2, pair.Item1, message);
			}
			foreach ((Collider, Collider) pair in before)
			{
				if (!now.Contains(pair) && Valid(pair.Item1) && Valid(pair.Item2))
				{
					Deliver(pair.Item1, pair.Item2, "OnTriggerExit");
					Deliver(pair.Item2, pair.Item1, "OnTriggerExit");
				}
			}
		}

		static bool Valid(Collider c)
		{
			return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
		}

		// To the collider's object and, if apart, to its rigidbody's object.
		static void Deliver(Collider self, Collider other, string message)
		{
			if (!Valid(self))
			{
				return;
			}
			Rigidbody body = self.attachedRigidbody;
			foreach (GameObject go in new[] { self.gameObject, (object)body == null || ReferenceEquals(body.owner, self.owner) ? null : body.gameObject })
			{
				if ((object)go == null)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour)
					{
						Message((MonoBehaviour)c, message, other);
					}
				}
			}
		}

		// Message methods are found by name, public or not, the most derived declaration first.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			MethodInfo found;
			if (!methods.TryGetValue((type, name, parameters), out found))
			{
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length == parameters)
						{
							found = m;
							break;
						}
					}
				}
				methods[(type, name, parameters)] = found;
			}
			return found;
		}

		static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, 0);
			if (m != null)
			{
				Invoke(mb, m, null);
			}
		}

		internal static bool Message(MonoBehaviour mb, string message, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, 1);
			if (m != null)
			{
				Invoke(mb, m, new[] { value });
				return true;
			}
			m = FindMethod(mb.GetType(), message, 0);
			if (m != null)
			{
				Invoke(mb, m, null);
			}
			return m != null;
		}

		// As in Unity, an exception is logged and the frame goes on; a method that returns an
		// IEnumerator (an IEnumerator Start, say) runs as a coroutine.
		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				var routine = m.Invoke(mb, args) as IEnumerator;
				// Update or any other message qualifies here; Unity runs only Start and certain
				// event messages as coroutines, never Update.
				if (routine != null && mb.gameObject.activeInHierarchy)
				{
					Coroutine.Start(mb, routine, m.Name);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}
