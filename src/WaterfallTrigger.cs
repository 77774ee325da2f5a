/*
 * Tracks how many objects whose names contain "boulder" are inside this trigger and shows a
 * matching blockage effect, one of three ParticleBlockers children. When the count falls back to
 * zero while WorldEvents reports the waterfall incomplete, it clears the blockage, spawns the
 * token, swaps hint and text boxes, plays the completion line and switches the sound events.
 */
using UnityEngine;

public class WaterfallTrigger : MonoBehaviour
{
    private GameObject ParticleBlockers;
    private GameObject WaterfallParticles;
    private WorldEvents Events;
    private int NumBlockers;
    /// <summary>
    /// Stays false until the first boulder enters, so exits before that change the count without
    /// touching any effects.
    /// </summary>
    private bool Initialized;

    // Start is called before the first frame update
    void Start()
    {
        ParticleBlockers = GameObject.Find("ParticleBlockers");
        Events = GameObject.Find("EventSystem").GetComponent<WorldEvents>();
        WaterfallParticles = GameObject.Find("WaterfallParticles");

        NumBlockers = 0;
        Initialized = false;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Contains("boulder"))
        {
            NumBlockers--;
            UpdateParticleBlockers();
        }
    }

    // When a boulder enters the collider, update number of blockers and call function to update colliders disabling and enabling
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains("boulder"))
        {
            NumBlockers++;
            // The update runs before Initialized is set, so the very first entry changes no
            // effects; they follow from the next entry or exit.
            UpdateParticleBlockers();

            if(!Initialized){
                Initialized = true;
            }
        }
    }

    // Uses number of blockers to check if or which collider should be active
    private void UpdateParticleBlockers()
    {
        // Mapping of count to effect: 5 or more shows child 0 and hides the waterfall, 4 shows
        // child 1, 1 or 2 show child 2, and 0 completes the waterfall.
        if (!Events.WaterfallComplete && Initialized)
        {
            if (NumBlockers == 0)
            {
                ParticleBlockers.transform.GetChild(0).gameObject.SetActive(false);
                ParticleBlockers.transform.GetChild(1).gameObject.SetActive(false);
                ParticleBlockers.transform.GetChild(2).gameObject.SetActive(false);
                // This block runs again on any later return to zero for as long as
                // WaterfallComplete stays false.
                Events.SpawnWaterfallToken();
                Debug.Log("Completing Waterfall!");
                GameObject.Find("HintBoxes").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.Find("TextBoxes").transform.GetChild(4).gameObject.SetActive(false);
                GameObject.Find("BlockageParticles").SetActive(false);
                WaterfallParticles.SetActive(true);
                TextHandler currentText = GameObject.Find("WaterfallPeach").GetComponentInChildren<TextHandler>();
                currentText.FilePath = "GameText/WaterfallComplete";
                currentText.Play();
                AkSoundEngine.PostEvent("Stop_waterfall_blocked", gameObject);
                AkSoundEngine.PostEvent("Play_waterfall", gameObject);
            }
            else if (NumBlockers <= 2)
            {
                ParticleBlockers.transform.GetChild(0).gameObject.SetActive(false);
                ParticleBlockers.transform.GetChild(1).gameObject.SetActive(false);
                ParticleBlockers.transform.GetChild(2).gameObject.SetActive(true);
            }
            else if (NumBlockers == 4)
            {
                ParticleBlockers.transform.GetChild(0).gameObject.SetActive(false);
                ParticleBlockers.transform.GetChild(1).gameObject.SetActive(true);
                ParticleBlockers.transform.GetChild(2).gameObject.SetActive(false);
            }
            else if (NumBlockers >= 5)
            {
                // Only the 5-or-more branch hides the waterfall particles; only the zero branch
                // shows them again.
                WaterfallParticles.SetActive(false);
                ParticleBlockers.transform.GetChild(0).gameObject.SetActive(true);
                ParticleBlockers.transform.GetChild(1).gameObject.SetActive(false);
                ParticleBlockers.transform.GetChild(2).gameObject.SetActive(false);
            }
        }
    }
}
