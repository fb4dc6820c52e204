using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Returns the legal target with the lowest health. Starting from positive infinity lets any value
/// qualify, and ties keep the first one met.
/// </summary>
public class SickestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float minPos = float.PositiveInfinity;
        foreach (Hero h in legalTargets)
        {
            if (h.health < minPos)
            {
                minPos = h.health;
                target = h;
            }
        }

        return target;
    }
}
