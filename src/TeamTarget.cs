/*
 * Expands a hit to every hero in Hero.allHeros that IsConfirmTarget accepts for the original
 * target.
 */
using UnityEngine;
using System.Collections.Generic;
public class TeamTarget : ActionTarget
{
    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach(delegate(Hero h)
        {
            if (IsConfirmTarget(target, h))
                collaterals.Add(h);
        });
        return collaterals;
    }
}
