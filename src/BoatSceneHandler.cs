using UnityEngine;
using UnityEngine.SceneManagement;

public class BoatSceneHandler : MonoBehaviour
{
	private GameObject StartTitles;
	// Use this for initialization
	void Start ()
	{
		StartTitles = GameObject.Find("StartTitles");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (InputManager.GetPauseButton())
		{
			// Stops all Wwise sounds first, so they do not carry over into the Island scene.
			AkSoundEngine.StopAll();
			SceneManager.LoadScene ("Island");
		}
		
	}
}
