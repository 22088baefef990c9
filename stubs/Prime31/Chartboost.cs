// Stand-in for the Prime31 Chartboost plugin for Android: the ad service is not rebuilt, so every
// call is printed and recorded.
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
	public static readonly List<string> calls = new List<string>();

	private static void Record(string what)
	{
		Debug.Log("[chartboost] " + what);
		calls.Add(what);
	}

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Record("init " + appId);
	}

	public static void cacheInterstitial(string location)
	{
		Record("cache interstitial");
	}

	public static void showInterstitial(string location)
	{
		Record("show interstitial");
	}

	public static void cacheMoreApps()
	{
		Record("cache more apps");
	}

	public static void showMoreApps()
	{
		Record("show more apps");
	}
}
