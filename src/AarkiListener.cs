/*
 * Persistent listener that, while enabled, receives Aarki Android balance callbacks. For any
 * positive balance, it subtracts the whole amount from that placement's balance and shows an alert
 * reporting it. Failures are only logged.
 */
using System;
using UnityEngine;

public class AarkiListener :MonoBehaviour {
	
	private void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}


	#region Event subscriptions	
	private void OnEnable()
	{
		AarkiAndroidManager.userBalanceRetrievedEvent += userBalanceRetrievedEvent;
		AarkiAndroidManager.userBalanceFailedEvent += userBalanceFailedEvent;
		
	}
	
	
	private void OnDisable()
	{
		AarkiAndroidManager.userBalanceRetrievedEvent -= userBalanceRetrievedEvent;
		AarkiAndroidManager.userBalanceFailedEvent -= userBalanceFailedEvent;
	}
	
	#endregion
	
	private void userBalanceRetrievedEvent( string placementId, int balance)
	{
		Debug.Log ("userBalanceRetrievedEvent. placementId: " + placementId + ", balance: " + balance);
		
		if (balance > 0) 
		{
			// The balance is passed negated, so a balance of 5 is added as -5 to the same
			// placement.
			AarkiAndroid.addToBalance (placementId, -1 * balance);
			
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Info!","voce conseguiu " + balance + " golds.","OK",String.Empty);
		}
	}
	
	
	private void userBalanceFailedEvent( string placementId , string error)
	{
		Debug.Log ("userBalanceFailedEvent. placementId: " + placementId + ", error: " + error);
	}
}
