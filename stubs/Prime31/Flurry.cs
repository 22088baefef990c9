// Stand-in for the Prime31 Flurry plugin for Android: the analytics service is not rebuilt, so
// sessions and events are printed and recorded.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	/// <summary>Every session start and event, in order.</summary>
	public static readonly List<string> logged = new List<string>();

	private static void Log(string what)
	{
		Debug.Log("[flurry] " + what);
		logged.Add(what);
	}

	public static void onStartSession(string apiKey, bool initializeInMediaPlayer, bool useHttps, bool enableCrashReporting)
	{
		Log("session " + apiKey);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Log(eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
		Log(eventName + " " + string.Join(",", pairs));
	}

	public static void endTimedEvent(string eventName)
	{
		Log("end " + eventName);
	}
}
