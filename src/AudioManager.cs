using UnityEngine;

/// <summary>
/// Plays the UI's sounds on one source that lives across scenes, silent while effects are off.
/// </summary>
public class AudioManager
{
	private static AudioSource source;
	
	public static void PlaySFX(AudioClip clip, bool loop)
	{
		if(!ApplicationController.instance.GetAudioOn()){
			return;
		}
		
		if(source == null){
			GameObject go = new GameObject("AudioManager SFX");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}
}
