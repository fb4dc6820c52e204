/*
 * Turns a hit into a list holding just the target, or an empty list when the target carries
 * Unreachable.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleTarget : ActionTarget
{
    protected override List<Hero> _GetCollaterals(Hero target)
    {
        if (target.GetComponent<Unreachable>() == null)
        {
            List<Hero> nl = new List<Hero>();
            nl.Add(target);
            return nl;
        }
        else
            return new List<Hero>();
    }
}
