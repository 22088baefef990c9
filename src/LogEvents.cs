/*
 * Static wrappers that send fixed analytics event names through FlurryBindingZalvedor, each also
 * writing a Debug.Log line. Some send the event alone. Others attach one key-value parameter built
 * by mountKeyValuePair, whose key is a fixed label, an item name or the event name itself.
 * startLogTimeLevel opens a timed event that stopLogTimeLevel ends under the same name.
 * MakeValueDivisions turns a number into a range label, so numeric parameters fall into a bounded
 * set of buckets rather than raw values.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogEvents
{
	#region Keys ========================================================================================
	
	private const string evt_buy_shop 		= "BuyInShop";
	private const string evt_request_cash 	= "RequestBuyCash";
	private const string evt_get_cash 		= "ClickGetCash";
	private const string evt_get_cash_not 	= "ClickGetCashNot";
	private const string evt_buy_cash 		= "BuyCashOk";
	private const string evt_cash_cancel 	= "CancelCash";
	private const string evt_time_level		= "TimeLevel";
	private const string evt_money_level	= "MoneyLevel";
	private const string evt_credits 		= "ClickCredits";
	private const string evt_options 		= "ClickOptions";
	private const string evt_banner_CB 		= "ChartBoost";
	private const string evt_IsGenuine 		= "IsGenuine";
	private const string evt_feedback_sent 	= "FeedbackSent";
	private const string evt_free_gold 		= "ClickFreeGold";
	private const string evt_free_money_like	= "FreeMoneyFacebookLike";
	private const string evt_free_money_post	= "FreeMoneyFacebookPost";
	private const string evt_free_money_follow	= "FreeMoneyTwitterFollow";
	private const string evt_free_money_invite	= "FreeMoneyInviteFriend";

	//DinoLand
	private const string evt_play_with_girl = "Play With Girl";
	private const string evt_play_with_boy = "Play With Boy";
	private const string evt_unlocked_girl = "Unlocked Girl";
	private const string evt_login_facebook = "Login Facebook";
	private const string evt_form_ok = "Form Ok";
	private const string evt_eggs_collecteds = "Eggs Collecteds";
	private const string evt_eggs_opened = "Eggs Openeds";
	private const string evt_dino_collected = "Dino Collected";

	#endregion =====================================================================================
	
	/// <summary>
	/// Builds a one-entry dictionary, which is the only parameter shape these methods send.
	/// </summary>
	private static Dictionary<string, string> mountKeyValuePair(string key, string pair_value)
	{
		Dictionary<string, string> keyAndvalue = new Dictionary<string, string>();
		keyAndvalue.Add(key,pair_value);
		return keyAndvalue;

	}

	
	
#region Methods
	//New from Dino Land//
	
	public static void LogPlayWitGirl()
	{
		Debug.Log("LogPlayWitGirl():");
		FlurryBindingZalvedor.logEvent(evt_play_with_girl,false);
	}
	
	public static void LogPlayWitBoy()
	{
		Debug.Log("LogPlayWitBoy():");
		FlurryBindingZalvedor.logEvent(evt_play_with_boy,false);
	}
	
	public static void LogUnlockGirl()
	{
		Debug.Log("LogUnlockGirl():");
		FlurryBindingZalvedor.logEvent(evt_unlocked_girl,false);
	}
	
	public static void LogLoginInFacebook()
	{
		Debug.Log("LogLoginInFacebook():");
		FlurryBindingZalvedor.logEvent(evt_login_facebook,false);
	}
	
	public static void LogForm(bool loggedInFacebook)
	{
		Debug.Log("LogForm():");
		// The flag is sent as the text bool.ToString gives, "True" or "False".
		FlurryBindingZalvedor.logEventWithParameters(evt_form_ok,mountKeyValuePair("facebook",loggedInFacebook.ToString()),false);
	}
	
	public static void LogCollectedEgg()
	{
		Debug.Log("LogCollectedEgg():");
		FlurryBindingZalvedor.logEvent(evt_eggs_collecteds,false);
	}
	
	public static void LogOpenedEgg()
	{
		Debug.Log("LogOpenedEgg():");
		FlurryBindingZalvedor.logEvent(evt_eggs_opened,false);
	}
	
	public static void LogCollectedDino(int amountDinos)
	{
		Debug.Log("LogCollectedDino():");
		FlurryBindingZalvedor.logEventWithParameters(evt_dino_collected,mountKeyValuePair("Dinos",amountDinos.ToString()),false);
	}
	
	
	//New from Dino Land//

	public static void logBuyInShop( string nameItem, string price)
	{
		Debug.Log("logBuyInShop():" + nameItem + ", priceItem:" + price);
		// The item name is the parameter key and its price the value, so each item shows up as its
		// own key under this event.
		FlurryBindingZalvedor.logEventWithParameters( evt_buy_shop , mountKeyValuePair(nameItem,price) , false);
	}

	public static void logRequestCash( string idItem )
	{
		Debug.Log("logRequestCash():" + idItem);
		FlurryBindingZalvedor.logEventWithParameters( evt_request_cash , mountKeyValuePair(evt_request_cash,idItem) , false);
	}
	
	public static void logCashOk( string idItem )
	{
		Debug.Log("logCashOk():" + idItem);
		FlurryBindingZalvedor.logEventWithParameters( evt_buy_cash , mountKeyValuePair(evt_buy_cash,idItem) , false);
	}
	
	public static void logCashCancel( string error )
	{
		Debug.Log("logCashCancel():" + error);
		FlurryBindingZalvedor.logEventWithParameters( evt_cash_cancel , mountKeyValuePair(evt_cash_cancel,error) , false);
	}
	
	public static void logIsGenuine( bool canCheck , bool isGenuine )
	{
		// Combines both flags into one label; for example, canCheck false and isGenuine true gives
		// "CANT CHECK | IS GENUINE".
		string genuine = "CAN CHECK | ";
		if( canCheck == false ) genuine = "CANT CHECK | ";
			
		if( isGenuine == true ) genuine = genuine + "IS GENUINE";
		else genuine = genuine + "IS NOT GENUINE";
			
		Debug.Log("**GENUINE** " + genuine );
		FlurryBindingZalvedor.logEventWithParameters(evt_IsGenuine,mountKeyValuePair(evt_IsGenuine,genuine),false);
	}
	
	public static void logClickGetCash()
	{
		Debug.Log("logClickGetCash()");
		FlurryBindingZalvedor.logEvent( evt_get_cash , false );
	}
	
	public static void startLogTimeLevel()
	{
		Debug.Log("startLogTimeLevel()");
		// Passes true as the timed flag, unlike the other calls; stopLogTimeLevel ends it by the
		// same event name.
		FlurryBindingZalvedor.logEvent( evt_time_level, true);
	}
	
	public static void stopLogTimeLevel()
	{
		Debug.Log("stopLogTimeLevel()");
		FlurryBindingZalvedor.endTimedEvent(evt_time_level);
	}
	
	public static void logMoneyLevel(int distance, int amountMoney)
	{
		Debug.Log ("logMoneyLevel(): " + distance + ", amountMoney: " + amountMoney);
		// Both numbers are bucketed: distance into 100 ranges of 50 up to 5000, and money into 40
		// ranges of 50 up to 2000. The distance range becomes the key and the money range the
		// value; for example, distance 120 and money 75 give key "100 - 150" and value "50 - 100".
		FlurryBindingZalvedor.logEventWithParameters(evt_money_level,mountKeyValuePair(MakeValueDivisions(5000,100,distance),MakeValueDivisions(2000,40,amountMoney)),false);
	}
	
	public static void logClickCredits()
	{
		Debug.Log("logClickCredits()");
		FlurryBindingZalvedor.logEvent( evt_credits , false );
	}
	
	public static void logFeedbackSent()
	{
		Debug.Log("logFeedbackSent()");
		FlurryBindingZalvedor.logEvent(evt_feedback_sent , false);
	}
	public static void logClickFreeGold()
	{
		Debug.Log("logClickFreeGold()");
		FlurryBindingZalvedor.logEvent(evt_free_gold , false);
	}
	
	public static void logFreeMoneyPost()
	{
		Debug.Log("logFreeMoneyPost()");
		FlurryBindingZalvedor.logEvent(evt_free_money_post , false);
	}
	
	public static void logFreeMoneyLike()
	{
		Debug.Log("logFreeMoneyLike()");
		FlurryBindingZalvedor.logEvent(evt_free_money_like , false);
	}
	
	public static void logFreeMoneyFollow()
	{
		Debug.Log("logFreeMoneyFollow()");
		FlurryBindingZalvedor.logEvent(evt_free_money_follow , false);
	}
	
	public static void logFreeMoneyInvite()
	{
		Debug.Log("logFreeMoneyInvite()");
		FlurryBindingZalvedor.logEvent(evt_free_money_invite , false);
	}

	/// <summary>
	/// Negatives, zero and values above maxValue get fixed labels. Otherwise the width is
	/// maxValue/divisions, and the first i with value below i*width gives "(i-1)*width - i*width".
	/// Ranges are half-open, so a boundary value goes to the upper range; for example, maxValue
	/// 100, divisions 4 and value 25 give "25 - 50". A value exactly equal to maxValue passes no
	/// check in the loop and falls through to the plain maxValue label.
	/// </summary>
	public static string MakeValueDivisions(float maxValue, int divisions, float value)
	{
		if(value < 0) return "< ZERO";
		if(value == 0) return "ZERO";
		if(value > maxValue) return "> " + maxValue;
		
		float initialValue = maxValue / divisions;
		for(int i = 1; i <= divisions; i++)
		{
			if( value < i * initialValue )
			{
				return((i-1) * initialValue) + " - " + (i * initialValue);
			}
		}
		
		return( maxValue + "" );
	}
	
	public static void ChartBoostOnMainMenu()
	{
		// Both ChartBoost methods share one event name and key, and only the value tells the
		// placements apart.
		FlurryBindingZalvedor.logEventWithParameters(evt_banner_CB,mountKeyValuePair(evt_banner_CB,"OnMainMenu"),false);
	}
	public static void ChartBoostOnLevels()
	{
		FlurryBindingZalvedor.logEventWithParameters(evt_banner_CB,mountKeyValuePair(evt_banner_CB,"OnLevels"),false);
	}
#endregion
}
