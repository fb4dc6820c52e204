using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Returns the legal target with the highest energy. Ties keep the first one met, and energy above
/// -1 beats having no pick.
/// </summary>
public class MostEnergyTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxEnergy = -1;
        foreach (Hero h in legalTargets)
        {
            if (h.energy > maxEnergy)
            {
                maxEnergy = h.energy;
                target = h;
            }
        }
        return target;
    }
}
