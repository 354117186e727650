namespace GameTests;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LitJson;
using UnityEngine;

// The shared test world: the backend stand-in started once per run on a free loopback port, the
// client's files in a temporary folder, and a fresh guest signed in through the game's own boot.
public static class GameWorld
{
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "gameworld-" + Environment.ProcessId);
	public static string Url;
	static Process server;
	static readonly List<Process> servers = new List<Process>();

	static GameWorld()
	{
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Root, "client"));
		Environment.SetEnvironmentVariable("MOBAGE_STANDIN_DIR", Path.Combine(Root, "mobage"));
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.Combine(Root, "users.json"));
		Url = "http://127.0.0.1:" + FreePort();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
		AppConfig.tdServer = Url;
		// Every backend this run started is stopped once, then the folder removed once.
		AppDomain.CurrentDomain.ProcessExit += (s, e) =>
		{
			foreach (Process process in servers)
			{
				if (!process.HasExited) process.Kill();
				process.WaitForExit();
			}
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
		};
	}

	public static void StartServer()
	{
		server = server ?? Server(new Uri(Url).Port, "--fresh");
	}

	// A backend stand-in process on this port, stopped when the tests end.
	public static Process Server(int port, string flags)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + " " + port + " " + flags);
		info.RedirectStandardOutput = true;
		// Each backend keeps its own users; the main one's file is GAME_SERVER_DATA.
		if (port != new Uri(Url).Port)
		{
			info.Environment["GAME_SERVER_DATA"] = Path.Combine(Root, "users-" + port + ".json");
		}
		Process process = Process.Start(info);
		// Ready once it prints its listening line: a connection while it starts can crash it.
		var listening = new System.Threading.ManualResetEventSlim();
		process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("GameServer listening")) listening.Set(); };
		process.BeginOutputReadLine();
		lock (servers) servers.Add(process);
		if (listening.Wait(TimeSpan.FromSeconds(Patience))) return process;
		throw new InvalidOperationException("The backend stand-in did not start");
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// A fresh guest signed in and the boot run until OnlineReady.
	public static void Login()
	{
		StartServer();
		Mobage.Auth.logout();
		Mobage.Auth.login("guest", (status, error, user) => { });
		Boot();
	}

	// The game started again (as after a restart) for the signed-in player, until OnlineReady.
	public static void Boot()
	{
		Reset();
		if (!Until(() => Singleton<InitializationManager>.instance.CurrentState == InitializationManager.State.OnlineReady))
		{
			throw new InvalidOperationException("The game did not reach OnlineReady");
		}
	}

	// The engine and the framework's static managers back to a fresh start, with the curtain
	// prefab the boot instantiates.
	public static void Reset()
	{
		// A manager asked for while the last scene was torn down stays cached; the scene is gone.
		foreach (Type t in typeof(Level).Assembly.GetTypes())
		{
			if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(DisposableSingleton<>))
			{
				t.BaseType.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			}
		}
		StandIn.Reset();
		FB.Logout();
		Mobage.BankDebit.StandInPayForTests = false;
		// The achievement listener keeps its events and counts in statics.
		foreach (Type type in new[] { typeof(SceneTransitionManager), typeof(PopupManager), typeof(LoadingPopupManager), typeof(TutorialState), typeof(AchievementsListener) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				object value = field.GetValue(null);
				MethodInfo clear = value?.GetType().GetMethod("Clear", Type.EmptyTypes);
				if (clear != null) clear.Invoke(value, null);
				else if (!field.IsInitOnly) field.SetValue(null, field.FieldType == typeof(string) ? "" : null);
			}
		}
		GameObject curtain = new GameObject("Curtain");
		curtain.AddComponent<CurtainBehaviour>().cover = new GameObject("cover");
		StandIn.RegisterPrefab("Curtain/Curtain", curtain);
	}

	// The server's stored state of the signed-in user.
	public static JsonData ServerUser()
	{
		return Users()[Mobage.Auth.currentUser.uid];
	}

	// Every user the server keeps, read again while the server is writing the file.
	public static JsonData Users()
	{
		for (int i = 0; ; i++)
		{
			try
			{
				return JsonMapper.ToObject(File.ReadAllText(Environment.GetEnvironmentVariable("GAME_SERVER_DATA")))["users"];
			}
			catch (Exception) when (i < 50)
			{
				System.Threading.Thread.Sleep(20);
			}
		}
	}

	// A controller on a GameObject with the widgets its fields name, as its scene holds it, set
	// before Awake (the game's own parts too, down to depth).
	public static T Screen<T>(GameObject go = null, bool active = true, int depth = 0, Action<T> setUp = null) where T : MonoBehaviour
	{
		go = go ?? new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		setUp?.Invoke(c);
		Wire(c, depth);
		go.SetActive(active);
		return c;
	}

	// Engine and NGUI widgets, and the game's own parts down to depth, for fields still unset.
	public static void Wire(Component c, int depth)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object v = f.GetValue(c);
			if ((v is UnityEngine.Object o && o != null) || t.IsAbstract || typeof(SceneController).IsAssignableFrom(t) || typeof(PopupController).IsAssignableFrom(t)) continue;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && v == null) f.SetValue(c, Activator.CreateInstance(t));
			if (t == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name));
			else if (t == typeof(Transform)) f.SetValue(c, Child(c.gameObject, f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(t) && (depth > 0 || t.Assembly != typeof(SceneController).Assembly))
			{
				GameObject go = Child(c.gameObject, f.Name);
				go.SetActive(false);
				Component part = go.AddComponent(t);
				if (t == typeof(UIButton)) go.AddComponent<UILabel>();
				if (t.Assembly == typeof(SceneController).Assembly) Wire(part, depth - 1);
				go.SetActive(true);
				f.SetValue(c, part);
			}
		}
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// Console lines (the engine's log: URLs opened, quitting) written by the action and the frames
	// after it, until one holds the text.
	public static string Log(Action action, string until)
	{
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
			Until(() => log.ToString().Contains(until));
		}
		finally
		{
			Console.SetOut(was);
		}
		return log.ToString();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			StandIn.Tick(1f / 30f);
		}
	}

	// Seconds a wait for the backend may take on a busy machine.
	public const double Patience = 120;

	// Network answers arrive on other threads, so frames are paced a little while waiting for them;
	// the wait is bounded by wall-clock time, not by frames.
	public static bool Until(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < Patience)
		{
			StandIn.Tick(1f / 30f);
			System.Threading.Thread.Sleep(2);
		}
		return done();
	}
}
