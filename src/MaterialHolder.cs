using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the RoomManager: the current dungeon depth and the materials drawn from above and below
/// depth 10.
/// </summary>
public class MaterialHolder : MonoBehaviour
{
    public int currentDepth;
    public List<MaterialData> positiveMaterials;
    public List<MaterialData> negativeMaterials;
}
