/*
 * Hides the score, progress and controls panels at start. The gameLost coroutine waits 1.5 real
 * seconds, then shows the panels and switches to mode 1. In mode 1, Space and Escape load other
 * levels through levelLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class uiScript : MonoBehaviour
{
    public GameObject panelScore;
    public GameObject panelProgress;
    public GameObject panelControls;

    public LevelLoader levelLoader;

    int mode;

    // Start is called before the first frame update
    void Start()
    {
        panelScore.SetActive(false);
        panelProgress.SetActive(false);
        panelControls.SetActive(false);
        mode = 0;
    }

    private void Update()
    {
        if (mode == 1)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                levelLoader.LoadLevel("sss");
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                levelLoader.LoadLevel("levelSelect");
            }
        }
    }

    IEnumerator gameLost()
    {
        // This realtime wait still elapses when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1.5f);
        panelScore.SetActive(true);
        panelProgress.SetActive(true);
        panelControls.SetActive(true);
        mode = 1;
    }
}
