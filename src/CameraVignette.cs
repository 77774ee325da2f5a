/*
 * Shows a pulsing vignette overlay while the player's gluing mode is on. Update compares the
 * gluing flag cached last frame with the current one. When gluing turns on, it activates the
 * canvas and fades alpha in from 0 to 0.5. When gluing turns off, it fades alpha to 0 and then
 * hides the canvas. Each change stops any running fade first, and while gluing stays on with no
 * fade running, alpha bounces between about 0.5 and 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CameraVignette : MonoBehaviour
{
    public GameObject CameraVignetteCanvas;
    public RawImage VignetteImage;
    private GlueObject GlueObjectScript;
    private bool GluingEnabled;
    private bool Fading = false;
    private float VignetteAlpha = 1.0f;
    private float VignetteAlphaChange = VIGNETTE_ALPHA_CHANGE;
    const float VIGNETTE_ALPHA_CHANGE = 0.35f;

    void Start ()
    {
        GlueObjectScript = GameObject.FindWithTag("Player").GetComponent<GlueObject>();
        GluingEnabled = GlueObjectScript.GetGluingEnabled();
        
	}
	
	void Update ()
    {
        if ((GluingEnabled == false) && GlueObjectScript.GetGluingEnabled())
        {
            CameraVignetteCanvas.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(FadeVignetteIn());
        }
        else if ((GluingEnabled == true) && (GlueObjectScript.GetGluingEnabled() == false))
        {
            StopAllCoroutines();
            StartCoroutine(FadeVignetteOut());
        }

        // The flag is cached after the edge checks so that each transition triggers only once.
        GluingEnabled = GlueObjectScript.GetGluingEnabled();

        if (GluingEnabled && (Fading == false))
        {
            PulseImageAlpha();
        }
    }

    IEnumerator FadeVignetteIn()
    {
        Fading = true;
        VignetteAlpha = 0.0f;
        // The step is fixed from the frame time when the fade starts; at 60 fps it is about 0.0117
        // per frame, so reaching 0.5 takes about 43 frames.
        VignetteAlphaChange = 0.7f * Time.deltaTime;
        while (VignetteAlpha < 0.5f)
        {            
            ChangeImageAlpha();
            yield return null;
        }
        Fading = false;
    }

    IEnumerator FadeVignetteOut()
    {
        Fading = true;
        VignetteAlphaChange = -0.7f * Time.deltaTime;
        while (VignetteAlpha > 0.0f)
        {
            ChangeImageAlpha();
            yield return null;
        }
        CameraVignetteCanvas.SetActive(false);
        Fading = false;
    }

    /// <summary>
    /// The current alpha is written before it is stepped, so the image lags one step behind
    /// VignetteAlpha.
    /// </summary>
    void ChangeImageAlpha()
    {
        Color newColor = VignetteImage.color;
        newColor.a = VignetteAlpha;
        VignetteImage.color = newColor;
        VignetteAlpha += VignetteAlphaChange;
    }

    void PulseImageAlpha()
    {
        ChangeImageAlpha();
        if (VignetteAlpha < 0.5f)
        {
            VignetteAlphaChange = VIGNETTE_ALPHA_CHANGE * Time.deltaTime;
        }
        else if (VignetteAlpha > 1.0f)
        {
            VignetteAlphaChange = -1 * VIGNETTE_ALPHA_CHANGE * Time.deltaTime;
        }
    }
}
