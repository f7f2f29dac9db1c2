/*
 * Drives one floor tile's trigger. When the player enters, the tile may be counted for the
 * tileTouch score and, if falling tiles are on, a timed drop starts. status cycles through 0
 * (idle), 1 (counting down before the drop) and 2 (dropped and waiting to return). While dropped,
 * the parent's collider and renderer are off, and the delay indicator grows to show progress
 * through each countdown. Start calls pullVars to read settings from the current preset before any
 * Update, and ResetPlayerTouch returns the tile to idle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class tileGroundScript : MonoBehaviour
{
    public Material defaultMaterial;
    public Material secondMaterial;
    public GameObject delayIndicator;

    public int mode;
    public string scoreMode;

    public float delayBeforeDrop;
    public float delayDropTime;
    /// <summary>
    /// Seconds left in whichever countdown status selects. It is reloaded from delayBeforeDrop or
    /// delayDropTime on each transition.
    /// </summary>
    float currentDelay;
    float status;

    public GameObject scoreController;
    public bool playerTouched;

    public float tileSize;
    public bool fallingTiles;

    public void pullVars()
    {
        scoreMode = SettingsScript.Instance.currPreset.GetPhaseMode();
        tileSize = SettingsScript.Instance.currPreset.vars.f.Find(x => x.label == "tileSize").value;
        delayBeforeDrop = SettingsScript.Instance.currPreset.vars.f.Find(x => x.label == "tileFallDelay").value;
        // The tileSpawnDelay preset value sets how long a dropped tile stays gone before it
        // returns.
        delayDropTime = SettingsScript.Instance.currPreset.vars.f.Find(x => x.label == "tileSpawnDelay").value;

        fallingTiles = SettingsScript.Instance.currPreset.vars.b.Find(x => x.label == "enableFallingTiles").value;
    }


    void Start()
    {
        playerTouched = false;
        pullVars();
        delayIndicator.transform.localScale = new Vector3(0.0f, 0.1f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if(fallingTiles)
        {
            if(status == 1.0f)
            {
                currentDelay -= Time.deltaTime;
                // This is the fraction of the pre-drop wait that has elapsed. A delay of 2 with
                // 0.5 left gives 0.75, and the clamp keeps any overshoot past zero at 1.
                float scaleTemp = 1.0f - (currentDelay / delayBeforeDrop);
                scaleTemp = Mathf.Clamp(scaleTemp, 0.0f, 1.0f);
                delayIndicator.transform.localScale = new Vector3(scaleTemp, 0.1f, scaleTemp);
                if(currentDelay <= 0)
                {
                    ShutdownTile();
                }
            }
            // In tileTouch mode this branch is skipped, so status stays 2 and a dropped tile does
            // not come back.
            if(status == 2.0f && scoreMode != "tileTouch")
            {
                currentDelay -= Time.deltaTime;
                float scaleTemp = 1.0f - (currentDelay / delayDropTime);
                delayIndicator.transform.localScale = new Vector3(scaleTemp, 0.1f, scaleTemp);
                // The indicator moves below the tile while the tile is gone and returns to 0.48
                // when the tile comes back.
                delayIndicator.transform.localPosition = new Vector3(0f, -1.0f, 0f);
                if (currentDelay <= 0)
                {
                    delayIndicator.transform.localScale = new Vector3(0.0f, 0.1f, 0.0f);
                    delayIndicator.transform.localPosition = new Vector3(0f, 0.48f, 0f);

                    status = 0.0f;
                    currentDelay = 0.0f;

                    // The collider and renderer live on the parent, so this script sits on a child
                    // of the tile object.
                    this.transform.parent.GetComponent<BoxCollider>().enabled = true;
                    this.transform.parent.GetComponent<MeshRenderer>().enabled = true;
                    this.transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
                }
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.name == "Player")
        {
            // playerTouched stops a tile from scoring more than once until ResetPlayerTouch clears
            // it.
            if(scoreMode == "tileTouch" && playerTouched == false)
            {
                playerTouched = true;
                scoreController.GetComponent<ScoreController>().rawScore += 1;
                transform.parent.parent.GetComponent<GroundController>().touchCount += 1;
                Debug.LogFormat("{0} out of {1} tiles", transform.parent.parent.GetComponent<GroundController>().touchCount, transform.parent.parent.childCount);
                // The grandparent's child count is the tile total. When touches reach it, for
                // example 25 of 25, the ground controller is told that all tiles were touched.
                if(transform.parent.parent.GetComponent<GroundController>().touchCount == transform.parent.parent.childCount)
                {
                    transform.parent.parent.GetComponent<GroundController>().allTilesTouched();
                }
                this.transform.parent.GetComponent<MeshRenderer>().sharedMaterial = secondMaterial;
            }

            // Only an idle tile starts a drop, so entering a tile that is already counting down
            // does not restart its timer.
            if(fallingTiles && status == 0.0f)
            {
                this.transform.parent.GetComponent<MeshRenderer>().sharedMaterial = secondMaterial;
                status = 1.0f;
                currentDelay = delayBeforeDrop;
            }
        }
    }

    IEnumerator StartDrop()
    {
        bool enable = true;

        while (enable)
        {
            yield return new WaitForSeconds(delayBeforeDrop);
        }
    }

    /// <summary>
    /// Puts the tile back to idle, visible and solid with the default material, whatever state it
    /// was in.
    /// </summary>
    public void ResetPlayerTouch()
    {
        playerTouched = false;

        this.transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
        delayIndicator.transform.localScale = new Vector3(0.0f, 0.1f, 0.0f);
        delayIndicator.transform.localPosition = new Vector3(0f, 0.48f, 0f);
        status = 0.0f;
        currentDelay = 0.0f;

        this.transform.parent.GetComponent<BoxCollider>().enabled = true;
        this.transform.parent.GetComponent<MeshRenderer>().enabled = true;
        this.transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
    }

    /// <summary>
    /// Hides the tile and starts the return countdown, with the indicator restarting from zero for
    /// this second phase.
    /// </summary>
    public void ShutdownTile()
    {
        delayIndicator.transform.localScale = new Vector3(0.0f, 0.1f, 0.0f);
        status = 2.0f;
        currentDelay = delayDropTime;

        this.transform.parent.GetComponent<BoxCollider>().enabled = false;
        this.transform.parent.GetComponent<MeshRenderer>().enabled = false;
    }
}
