using UnityEngine;

/*
Script on the ground, the parent of every tile; counts the tiles the player has touched
*/

public class GroundController : MonoBehaviour
{
    public int touchCount;

    /// <summary>
    /// Called by the tile that completes the count: every tile starts over untouched.
    /// </summary>
    public void allTilesTouched()
    {
        touchCount = 0;

        foreach (tileGroundScript tile in GetComponentsInChildren<tileGroundScript>())
        {
            tile.ResetPlayerTouch();
        }
    }
}
