using UnityEngine;

/// <summary>
/// Sits on the weapon object, the parent of its blade: the handle, the chosen hilt and whether the
/// player holds it.
/// </summary>
public class ConstructWeapon : MonoBehaviour
{
    public GameObject handle;
    public int chosenHilt;
    public bool isHeld;
}
