/*
 * Makes a collectible token spin and bob each frame around its starting position. CompleteToken
 * stops the token's hover sound, hides the token and moves the player to the gate through
 * LookAtGate on NVRPlayer.
 */
using UnityEngine;

public class TokenHandler : MonoBehaviour
{
    public float RotationSpeed = .5f;
    public float BounceHeight = 10f;
    public float BounceSpeed = .5f;
    private float bounceCounter = 0;
    private Vector3 originalPos;
    private GameObject Player;
    private bool bounceUp = true;


    // Start is called before the first frame update
    void Start()
    {
        originalPos = transform.position;
        Player = GameObject.Find("NVRPlayer");
    }

    // Update is called once per frame
    void Update()
    {
    
        // Rotates by a number of degrees per frame, so the spin rate depends on frame rate.
        transform.Rotate(0, RotationSpeed, 0);

        if (bounceUp)
        {
            bounceCounter += BounceSpeed;
        }
        else
        {
            bounceCounter -= BounceSpeed;
        }

        // Bounces the counter between 0 and BounceHeight in BounceSpeed steps; with the defaults
        // of 10 and .5, each climb takes 20 frames.
        if(bounceCounter <= 0)
        {
            bounceUp = true;
        }else if(bounceCounter >= BounceHeight)
        {
            bounceUp = false;
        }
        // Closes only a small fraction of the gap on each frame, so the token lags behind the
        // counter and the visible bob is smaller than BounceHeight.
        transform.position = Vector3.Lerp(transform.position, new Vector3(originalPos.x, originalPos.y + bounceCounter, originalPos.z), Time.deltaTime * .5f); //smooth out bounce


    }

    public void CompleteToken()
    {
        AkSoundEngine.PostEvent("Stop_token_hover", this.gameObject);
        gameObject.SetActive(false);
        Player.GetComponent<LookAtGate>().MoveToGate();
        
    }

}
