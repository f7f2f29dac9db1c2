/*
 * Calls phaseStart, with initial left false, on the IGameObstacle component of each direct child.
 */
using UnityEngine;

public class scriptObstacleContainer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void UpdateChildrenVars()
    {
        Debug.Log("Updating all obstacles..");

        for(int x = 0; x < this.transform.childCount; x++)
        {
            GameObject currObj = this.transform.GetChild(x).gameObject;

            // Every direct child is expected to carry a component implementing IGameObstacle.
            currObj.GetComponent<IGameObstacle>().phaseStart();
        }
    }
}
