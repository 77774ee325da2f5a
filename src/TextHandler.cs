/*
 * Shows dialogue one line at a time from a text asset under Resources. Play loads the lines from
 * FilePath and resets the state. Update then starts a TextScroll coroutine for the next line
 * whenever Active is false. TextScroll types the characters into TextBox and keeps Active true
 * until the line is dismissed. A line is dismissed by a left-click, once typing is done, while the
 * player looks at this object or its FacingText speaker, or automatically after 1.5 seconds when
 * AutoText is on.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TextHandler : MonoBehaviour
{

    /* 
     * This script handles all the text in the game, which is stored in multiple text folders located in
     * the Resources folder
     */

    public Text TextBox;
    public GameObject ContinueText;

    public float TypeSpeed = 0.02f;
    public bool AutoText;
    public bool PlayOnStart;
    [HideInInspector]
    public bool Playing;
    [HideInInspector]
    public bool FinishedSpeaking;
    [HideInInspector]
    public bool Active;

    public string FilePath;

    [HideInInspector]
    private int Line;
    private List<string> TextLines;

    private PlayerRaycast PlayerRay;
    /// <summary>
    /// True while a line is typing, so a click can't skip a line in the middle of a scroll; it
    /// starts true, so clicks before the first scroll ends do nothing.
    /// </summary>
    bool textLock = true;

    /// <summary>
    /// Kept so that Play can stop a scroll still running from earlier text before loading new text.
    /// </summary>
    IEnumerator LastScroll = null;

    // Start is called before the first frame update
   
    public void Start()
    {
        PlayerRay = GameObject.Find("NVRPlayer").GetComponent<PlayerRaycast>();
       
        if (PlayOnStart)
        {
            Play();
        }
        if (AutoText)
        {
            // Doubles the wait per pair of characters, which halves the typing speed.
            TypeSpeed = TypeSpeed * 2;
        }
    }

    public void Play()
    {
        Playing = true;
        FinishedSpeaking = false;
        Active = false;
        if(LastScroll != null)
        {
            StopCoroutine(LastScroll);
        }
        TextLines = new List<string>();
        ReadTextFile(FilePath);
        TextBox.text = string.Empty;
        
        Line = 0;
        
    }

    void ReadTextFile(string filePath)
    {
        // The path has no file extension; if no asset is found, textFile is null and reading .text
        // throws.
        TextAsset textFile = (TextAsset)Resources.Load(FilePath, typeof(TextAsset));

        StringReader sr = new StringReader(textFile.text);
        // Reads until ReadLine returns null; empty lines are kept, so each one becomes a blank
        // step.
        while (true)
        {
            string line = sr.ReadLine();
            if (line != null)
            {
                TextLines.Add(line);
            }


            else
            {
                break;
            }
        }
        sr.Close();
    }



    // Update is called once per frame
    void Update()
    {

        // A click counts when the player looks at this object or at the SpeakingObject of the
        // FacingText found on it or on a parent.
        if (PlayerRay.ObjectInSight != null && (PlayerRay.ObjectInSight == this.gameObject || PlayerRay.ObjectInSight == this.gameObject.GetComponentInParent<FacingText>().SpeakingObject))
        {
            if(!textLock && InputManager.GetLeftMousePressed())
            {
                // Clearing Active lets the next Update start the following line.
                Active = false;
            }
        }


        if (Playing)
        {
            if(Line < TextLines.Count)
            {
                // Stays true from the start of a scroll until a click or the AutoText delay clears
                // it, so each line waits for one of these.
                if(!Active)
                {
                    TextBox.text = string.Empty;
                    LastScroll = TextScroll(TextLines[Line]);
                    StartCoroutine(LastScroll);
                    Line++;

                    // Set as the last line begins, not when it finishes typing;
                    // BlenderTriggerHandler polls this flag.
                    if(Line == TextLines.Count)
                    {
                        FinishedSpeaking = true;
                    }
                }
            }

        }


    }

    IEnumerator TextScroll(string text)
    {
        textLock = true;

        if(ContinueText != null)
        {
            ContinueText.SetActive(false);
        }
       
        Active = true;
        int letter = 0;
        while (letter < text.Length)
        {
            TextBox.text += text[letter];
            letter++;
            // Waits after every second character, so n characters take about n/2 × TypeSpeed; for
            // example, 40 characters at .02 take about .4 seconds.
            if(letter % 2 == 0)
            {
                yield return new WaitForSeconds(TypeSpeed);
            }
            
        }

        if (AutoText)
        {
            yield return new WaitForSeconds(1.5f);
            Active = false;
        }


        // Line has normally been advanced by this point, so this is true once the final line has
        // typed out.
        if(Line == TextLines.Count)
        {
            Playing = false;
        }
        textLock = false;

        // Shows the continue prompt only while more lines remain.
        if(ContinueText != null && Line < (TextLines.Count))
        {
            ContinueText.SetActive(true);

        }
    }
}
