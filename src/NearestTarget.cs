using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks the legal target closest to this object and skips the hero that owns it. Only when no
/// other hero is left does it fall back to one of the skipped entries, chosen through mHero.Random.
/// </summary>
public class NearestTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float minPos = float.PositiveInfinity;
        float tempVaule;
        List<Hero> selfHeros = new List<Hero>();
        foreach (Hero h in legalTargets)
        {
            if (h == GetComponent<Hero>())
            {
                selfHeros.Add(h);
                continue;
            }
            tempVaule = Vector3.Distance(h.transform.position, transform.position);
            if (tempVaule < minPos)
            {
                minPos = tempVaule;
                target = h;
            }
        }

        // For example, if the legal list holds only the owner, target stays null and the owner is
        // returned.
        if (target == null && selfHeros.Count > 0)
        {
            target = selfHeros[mHero.Random(0, selfHeros.Count)];
        }
        return target;
    }
}
