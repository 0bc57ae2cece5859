using UnityEngine;

/// <summary>
/// One material that MaterialChooser may draw, with the depth curve of its weight.
/// </summary>
[System.Serializable]
public class MaterialData
{
    public Material material;
    public float weight;
    public int startValue;
    public int endValue;
    public int exponentialStart;
    public int exponentialEnd;
    public int fadeOutValue;
    public bool doesInverse;
    public int intervalValue;
}
