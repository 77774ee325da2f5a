/*
 * Locks a ruins piece into CorrectPosition when it enters its SnapTrigger while its Position
 * matches the next piece the parent puzzle expects. Snapping drops whatever the player carries,
 * untags the piece, freezes its rigidbody and reports completion to the puzzle.
 */
using UnityEngine;

public class RuinsPuzzlePiece : MonoBehaviour
{
    public GameObject SnapTrigger;
    public Transform CorrectPosition;
  
    public int Position;

    private PickUpObject PickUpScript;
    private RuinsPuzzle Puzzle;
    private bool Completed;

    // Start is called before the first frame update
    void Start()
    {
        PickUpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUpObject>();
        // The piece must be a direct child of the object that holds RuinsPuzzle.
        Puzzle = this.transform.parent.GetComponent<RuinsPuzzle>();
    }

    // Update is called once per frame
    void Update()
    {

       
    }

    

    private void SnapOnPlace()
    {
        // Set first, so any later trigger entry is ignored.
        Completed = true;

        if (PickUpScript.CarriedObject)
        {
            PickUpScript.DropObject();
        }



        this.gameObject.tag = "Untagged";

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        this.transform.position = CorrectPosition.position;
        this.transform.rotation = CorrectPosition.rotation;

        Puzzle.PuzzlePieceCompleted();

    }

    private void OnTriggerEnter(Collider other)
    {
        // A piece that enters out of order is ignored; it has to enter the trigger again after the
        // earlier pieces have snapped.
        if(!Completed && Position == Puzzle.GetNextPiece() &&  other.gameObject.Equals(SnapTrigger))
        {
            SnapOnPlace();
        }
    }




}
