using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Returns the legal target with the highest baseIntelligence. Ties keep the first one met, and any
/// value above -1 beats having no pick.
/// </summary>
public class IntelligencestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxIntelligence = -1;
        foreach (Hero h in legalTargets)
        {
            if (h.baseIntelligence > maxIntelligence)
            {
                maxIntelligence = h.baseIntelligence;
                target = h;
            }
        }
        return target;
    }

}
