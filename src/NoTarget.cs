/*
 * Never picks a preferred target, so the base class returns null or an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return null;
    }
}
