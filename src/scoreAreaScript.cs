/*
 * Sizes a trigger area from the world size and the preset's scoreArea factor. While the score mode
 * is timeArea, it tracks whether the object named Player is inside.
 */
using UnityEngine;

public class scoreAreaScript : MonoBehaviour
{
    public bool entityActive;
    public bool playerInside;
    public string scoreMode;

    // Start is called before the first frame update
    void Start()
    {
        playerInside = false;
        float worldSize = (float)SettingsScript.Instance.GetCalculation("worldSize");
        float scale = worldSize * SettingsScript.Instance.currPreset.vars.f.Find(x => x.label == "scoreArea").value;
        scoreMode = (string)SettingsScript.Instance.GetCalculation("scoreMode");

        // The scale is divided by ten, so worldSize 50 with a factor of 0.4 gives a scale of 20
        // and a local X and Z scale of 2. Y keeps its authored value.
        transform.localScale = new Vector3(scale / 10.0f, transform.localScale.y, scale / 10.0f);
        // Only the timeArea mode enables the area, and Update shows or hides the object each frame
        // from this flag.
        entityActive = scoreMode == "timeArea";
    }

    // Update is called once per frame
    void Update()
    {
        if (entityActive)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Matching is by object name, so only a collider whose GameObject is named exactly Player
        // counts.
        if (other.name == "Player" && entityActive)
        {
            playerInside = true;
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Player" && entityActive)
        {
            playerInside = false;
        }
    }
}
