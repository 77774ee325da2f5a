/*
 * Tracks an ordered puzzle of six pieces. Pieces call GetNextPiece to check whether it is their
 * turn, and call PuzzlePieceCompleted to advance the counter. When NextPiece passes PieceCount,
 * Update runs PuzzleCompleted once. That method plays the completion text, spawns the forest token
 * and hides a hint box and a text box by child index.
 */
using UnityEngine;

public class RuinsPuzzle : MonoBehaviour
{
    /// <summary>
    /// Starts at 1, so piece Position values run from 1 to 6 and completion needs NextPiece to
    /// reach 7.
    /// </summary>
    private int NextPiece = 1;
    private int PieceCount = 6;
    private bool Completed;
    public TextHandler PeachText;

    // Start is called before the first frame update
    void Start()
    {
        
      
    }

    // Update is called once per frame
    void Update()
    {
        if(!Completed)
        {
            if(NextPiece > PieceCount)
            {
                PuzzleCompleted();
            }

        }
    }

    public int GetNextPiece()
    {
        return NextPiece;
    }

    public void PuzzlePieceCompleted()
    {
        NextPiece++;
    }

    private void PuzzleCompleted()
    {   
        Completed = true;
        PeachText.FilePath = "GameText/RuinsCompleted";
        PeachText.Play();

        GameObject.Find("EventSystem").GetComponent<WorldEvents>().SpawnForestToken();

        GameObject.Find("HintBoxes").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("TextBoxes").transform.GetChild(3).gameObject.SetActive(false);

    }

   
}
