/*
 * Lists the target chainedNumber minus one times, so the default 3 yields two hits; an Unreachable
 * target or a chainedNumber of 1 or less yields none.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeatTarget : ActionTarget
{
    public int chainedNumber = 3;
    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> results = new List<Hero>();

        if (target.GetComponent<Unreachable>() == null)
        {
            for (int i = 1; i < chainedNumber; i++)
            {
                results.Add(target);
            }
        }
        return results;
    }
}
