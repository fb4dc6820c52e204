using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Returns the legal target with the highest attack. A hero with attack -1 or below is never
/// chosen, and ties keep the first.
/// </summary>
public class StrongestTarget : TargetAI
{
    protected override Hero GetPreferredTarget( List<Hero> legalTargets )
    {
        Hero target = null;
        float attack = -1;
        foreach ( Hero h in legalTargets )
        {
            if ( h.attack > attack )
            {
                attack = h.attack;
                target = h;
            }
        }
        return target;
    }
}
