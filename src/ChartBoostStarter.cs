using UnityEngine;

/// <summary>
/// Starts the interstitial ads with the settings of the build's category, and decides when the
/// main menu shows one: once every deathsToShow runs.
/// </summary>
public class ChartBoostStarter : MonoBehaviour
{
	private static ChartBoostStarter instance;
	
	[System.Serializable]
	public class ConfigChartBoost
	{
		public Category categoryToUseForBuild;
		public string appID = "YOUR_CHARTBOOST_APP_ID";
		public string appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
	}
	public ConfigChartBoost[] configs;
	
	public int deathsToShow = 3;
	
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		foreach(ConfigChartBoost config in configs)
		{
			if(config.categoryToUseForBuild == PlatformManager.getCategory())
			{
				ChartBoostBindingZalvedor.init(config.appID, config.appSignature);
			}
		}
	}
	
	/// <summary>
	/// Shows once deathsToShow runs have ended since the last ad (SaveMeButton counts each); the
	/// count starts again when an ad shows.
	/// </summary>
	public static bool ShouldShowAtMainMenu()
	{
		if(instance == null)
		{
			return false;
		}
		
		if(ApplicationController.instance.GetDeathCount() < instance.deathsToShow)
		{
			return false;
		}
		
		ApplicationController.instance.ResetDeathCount();
		LogEvents.ChartBoostOnMainMenu();
		return true;
	}
}
