using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chooses the legal target farthest from this object's position. The running maximum starts at 0
/// and the comparison is strict, so if every hero is at distance 0 the result is null.
/// </summary>
public class FarthestTarget : TargetAI
{
    protected override Hero GetPreferredTarget( List<Hero> legalTargets )
    {
        Hero target = null;
        float maxPos = 0;
        float tempVaule;
        foreach ( Hero h in legalTargets )
        {
            tempVaule = Vector3.Distance(h.transform.position, transform.position);
            if ( tempVaule > maxPos )
            {
                maxPos = tempVaule;
                target = h;
            }
        }
        return target;
    }
}
