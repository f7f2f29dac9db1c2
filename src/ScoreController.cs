using UnityEngine;

public class ScoreController : MonoBehaviour
{
    /// <summary>
    /// Goes up by one on the first touch of each tile in tileTouch mode.
    /// </summary>
    public float rawScore;
}
