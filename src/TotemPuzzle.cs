/*
 * Polls its Pieces every frame until each piece's TotemPiece reports Completed. It then runs the
 * completion once: it plays the totem text, hides a hint box and a text box by child index, spawns
 * the lake token and shows the bridge.
 */
using UnityEngine;

public class TotemPuzzle : MonoBehaviour
{
    public GameObject[] Pieces = new GameObject[4];
    private bool Completed;
    private PickUpObject PickUpScript;
    public GameObject bridge;
    public TextHandler PeachText;
    
    // Start is called before the first frame update
    void Start()
    {
        PickUpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUpObject>();
    }

    // Update is called once per frame
    void Update()
    {

        if (!Completed)
        {
            CheckIsComplete();
        }
    }

    private void CheckIsComplete()
    {

        // Returns at the first unfinished piece; every array entry must be assigned and must carry
        // a TotemPiece.
        foreach(GameObject p in Pieces)
        {

            TotemPiece piece = p.GetComponent<TotemPiece>();

            if (!piece.Completed)
            {
                return;
            }
        }
        PuzzleCompleted();
        
        
        return;
    }

    private void PuzzleCompleted()
    {
        // Set first, so Update stops polling and the completion steps run only once.
        Completed = true;
        PeachText.FilePath = "GameText/TotemCompleted";
        PeachText.Play();
        GameObject.Find("HintBoxes").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.Find("TextBoxes").transform.GetChild(5).gameObject.SetActive(false);
        GameObject.Find("EventSystem").GetComponent<WorldEvents>().SpawnLakeToken();
        bridge.SetActive(true);
    }

   
}
