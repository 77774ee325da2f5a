/*
 * Acts as an invisible boundary that ends the tutorial. Start sets its material alpha to zero. The
 * first Player contact after Started is set calls EndTutorial and then deactivates this object.
 */
using UnityEngine;

public class BoundaryTrigger : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; StartGameHandler sets it when the intro finishes or is
    /// skipped.
    /// </summary>
    public static bool Started = false;


    // Start is called before the first frame update
    void Start()
    {
        Color col = this.gameObject.GetComponent<Renderer>().material.color;
        col.a = 0;
        this.gameObject.GetComponent<Renderer>().material.color = col;

    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && Started)
        {

            GameObject.Find("EventSystem").GetComponent<TutorialEvents>().EndTutorial();
            this.gameObject.SetActive(false);

        }
    }
}
