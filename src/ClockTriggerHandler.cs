/*
 * Turns on fruit rain when the object named BlueStoneOfJimbo stays in this trigger while the
 * day-night time is between .62 and .66 inclusive.
 */
using UnityEngine;

public class ClockTriggerHandler : MonoBehaviour
{
    private DayNightCycle TimeHandler;
    private GameObject FruitRainContainer;



    // Start is called before the first frame update
    void Start()
    {
        TimeHandler = GameObject.Find("EventSystem").GetComponent<DayNightCycle>();
        FruitRainContainer = GameObject.Find("FruitRainHolder");
    }

    private void OnTriggerStay(Collider other)
    {

       if(other.gameObject.name == ("BlueStoneOfJimbo") && TimeHandler.currentTimeOfDay >= .62d && TimeHandler.currentTimeOfDay <= .66d)
        {
            // Runs on every physics step that these conditions hold, so the first child of
            // FruitRainHolder is activated again each time.
            FruitRainContainer.transform.GetChild(0).gameObject.SetActive(true);
        }

    }


}
