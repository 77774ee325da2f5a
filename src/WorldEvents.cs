using UnityEngine;

/// <summary>
/// Holds which areas are complete and spawns each area's token when its puzzle is solved.
/// </summary>
public class WorldEvents : MonoBehaviour
{
    [HideInInspector]
    public bool TutorialComplete;
    [HideInInspector]
    public bool LighthouseComplete;
    [HideInInspector]
    public bool ForestComplete;
    [HideInInspector]
    public bool WaterfallComplete;
    [HideInInspector]
    public bool LakeComplete;

    // Token objects in the scene, inactive until spawned.
    public GameObject LighthouseToken;
    public GameObject ForestToken;
    public GameObject WaterfallToken;
    /// <summary>
    /// The "island token" object in the scene.
    /// </summary>
    public GameObject LakeToken;

    /// <summary>
    /// Shows the hint boxes 0 to 3 and the text boxes 3 to 6, one of each per area.
    /// </summary>
    public void BeginGame()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject.Find("HintBoxes").transform.GetChild(i).gameObject.SetActive(true);
            GameObject.Find("TextBoxes").transform.GetChild(i + 3).gameObject.SetActive(true);
        }
    }

    public void CompleteLighthouse()
    {
        LighthouseComplete = true;
    }

    public void CompleteForest()
    {
        ForestComplete = true;
    }

    public void CompleteWaterfall()
    {
        WaterfallComplete = true;
    }

    public void CompleteLake()
    {
        LakeComplete = true;
    }

    public void SpawnLighthouseToken()
    {
        SpawnToken(LighthouseToken);
    }

    public void SpawnForestToken()
    {
        SpawnToken(ForestToken);
    }

    public void SpawnWaterfallToken()
    {
        SpawnToken(WaterfallToken);
    }

    public void SpawnLakeToken()
    {
        SpawnToken(LakeToken);
    }

    private void SpawnToken(GameObject token)
    {
        token.SetActive(true);
        // Posted on the token so TokenHandler.CompleteToken can stop it there.
        AkSoundEngine.PostEvent("Play_token_hover", token);
    }
}
