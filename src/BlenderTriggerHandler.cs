/*
 * Runs the blender finale. A Player-tagged collider entering this trigger shows the blender and
 * hides the cardboard holder. Once the referenced TextHandler reports FinishedSpeaking, Update
 * stops all sound, starts the juicer playlist, moves the player to a fixed position and activates
 * the evil fruit and the giant deer. FixedUpdate then counts physics steps and loads the IslandEnd
 * scene after fruitTimerMax of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlenderTriggerHandler : MonoBehaviour
{
    public GameObject Blender;
    public TextHandler EvilDeerHandler;
    public GameObject EvilFruit;
    public GameObject GiantEvilDeer;
    public GameObject CardboardHolder;
    /// <summary>
    /// Latches the finale start so that the teleport and activation in Update run only once; it
    /// also gates the countdown in FixedUpdate.
    /// </summary>
    private bool FruitActive;

    private int fruitTimerCounter = 0;
    /// <summary>
    /// Counted in FixedUpdate steps, not in seconds.
    /// </summary>
    private int fruitTimerMax = 2000;

    private Vector3 BlenderPos = new Vector3(156.09f, 123.37f, -83.19f);


    private void Update()
    {
        if (!FruitActive)
        {
            if (EvilDeerHandler.FinishedSpeaking)
            {
                AkSoundEngine.StopAll();
                AkSoundEngine.PostEvent("Play_the_juicer_playlist", this.gameObject);
                // Looked up by name at that moment, so the player object must be named NVRPlayer.
                GameObject.Find("NVRPlayer").transform.position = BlenderPos;
                EvilFruit.SetActive(true);
                GiantEvilDeer.SetActive(true);
                FruitActive = true;
            }
        }
    }

    private void FixedUpdate()
    {

        if (FruitActive)
        {
            if (fruitTimerCounter < fruitTimerMax)
            {
                fruitTimerCounter++;
            }
            else
            {
                AkSoundEngine.StopAll();
                SceneManager.LoadScene("IslandEnd");
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Blender.SetActive(true);
            CardboardHolder.SetActive(false);

        }

    }
}
