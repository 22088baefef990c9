/*
 * Holds the build platform and category that other components read through static getters, backed
 * by a singleton that is found or created lazily. The instance getter first searches the scene; if
 * none exists, it creates a GameObject whose component is set to EDITOR and Debug. Start, on an
 * instance with setAutoPlatform set, overrides the platform from Application.platform at runtime.
 * The category comes only from the field's value.
 */
using UnityEngine;


// This class manager the selected platform to switch Calls Binding more easily.
// This class is Singleton and persistent acrosses scenes. This class autoinitializa if
// the scene donnt have a gameObject this class attcahed to.
// 


public class PlatformManager : MonoBehaviour
{
	#region Setup
	private static PlatformManager _instance = null;
	public static PlatformManager instance
	{
		get{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(PlatformManager)) as PlatformManager;

				if(_instance == null)
				{
					GameObject autoManager = new GameObject();
					autoManager.name = "AUTO PlatformManager";
					_instance = autoManager.AddComponent<PlatformManager>();
					_instance.selectedPlatformToBuild = PlatformTarget.EDITOR;
					_instance.selectedCategory = Category.Debug;

					if(_instance == null)
					{
						Debug.LogWarning("PlatformManager Class was NOT instantiate!!");
					}
					else
					{
						Debug.Log("PlatformManager Class was AUTO instantiate!!");	
					}
				}
				else
				{
					// Only a found instance is marked DontDestroyOnLoad here; an auto-created one
					// is not.
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}
	#endregion
	
	public PlatformTarget selectedPlatformToBuild;
	public bool setAutoPlatform = true;

	public Category selectedCategory = Category.Debug;
	public string bundleApplication;
	
	
	// Use this for initialization
	void Start () 
	{
		if(setAutoPlatform == true) SelectAutoPlataform();
	}

	public static void SelectAutoPlataform()
	{
		// Defaults to EDITOR, so any runtime other than Android or the iPhone player is treated as
		// the editor.
		instance.selectedPlatformToBuild = PlatformTarget.EDITOR;
		
		if( Application.platform == RuntimePlatform.Android)
		{
			instance.selectedPlatformToBuild = PlatformTarget.ANDROID;
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer)
		{
			instance.selectedPlatformToBuild = PlatformTarget.IOS;
		}

	}
	
	#region Globals
	public static PlatformTarget getPlatformTarget()
	{
		return instance.selectedPlatformToBuild;
	}
	public static Category getCategory()
	{
		return instance.selectedCategory;
	}
	
	public static bool isDebug()
	{
		return (getCategory() == Category.Debug);
	}
	
	public static float getScreenDensity()
	{
		float screenDensity = 1;
	
		if(instance.selectedPlatformToBuild == PlatformTarget.ANDROID || instance.selectedPlatformToBuild == PlatformTarget.IOS)
		{
			// On Android or iOS, a 960 or 2048 side gives 2, and a 1024 or 2048 side then scales
			// by 0.8125. For example, 2048 gives 2 * 0.8125 = 1.625, 1024 gives 0.8125, and other
			// sizes stay 1.
			if(Screen.width == 960 || Screen.height == 960 || Screen.width == 2048 || Screen.height == 2048)
			{
				screenDensity = 2;
			}
			if(Screen.width == 1024 || Screen.height == 1024 || Screen.width == 2048 || Screen.height == 2048)
			{
				screenDensity *= 0.8125f;
			}
		}

		if(screenDensity <= 0)
		{
			screenDensity = 1;
		}
		
		return screenDensity;
	}

	#endregion
}
