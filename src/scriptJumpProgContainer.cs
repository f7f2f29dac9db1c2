/*
 * Spawns two jump progress indicators just outside opposite walls of the world and links each one
 * to the player.
 */
using UnityEngine;

public class scriptJumpProgContainer : MonoBehaviour
{
    public GameObject jumpProgressPrefab;
    public GameObject player;

    public float worldSize;

    // Start is called before the first frame update
    void Start()
    {
        worldSize = (float)SettingsScript.Instance.GetCalculation("worldSize");
        // Indicators sit 3 units beyond each edge and 3 units up. With worldSize 40 they land at x
        // = 23 and x = -23.
        float wallOffset = 3f;

        Vector3[] preparedPositions = {
            new Vector3(worldSize / 2.0f + wallOffset, 3f, 0f),
            new Vector3(worldSize / -2.0f - wallOffset, 3f, 0f)
        };

        for(int i = 0; i < preparedPositions.Length; i++)
        {
            GameObject temp = Instantiate(jumpProgressPrefab);
            temp.transform.position = preparedPositions[i];
            temp.transform.parent = this.transform;
            // Each instance copies this reference, so player must be assigned before Start runs.
            temp.GetComponent<JumpProgressScript>().player = player;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
