/*
 * Snaps a totem piece into CorrectPosition when three conditions hold: it sits in its SnapTrigger,
 * PrevTotemPiece is Completed, and each folded Euler axis is within AllowedRotationDifference of
 * the previous piece. This script sits on a child object, and the parent is the piece that is
 * moved, frozen and untagged. Snapping also swaps DeadTrees for LiveTrees. CheckIfComplete does
 * nothing when PrevTotemPiece is unset.
 */
using UnityEngine;

public class TotemPiece : MonoBehaviour
{
    public GameObject PrevTotemPiece;
    public bool Completed;
    public float AllowedRotationDifference;
    public GameObject SnapTrigger;
    public Transform CorrectPosition;
    public GameObject DeadTrees;
    public GameObject LiveTrees;

    private PickUpObject PickUpScript;
    private GameObject Piece;
    private bool InTrigger;

    // Start is called before the first frame update
    void Start()
    {
        PickUpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUpObject>();
        // The parent is the object the player handles, and it is what gets snapped.
        Piece = this.transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {      
        if(InTrigger)
        {
            CheckIfComplete();

        }

    }

    private void ReviveTrees()
    {
        DeadTrees.SetActive(false);
        LiveTrees.SetActive(true);
    }
    private float CalcRotationDifference(float angle1, float angle2)
    {
        // Folds angles above 180 to their mirror, so 290 becomes 70 and 350 becomes 10.
        angle1 = angle1 > 180 ? 360 - angle1 : angle1;      //turns angle == 290 to 70
        angle2 = angle2 > 180 ? 360 - angle2 : angle2;

        // Folds again across 90, so 110 also becomes 70; angles that differ by 180 or are mirrored
        // therefore compare as equal.
        angle1 = angle1 > 90 ? 180 - angle1 : angle1;
        angle2 = angle2 > 90 ? 180 - angle2 : angle2;

        // For example, 10 and 350 both fold to 10, which gives a difference of 0; 20 and 60 give
        // 40.
        return Mathf.Abs(angle1 - angle2);
    }

    private void SnapOnPlace()
    {




        Completed = true;

        if (PickUpScript.CarriedObject)
        {
            PickUpScript.DropObject();

        }



        Piece.gameObject.tag = "Untagged";

        Piece.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Piece.transform.position = CorrectPosition.position;
        Piece.transform.rotation =  CorrectPosition.rotation;

    }

    private void CheckIfComplete() {
      
        if(PrevTotemPiece)
        {
            // Compares against the previous piece's parent, which matches Piece also being this
            // object's parent.
            var prevPieceAngles = PrevTotemPiece.transform.parent.eulerAngles;
            bool rotationOK = (CalcRotationDifference(Piece.transform.eulerAngles.x, prevPieceAngles.x) <= AllowedRotationDifference
                                && CalcRotationDifference(Piece.transform.eulerAngles.y, prevPieceAngles.y) <= AllowedRotationDifference
                                    && CalcRotationDifference(Piece.transform.eulerAngles.z, prevPieceAngles.z) <= AllowedRotationDifference);
           
            // The TotemPiece must be on the PrevTotemPiece object itself; because of Completed,
            // the snap happens only once.
            if (!Completed && PrevTotemPiece.GetComponent<TotemPiece>().Completed && rotationOK)
            {
                SnapOnPlace();
                ReviveTrees();
            }
            

        }


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(SnapTrigger))
        {
            // Presence is tracked so the check runs every frame while the piece is inside; the
            // player can therefore turn it into tolerance without entering again.
            InTrigger = true; 
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.Equals(SnapTrigger))
        {
            InTrigger = false;    
        }
    }



}
