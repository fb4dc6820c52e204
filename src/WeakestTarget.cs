using UnityEngine;
using System.Collections.Generic;

public class WeakestTarget : TargetAI
{
    /// <summary>
    /// Returns the legal target with the lowest non-zero attack. Zero-attack heroes are set aside
    /// and used, chosen through mHero.Random, only when no other hero qualifies.
    /// </summary>
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float minAttack = float.PositiveInfinity;
        List<Hero> zeroAttackHeros = new List<Hero>();
        foreach (Hero h in legalTargets)
        {
            // For example, attacks 0, 5 and 3 give the hero with 3, while attacks 0 and 0 give one
            // of the two zero-attack heroes.
            if (h.attack == 0)
            {
                zeroAttackHeros.Add(h);
            }
            else
            {
                if (h.attack < minAttack)
                {
                    minAttack = h.attack;
                    target = h;
                }
            }
        }

        if (target == null && zeroAttackHeros.Count > 0)
        {
            target = zeroAttackHeros[mHero.Random(0, zeroAttackHeros.Count)];
        }

        return target;
    }
}
