/*
 * Exposes the last-awakened instance, whose position SoundManager's listener follows when
 * detectAudioListener is set.
 */
using UnityEngine;

public class SoundManagerListener : MonoBehaviour {
	
	private static SoundManagerListener instance;
	
	public static SoundManagerListener Instance
    {
        get
        {
            return instance;
        }
    }
	
	void Awake()
	{
        
		instance = this;
	}
	
}
