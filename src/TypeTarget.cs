/*
 * Expands a hit to every hero whose type is listed in heroType and that IsConfirmTarget accepts
 * for the original target; an empty heroType list yields no heroes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class TypeTarget : ActionTarget
{
    public List<Hero.Type> heroType = new List<Hero.Type>();
    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach(delegate(Hero h)
        {
            if (heroType.Exists(delegate(Hero.Type item)
            {
                return item == h.type;
            }) && IsConfirmTarget(target, h))
                collaterals.Add(h);
        });
        return collaterals;
    }
}
