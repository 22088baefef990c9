using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using TouchScript.Gestures;
using Prime31;

/// <summary>
/// The host's side of the device: starts the server stand-in, launches the game on a prefs file,
/// and gives the player's fingers (taps, alert buttons).
/// </summary>
public static class Host
{
	public static StudioServer server;

	/// <summary>A launch of the game: the engine starts over, loads Loader and, a frame later, MainMenu.</summary>
	public static void Launch(string prefsPath)
	{
		if (server == null)
		{
			server = new StudioServer();
			Environment.SetEnvironmentVariable("WWW_REDIRECT", server.address);
		}
		EngineHost.Launch(prefsPath);
		NewProcess();
		Scenes.RegisterAll();
		Application.LoadLevel("Loader");
		EngineHost.Frame(1f / 30f);
		Application.LoadLevel("MainMenu");
	}

	private static Dictionary<FieldInfo, object> firstStatics;

	/// <summary>The game's classes as in a new process: their static fields take their first values again.</summary>
	private static void NewProcess()
	{
		if (firstStatics == null)
		{
			firstStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(ApplicationController).Assembly.GetTypes())
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly) firstStatics[f] = f.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> first in firstStatics) first.Key.SetValue(null, first.Value);
	}

	/// <summary>A new device: no saved prefs, no Facebook session, nothing shown yet.</summary>
	public static void NewDevice(string prefsPath)
	{
		if (File.Exists(prefsPath)) File.Delete(prefsPath);
		FacebookAndroid.Reset();
		Facebook.instance.users.Clear();
		Facebook.instance.scores.Clear();
		EtceteraAndroid.shown.Clear();
		EtceteraAndroid.alertButtons.Clear();
		FlurryAndroid.logged.Clear();
		ChartboostAndroid.calls.Clear();
		AarkiAndroid.balances.Clear();
		GoogleIAB.Reset();
		if (server != null)
		{
			server.posts.Clear();
			server.pictures.Clear();
		}
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Launch(prefsPath);
	}

	public static GameObject Find(string name)
	{
		foreach (Transform t in AllRoots())
		{
			GameObject found = Find(t, name);
			if (found != null) return found;
		}
		return null;
	}

	private static GameObject Find(Transform t, string name)
	{
		if (t.gameObject.name == name) return t.gameObject;
		foreach (Transform child in t)
		{
			GameObject found = Find(child, name);
			if (found != null) return found;
		}
		return null;
	}

	private static Transform[] AllRoots()
	{
		return Array.ConvertAll(EngineHost.Roots(), go => go.transform);
	}

	/// <summary>A finger down and up on the named object's gesture.</summary>
	public static void Tap(string name)
	{
		Find(name).GetComponent<Gesture>().Tap();
	}

	/// <summary>The device's back key, for one frame.</summary>
	public static void Back()
	{
		EngineHost.KeysDown.Add(KeyCode.Escape);
		EngineHost.Frame(1f / 30f);
	}

	/// <summary>How many live objects at the top of the hierarchy hold a T.</summary>
	public static int Count<T>() where T : Component
	{
		return Array.FindAll(EngineHost.Roots(), go => go.GetComponent<T>() != null).Length;
	}

	public static T Get<T>(string name)
	{
		return Find(name).GetComponent<T>();
	}
}
