/*
 * Plays a walk-in. Start triggers the Walk animation, keeps the placed position as the goal, moves
 * the deer two units back and hides the text. Each fixed step then moves it 0.01 forward until it
 * is within 0.05 of the goal, which triggers HeadTurnLeft and shows the text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeerTransition : MonoBehaviour
{
    private Animator anim;
    private Vector3 EndPos;
    public GameObject text;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetTrigger("Walk");

        EndPos = gameObject.transform.position;
        gameObject.transform.position = gameObject.transform.position - 2 * gameObject.transform.forward;
        text.SetActive(false);
    }

    void FixedUpdate()
    {
        if (Vector3.Distance(gameObject.transform.position, EndPos) < 0.05f)
        {
            anim.SetTrigger("HeadTurnLeft");
            text.SetActive(true);
        } 
        else
        {
            gameObject.transform.position += 0.01f * gameObject.transform.forward;
        }
    }
}
