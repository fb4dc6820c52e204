using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  锁链攻击
/// </summary>
public class ChainTarget : ActionTarget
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
    /// Builds a chain from the preferred target by hopping each time to the confirmed hero nearest
    /// the last link, up to chainedNumber heroes. With canBack set, the hero just left rejoins the
    /// pool, so the chain can bounce back and forth.
    /// </summary>
    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        collaterals.Add( target );
        Hero old = target;
        Hero newHero = null;
        float minDist = float.MaxValue;

        List<Hero> optHeros = Hero.allHeros.FindAll( h => IsConfirmTarget(target, h) && h != target );

        // Starts at 1 because the target already fills the first slot.
        for ( int i = 1 ; i < chainedNumber ; i ++ )
        {
            foreach ( Hero h in optHeros )
            {
                // Distance is measured from the latest link, not from the original target, so each
                // hop is relative to the previous one.
                float dist = Vector3.Distance( h.FXPosition, old.FXPosition );
                if ( dist < minDist )
                {
                    newHero = h;
                    minDist = dist;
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
                // The best distance is reset so the next hop is searched from the new link.
                minDist = float.MaxValue;
            }
            else
            {
                break;
            }
        }
        return collaterals;
    }
}
