using UnityEngine;

/// <summary>
/// Each copy made by scriptJumpProgContainer gets the container's player.
/// </summary>
public class JumpProgressScript : MonoBehaviour
{
    public GameObject player;
}
