using UnityEngine;

/// <summary>
/// Toggles music through the Wwise RTPC "Volume_Control": 0 mutes and 50 restores.
/// </summary>
public class AudioController : MonoBehaviour
{
	private int RTPCType = 1;
	private bool MusicIsPlaying;
	private float Volume;

	// Use this for initialization
	void Start ()
	{
		// Must match the real starting state, or the first toggle does the opposite of what is
		// expected.
		MusicIsPlaying = true;
		Volume = 0.0f;

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void ToggleMusic()
	{
        if (MusicIsPlaying)
        {
			Mute();
			MusicIsPlaying = false;
        }
        else //If not playing music already
        {
			UnMute();
			MusicIsPlaying = true;			
        }
        
    }
	
	void Mute()
	{
		AkSoundEngine.SetRTPCValue("Volume_Control", 0.0f);
	}
	
	void UnMute()
	{
		AkSoundEngine.SetRTPCValue("Volume_Control", 50.0f);
	}
}
