/*
 * When a scene starts and ads are not disabled, either shows an interstitial or caches one for
 * later, tracking cache state in a shared static flag. The three event methods only log.
 */
using UnityEngine;

public class CheckChartBoostBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(!ApplicationController.HaveNoAds())
		{
			if(ChartBoostStarter.ShouldShowAtMainMenu())
			{
				ChartBoostBindingZalvedor.showInterstitial(null);
				// Showing uses up the cached ad, so the flag is cleared and the next start that
				// does not show will cache again.
				ChartBoostBindingZalvedor.isCached = false;
			}else
			{
				if(!ChartBoostBindingZalvedor.isCached)
				{
					ChartBoostBindingZalvedor.cacheInterstitial(null);
					ChartBoostBindingZalvedor.isCached = true;

				}
			}
		}
	}
	

	#region INTERSTITIAL_EVENTS
	void didFailToLoadInterstitialEvent( string location )
	{
		Debug.Log( "didFailToLoadInterstitialEvent: " + location );
	}
	
	
	void didFinishInterstitialEvent( string reason )
	{
		
		Debug.Log( "didFinishInterstitialEvent: " + reason );
	}
	
	
	void didCacheInterstitialEvent( string location )
	{
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}
	#endregion
}
