/*
 * Fills the result with count heroes drawn by index from mHero.Random over all confirmed
 * candidates. The same hero can appear several times.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  随机数量的目标。 
/// </summary>
public class CountTarget : ActionTarget
{
    /// <summary>
    /// 目标数
    /// </summary>
    public int count = 10;	// 目标数量

    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        List<Hero> optHeros = Hero.allHeros.FindAll( h => IsConfirmTarget( target, h ) );
        // With no candidates the result stays empty instead of indexing an empty list.
        if ( optHeros.Count > 0 )
        {
            for ( int i = 0 ; i < count ; i ++ )
            {
                collaterals.Add( optHeros[mHero.Random( 0, optHeros.Count )] );
            }
        }
        return collaterals;
    }
}
