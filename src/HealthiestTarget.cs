using UnityEngine;
using System.Collections.Generic;

public class HealthiestTarget : TargetAI
{
    /// <summary>
    /// Returns the legal target with the highest health. Ties keep the first one met, and the -1
    /// start lets a zero-health hero be picked.
    /// </summary>
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxHealth = -1;
        foreach (Hero h in legalTargets)
        {
            if (h.health > maxHealth)
            {
                maxHealth = h.health;
                target = h;
            }
        }
        return target;
    }
}
