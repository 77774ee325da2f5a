/*
 * When a Player-tagged collider enters, stops all AkSoundEngine audio and loads the BoatMenu
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndCreditsTriggerHandler1 : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            AkSoundEngine.StopAll();
            SceneManager.LoadScene("BoatMenu");
        }
    }
}
