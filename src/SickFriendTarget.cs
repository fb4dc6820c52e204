using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Returns the legal target with the lowest health among those sharing the acting hero's teamID.
/// Opponents are skipped, so a list of only opponents yields null.
/// </summary>
public class SickFriendTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero self = mHeroAction.mHero;
        Hero target = null;
        float minPos = float.PositiveInfinity;
        foreach (Hero h in legalTargets)
        {
            if (self.teamID == h.teamID && h.health < minPos)
            {
                minPos = h.health;
                target = h;
            }
        }
        return target;
    }
}
