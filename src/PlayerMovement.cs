using UnityEngine;

/// <summary>
/// The player's movement; the held weapon sets its speed.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed;
}
