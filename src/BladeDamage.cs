using UnityEngine;

/// <summary>
/// The blade's base stats, which WeaponDamage adds to its own.
/// </summary>
public class BladeDamage : MonoBehaviour
{
    public float attackDamage;
    public float attackSpeed;
    public float playerSpeed;
}
