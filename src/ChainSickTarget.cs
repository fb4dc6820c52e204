using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  血量链攻击
/// </summary>
public class ChainSickTarget : ActionTarget
{
    /// <summary>
    ///  锁链次数
    /// </summary>
    public int chainedNumber = 3;

    /// <summary>
    /// 是否能返回，如果能返回，那么就可能出现回环。
    /// </summary>
    public bool canBack;

    /// <summary>
    /// Builds a chain that starts at the preferred target and repeatedly adds the remaining
    /// confirmed hero with the lowest health. The chain holds at most chainedNumber heroes in all.
    /// With canBack set, each hero left behind rejoins the pool, so a later hop can return to it.
    /// </summary>
    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        collaterals.Add( target );
        Hero old = target;
        Hero newHero = null;
        int minHealth = int.MaxValue;

        // The pool is built once, relative to the preferred target. The target itself is excluded,
        // so the first hop moves to another hero.
        List<Hero> optHeros = Hero.allHeros.FindAll( h => IsConfirmTarget(target, h) && h != target );

        // Starts at 1 because the target fills the first slot, so chainedNumber 3 gives at most 3
        // heroes.
        for ( int i = 1 ; i < chainedNumber ; i ++ )
        {
            foreach ( Hero h in optHeros )
            {
                // With the strict comparison, the earliest hero in pool order wins a health tie.
                if ( h.health < minHealth )
                {
                    newHero = h;
                    minHealth = h.health;
                }
            }

            if ( newHero != null )
            {
                optHeros.Remove( newHero );
                if ( canBack )
                {
                    optHeros.Add( old );
                }
                collaterals.Add( newHero );

                old = newHero;
                newHero = null;
                minHealth = int.MaxValue;
            }
            else
            {
                // An empty pool ends the chain early.
                break;
            }
        }
        return collaterals;
    }
}
