// Stand-in for the Prime31 Facebook plugin for Android (FacebookAndroid, FacebookManager,
// Facebook graph calls, FBUtil). Facebook's service is not rebuilt: a session, its permissions and
// a graph of users and scores that the host or a test fills. Every answer comes on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public enum FacebookSessionLoginBehavior { SSO_WITH_FALLBACK, SSO_ONLY, SUPPRESS_SSO }

public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;

	internal static void SessionOpened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }
	internal static void LoginFailed(P31Error error) { if (loginFailedEvent != null) loginFailedEvent(error); }
	internal static void Reauthorized() { if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent(); }
}

public static class FacebookAndroid
{
	private static readonly List<object> permissions = new List<object>();
	private static bool sessionOpen;
	/// <summary>Host setting: the next logins fail with loginFailedEvent, as every login does offline.</summary>
	public static bool loginFails;
	/// <summary>Every dialog shown, as "type: parameters".</summary>
	public static readonly List<string> dialogs = new List<string>();

	/// <summary>Host side: a new device with no session.</summary>
	public static void Reset()
	{
		permissions.Clear();
		dialogs.Clear();
		sessionOpen = false;
		loginFails = false;
	}

	/// <summary>
	/// Only logs here, with printDebugOutput ignored; no Facebook SDK is set up.
	/// </summary>
	public static void init(bool printDebugOutput)
	{
		Debug.Log("[facebook] init");
	}

	public static bool isSessionValid()
	{
		return sessionOpen;
	}

	/// <summary>
	/// Empty in this stub, so the chosen login behavior has no effect on how a login goes.
	/// </summary>
	public static void setSessionLoginBehavior(FacebookSessionLoginBehavior behavior)
	{
	}

	public static void loginWithReadPermissions(string[] requested)
	{
		Login(requested);
	}

	public static void loginWithPublishPermissions(string[] requested)
	{
		Login(requested);
	}

	private static void Login(string[] requested)
	{
		Debug.Log("[facebook] login asked for " + string.Join(",", requested));
		// No login dialog is shown and none can be cancelled. A login fails only through the host
		// setting or when offline, and otherwise grants every permission asked for.
		EngineHost.Later(delegate
		{
			if (loginFails || Application.internetReachability == NetworkReachability.NotReachable)
			{
				FacebookManager.LoginFailed(new P31Error("login failed"));
				return;
			}
			sessionOpen = true;
			Grant(requested);
			FacebookManager.SessionOpened();
		});
	}

	private static void Grant(string[] requested)
	{
		foreach (string p in requested)
		{
			if (!permissions.Contains(p)) permissions.Add(p);
		}
	}

	public static List<object> getSessionPermissions()
	{
		return new List<object>(permissions);
	}

	public static void reauthorizeWithPublishPermissions(string[] requested, FacebookSessionDefaultAudience audience)
	{
		Debug.Log("[facebook] reauthorize for " + string.Join(",", requested));
		// Always succeeds here, even with no open session or no network, whereas a real
		// reauthorization can fail.
		EngineHost.Later(delegate
		{
			Grant(requested);
			FacebookManager.Reauthorized();
		});
	}

	public static void logout()
	{
		Debug.Log("[facebook] logout");
		sessionOpen = false;
		permissions.Clear();
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
		string shown = dialogType + ": " + string.Join(", ", pairs);
		Debug.Log("[facebook] dialog " + shown);
		dialogs.Add(shown);
	}
}

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}
	}

	public enum HTTPVerb { GET, POST }

	public class FacebookMeResult
	{
		public string id, name, first_name, last_name;
	}

	public class FBUtil
	{
		public static string GetPictureURL(string userId, int? width, int? height, string type, bool? redirect)
		{
			string url = "https://graph.facebook.com/" + userId + "/picture?width=" + width + "&height=" + height;
			return type == null ? url : url + "&type=" + type;
		}
	}

	/// <summary>The graph: users by id (full names) and their scores, which the host or a test fills.</summary>
	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		public string meId = "1";
		public readonly Dictionary<string, string> users = new Dictionary<string, string>();
		public readonly Dictionary<string, int> scores = new Dictionary<string, int>();

		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
		{
			graphRequest(path, verb, new Dictionary<string, object>(), completionHandler);
		}

		/// <summary>"me/scores": GET answers my score, POST stores the "score" parameter.</summary>
		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			Debug.Log("[facebook] graph " + verb + " " + path);
			EngineHost.Later(delegate
			{
				// Facebook's Graph API answers many paths; this stub answers only me/scores and
				// fails every other path, as it does without a session.
				if (!FacebookAndroid.isSessionValid() || path != "me/scores")
				{
					completionHandler("graph request failed: " + path, null);
				}
				else if (verb == HTTPVerb.POST)
				{
					// A POST here needs no publish_actions permission, unlike postScore below. Its
					// score parameter is parsed as an int.
					scores[meId] = int.Parse(parameters["score"].ToString());
					completionHandler(null, true);
				}
				else
				{
					ArrayList data = new ArrayList();
					if (scores.ContainsKey(meId))
					{
						Hashtable user = new Hashtable { { "id", meId }, { "name", users[meId] } };
						data.Add(new Hashtable { { "user", user }, { "score", (double)scores[meId] } });
					}
					completionHandler(null, new Hashtable { { "data", data } });
				}
			});
		}

		public void postScore(int score, Action<bool> completionHandler)
		{
			Debug.Log("[facebook] post score " + score);
			// The request carries the session's permissions as they are when it is made.
			bool ok = FacebookAndroid.isSessionValid() && FacebookAndroid.getSessionPermissions().Contains("publish_actions");
			EngineHost.Later(delegate
			{
				if (ok) scores[meId] = score;
				completionHandler(ok);
			});
		}

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			EngineHost.Later(delegate
			{
				if (!FacebookAndroid.isSessionValid() || !users.ContainsKey(meId))
				{
					completionHandler("no session", null);
					return;
				}
				FacebookMeResult me = new FacebookMeResult();
				me.id = meId;
				me.name = users[meId];
				// First and last names come from splitting the stored full name at its first
				// space, whereas the Graph API sends them as separate fields.
				me.first_name = me.name.Split(' ')[0];
				me.last_name = me.name.Substring(me.first_name.Length).Trim();
				completionHandler(null, me);
			});
		}

		/// <summary>The app's scores of me and my friends, highest first.</summary>
		public void getScores(string appId, Action<string, object> completionHandler)
		{
			// appId is ignored: every score in the graph is answered, with the highest first.
			EngineHost.Later(delegate
			{
				if (!FacebookAndroid.isSessionValid())
				{
					completionHandler("no session", null);
					return;
				}
				List<KeyValuePair<string, int>> sorted = new List<KeyValuePair<string, int>>(scores);
				sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
				List<object> data = new List<object>();
				foreach (KeyValuePair<string, int> pair in sorted)
				{
					Dictionary<string, object> user = new Dictionary<string, object> { { "id", pair.Key }, { "name", users[pair.Key] } };
					data.Add(new Dictionary<string, object> { { "user", user }, { "score", pair.Value } });
				}
				completionHandler(null, new Dictionary<string, object> { { "data", data } });
			});
		}
	}
}
