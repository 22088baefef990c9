// Stand-in for the Aarki offer-wall plugin for Android: the offer network is not rebuilt. It keeps
// a balance per placement: checkBalance answers it on a later frame, addToBalance changes it, and
// the host or a test credits it as the network would.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AarkiAndroidManager
{
	public static event Action<string, int> userBalanceRetrievedEvent;
	public static event Action<string, string> userBalanceFailedEvent;

	internal static void Retrieved(string placementId, int balance) { if (userBalanceRetrievedEvent != null) userBalanceRetrievedEvent(placementId, balance); }
	internal static void Failed(string placementId, string error) { if (userBalanceFailedEvent != null) userBalanceFailedEvent(placementId, error); }
}

public static class AarkiAndroid
{
	public static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
	public static string userId;

	public static void registerApp(string clientSecurityKey, string bundle)
	{
		Debug.Log("[aarki] register " + bundle);
	}

	public static void setUserId(string id)
	{
		userId = id;
	}

	public static void showOfferWall(string placementId)
	{
		Debug.Log("[aarki] offer wall " + placementId);
	}

	public static void showOfferWall(string placementId, Dictionary<string, string> options)
	{
		showOfferWall(placementId);
	}

	public static void checkBalance(string placementId)
	{
		EngineHost.Later(delegate
		{
			if (placementId == null) AarkiAndroidManager.Failed(placementId, "no placement");
			else AarkiAndroidManager.Retrieved(placementId, Balance(placementId));
		});
	}

	public static void addToBalance(string placementId, int amount)
	{
		balances[placementId] = Balance(placementId) + amount;
	}

	private static int Balance(string placementId)
	{
		int balance;
		balances.TryGetValue(placementId, out balance);
		return balance;
	}
}
