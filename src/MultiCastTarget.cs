/*
 * Lists the target one more time than mHero.Random(0, maxTimes) returns, or returns an empty list
 * when the target carries Unreachable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MultiCastTarget : ActionTarget
{
	public int maxTimes = 4;
    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> results = new List<Hero>();

        int count = mHero.Random(0, maxTimes) + 1;
        if (target.GetComponent<Unreachable>() == null)
        {
            for (int i = 0; i < count; i++)
            {
                results.Add(target);
            }
        }
        
        return results;
    }
}
