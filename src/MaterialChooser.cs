/*
 * Picks a material for this object's sprite from weighted candidates that depend on room depth.
 * Run reads the depth from the MaterialHolder on the object named "RoomManager" and chooses one of
 * its two lists. It writes each candidate's weight from that depth, logs each one's percentage
 * chance, and then assigns a material drawn by ChooseMaterial.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialChooser : MonoBehaviour
{
    private static readonly System.Random random = new System.Random();
    private MaterialHolder materialHolder;
    private List<MaterialData> availableMaterials;
    public void Run()
    {
        materialHolder = GameObject.Find("RoomManager").GetComponent<MaterialHolder>();
        SpriteRenderer sr = GetComponent<SpriteRenderer>();


        // The cut is strict: a depth of 10 still uses the negative list, and 11 uses the positive
        // one.
        if (materialHolder.currentDepth > 10)
        {
            availableMaterials = materialHolder.positiveMaterials;
        }
        else
        {
            availableMaterials = materialHolder.negativeMaterials;
        }

        for (int i = 0; i < availableMaterials.Count; i++)
        {
            // MaterialData must be a reference type, because a field is set through the list
            // indexer. So these weights are written onto the holder's shared objects and stay
            // there until the next Run.
            availableMaterials[i].weight = AdjustWeights(availableMaterials[i].startValue, availableMaterials[i].endValue, availableMaterials[i].exponentialStart, availableMaterials[i].exponentialEnd, availableMaterials[i].fadeOutValue, availableMaterials[i].doesInverse, availableMaterials[i].intervalValue);

            // Indexing entries 2 and 3 means each list needs at least four materials, or this
            // throws.
            if (availableMaterials[2].weight == 0)
            {
                availableMaterials[2].weight = 0.5f;
            }
            else if (availableMaterials[3].weight == 0)
            {
                availableMaterials[3].weight = 0.1f;
            }
        }

        float totalWeight = 0f;
        for (int i = 0; i < availableMaterials.Count; i++)
        {
            totalWeight += availableMaterials[i].weight;
        }

        if (totalWeight > 0)
        {
            for (int i = 0; i < availableMaterials.Count; i++)
            {
                float chance = (availableMaterials[i].weight / totalWeight) * 100f;
                Debug.Log($"Material {i} - Chance: {chance:F2}%");
            }
        }

        sr.material = ChooseMaterial();
    }

    /// <summary>
    /// Maps depth to a weight curve. Below exponentialStart the weight is 0. It then rises
    /// quadratically from startValue to endValue until exponentialEnd. When doesInverse is set, it
    /// falls back the same way over the next intervalValue depths. After that it holds at
    /// fadeOutValue. For example, with start 0, end 8, exponentialStart 0, exponentialEnd 10 and
    /// depth 5: InverseLerp gives 0.5, squaring gives 0.25, and Lerp(0, 8, 0.25) returns 2.
    /// </summary>
    private float AdjustWeights(int startValue, int endValue, int exponentialStart, int exponentialEnd, int fadeOutValue, bool doesInverse, int intervalValue)
    {
        if (materialHolder.currentDepth < exponentialStart)

        {
            return 0;
        }

        if (materialHolder.currentDepth < exponentialEnd)

        {
            float tExponential = Mathf.Pow(Mathf.InverseLerp(exponentialStart, exponentialEnd, materialHolder.currentDepth), 2);
            return Mathf.Lerp(startValue, endValue, tExponential);
        }

        if (doesInverse && (materialHolder.currentDepth < (exponentialEnd + intervalValue)))
        {
            float tExponential = Mathf.Pow(Mathf.InverseLerp(exponentialEnd, (exponentialEnd + intervalValue), materialHolder.currentDepth), 2);
            return Mathf.Lerp(endValue, startValue, tExponential);
        }



        return fadeOutValue;
    }


    private Material ChooseMaterial()
    {

        float totalWeight = 0;
        foreach (var material in availableMaterials)
        {
            totalWeight += material.weight;
        }

        // This is a roulette draw. With weights 1 and 3, the total is 4, and a draw of 2.5 passes
        // 1 and stops at 4, picking the second material. When every weight is zero, the draw is 0
        // and the first entry is returned.
        float randomValue = (float)(random.NextDouble() * totalWeight);
        float currentWeight = 0;

        foreach (var material in availableMaterials)
        {
            currentWeight += material.weight;
            if (randomValue <= currentWeight)
            {

                return material.material;
            }
        }

        return null; // Fallback (shouldn't happen)
    }

}
