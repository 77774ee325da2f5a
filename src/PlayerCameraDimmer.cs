/*
 * Fades this object's material alpha up, holds it, then fades it down. DimCamera sets the speed
 * and hold time and starts the fade. Update adds DimSpeed per frame until alpha reaches 1, waits
 * DimStay frames, then subtracts DimSpeed until alpha reaches 0.
 */
using UnityEngine;

public class PlayerCameraDimmer : MonoBehaviour {

	float DimSpeed = 0f;
	float DimLength = 0f;
	float DimStay = 0f;


	bool DimWait = false;
	bool DimUp = false;
	bool DimDown = false;

	int StayCounter;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (DimUp) {
			Color curColor = this.gameObject.GetComponent<Renderer>().material.color;
			// Frame-based: a DimSpeed of 0.05 reaches full alpha after 20 frames.
			curColor.a += DimSpeed;
			this.gameObject.GetComponent<Renderer>().material.color = curColor;

			if (this.gameObject.GetComponent<Renderer>().material.color.a >= 1) {
				DimUp = false;
				DimWait = true;

				StayCounter = 0;
			}
		}

		else if (DimWait) {

			StayCounter++;

			// The default DimStay of 10 holds full alpha for 10 frames.
			if (StayCounter >= DimStay) {
				DimWait = false;
				DimDown = true;
			}

		}

		else if (DimDown) {

			Color curColor = this.gameObject.GetComponent<Renderer>().material.color;
			curColor.a -= DimSpeed;
			this.gameObject.GetComponent<Renderer>().material.color = curColor;

			if (this.gameObject.GetComponent<Renderer>().material.color.a <= 0) { 
				DimDown = false;

			}

		}




	}

	public void DimCamera(float DimSpeed, float DimLength, int DimStay = 10) {
		this.DimSpeed = DimSpeed;
		this.DimLength = DimLength;
		this.DimStay = DimStay;

		DimUp = true;


	}
}
