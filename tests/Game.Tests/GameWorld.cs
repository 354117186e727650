namespace GameTests;

using System;
using System.Collections;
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

	static GameWorld()
	{
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Root, "client"));
		Environment.SetEnvironmentVariable("MOBAGE_STANDIN_DIR", Path.Combine(Root, "mobage"));
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.Combine(Root, "users.json"));
		Url = "http://127.0.0.1:" + FreePort();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
		AppConfig.tdServer = Url;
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
		process.OutputDataReceived += (s, e) => { };
		process.BeginOutputReadLine();
		AppDomain.CurrentDomain.ProcessExit += (s, e) =>
		{
			process.Kill();
			process.WaitForExit();
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
		};
		for (int i = 0; i < 200; i++)
		{
			try
			{
				new TcpClient("127.0.0.1", port).Close();
				return process;
			}
			catch (SocketException)
			{
				System.Threading.Thread.Sleep(50);
			}
		}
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
		if (!Until(() => Singleton<InitializationManager>.instance.CurrentState == InitializationManager.State.OnlineReady, 3000))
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
		foreach (Type type in new[] { typeof(SceneTransitionManager), typeof(PopupManager), typeof(LoadingPopupManager), typeof(TutorialState) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (field.GetValue(null) is IList list) list.Clear();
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
		// The server may be writing the file: read again until it parses.
		for (int i = 0; ; i++)
		{
			try
			{
				return JsonMapper.ToObject(File.ReadAllText(Environment.GetEnvironmentVariable("GAME_SERVER_DATA")))["users"][Mobage.Auth.currentUser.uid];
			}
			catch (Exception) when (i < 50)
			{
				System.Threading.Thread.Sleep(20);
			}
		}
	}

	// A controller on a GameObject with a widget for each engine or NGUI field, as its scene holds
	// it, set before Awake.
	public static T Screen<T>(GameObject go = null, bool active = true) where T : MonoBehaviour
	{
		go = go ?? new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (t.Assembly == typeof(SceneController).Assembly || t.IsAbstract || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) continue;
			GameObject child = new GameObject(f.Name);
			child.transform.parent = go.transform;
			f.SetValue(c, t == typeof(GameObject) ? child : child.AddComponent(t));
			if (t == typeof(UIButton)) child.AddComponent<UILabel>();
		}
		go.SetActive(active);
		return c;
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
			Until(() => log.ToString().Contains(until), 900);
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

	// Network answers arrive on other threads, so frames are paced a little while waiting for them.
	public static bool Until(Func<bool> done, int maxFrames = 5000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			StandIn.Tick(1f / 30f);
			System.Threading.Thread.Sleep(2);
		}
		return done();
	}
}
