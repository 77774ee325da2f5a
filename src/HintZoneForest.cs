/*
 * Shows a hint deer in the forest area. Once the player first enters this trigger, a counter
 * advances every physics step. After HintTimer steps, while the player is inside and WorldEvents
 * does not report the forest complete, the deer at DeerIndex becomes the only active child of
 * AllDeerContainer.
 */
using UnityEngine;

 

public class HintZoneForest : MonoBehaviour

{

    public int DeerIndex;

    public GameObject AllDeerContainer; 

    public int HintTimer = 5000;

 

    private int HintCounter;

    private bool CounterStarted;

    private bool PlayerInZone;

 

    private WorldEvents Events;

 

    void Start()

    {

        Events = GameObject.Find("EventSystem").GetComponent<WorldEvents>();

    }

 

    private void OnTriggerEnter(Collider other)

    {

        if (other.tag == "Player")

        {

            CounterStarted = true;

            PlayerInZone = true;

        }

    }

 

    private void OnTriggerExit(Collider other)

    {

        if (other.tag == "Player")

        {

            PlayerInZone = false;

        }

    }

 

    void FixedUpdate()

    {

        if (CounterStarted)

        {

            if (HintCounter < HintTimer)

            {
                // Counts physics steps, not seconds: at a 0.02 s fixed step the default of 5000 is
                // 100 seconds. Leaving the zone neither stops nor resets the count.
                HintCounter++;

            }
            else if (PlayerInZone && !AllDeerContainer.transform.GetChild(this.DeerIndex).gameObject.active && !Events.ForestComplete)
            {

                SpawnHint();

            }

        }

    }

 

    void SpawnHint()

    {

        for (int i = 0; i < AllDeerContainer.transform.childCount; i++)

        {

            AllDeerContainer.transform.GetChild(i).gameObject.SetActive(false);

        }

        AllDeerContainer.transform.GetChild(this.DeerIndex).gameObject.SetActive(true);

    }

}
