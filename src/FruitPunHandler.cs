/*
 * Runs a scripted exchange of puns between a banana and an orange once the player walks into this
 * trigger. Punning is a step counter: the trigger moves it from 0 to 1. On each Update the script
 * either waits or, once the speakers are silent, loads the next text file into one speaker's
 * TextHandler, plays it and moves on. Lines alternate banana, orange, banana, ending on the fifth
 * banana line.
 */
using UnityEngine;

public class FruitPunHandler : MonoBehaviour
{
    public GameObject Banana;
    public GameObject Orange;

    private TextHandler BananaText;
    private TextHandler OrangeText;

    /// <summary>
    /// Step of the exchange: 0 means idle and waiting for the player, and 1 to 9 name the line to
    /// play next. Update resets it to 0 as the last line starts, so another entry restarts the
    /// sequence.
    /// </summary>
    private int Punning;

    // Start is called before the first frame update
    void Start()
    {
        BananaText = Banana.GetComponentInChildren<TextHandler>();
        OrangeText = Orange.GetComponentInChildren<TextHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        // Step 1 waits only for the banana, since the orange has not spoken yet.
        if(Punning == 1 && !BananaText.Playing)
        {
            Punning++;
            BananaText.FilePath = "GameText/BananaPunText"; 
            BananaText.Play();
        }
        else if(Punning == 2 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            OrangeText.FilePath = "GameText/OrangePunText";
            OrangeText.Play();
        }
        else if(Punning == 3 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            BananaText.FilePath = "GameText/BananaPunText2";
            BananaText.Play();
        }
        else if(Punning == 4 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            OrangeText.FilePath = "GameText/OrangePunText2";
            OrangeText.Play();
        }
        else if(Punning == 5 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            BananaText.FilePath = "GameText/BananaPunText3";
            BananaText.Play();
        }
        else if(Punning == 6 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            OrangeText.FilePath = "GameText/OrangePunText3";
            OrangeText.Play();
        }
        else if(Punning == 7 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            BananaText.FilePath = "GameText/BananaPunText4";
            BananaText.Play();
        }
        else if(Punning == 8 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning++;
            OrangeText.FilePath = "GameText/OrangePunText4";
            OrangeText.Play();
        }
        else if(Punning == 9 && !BananaText.Playing && !OrangeText.Playing)
        {
            Punning = 0;
            BananaText.FilePath = "GameText/BananaPunText5";
            BananaText.Play();
        }
    }

    // When player enters collider, the pun is initialized
    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player" && Punning == 0)
        {
            Punning = 1;
        }
    }
}
