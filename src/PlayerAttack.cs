using UnityEngine;

/// <summary>
/// The player's swing; the held weapon sets its duration.
/// </summary>
public class PlayerAttack : MonoBehaviour
{
    public float totalDuration;
}
