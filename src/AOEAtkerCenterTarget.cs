/*
 * Collects, as collateral, heroes whose x position is within radius of the acting hero's own x,
 * with the edge included. Each one must pass IsConfirmTarget against the preferred target, and y
 * and z depth are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class AOEAtkerCenterTarget : ActionTarget
{
    /// <summary>
    /// 以英雄为中心，攻击英雄半径为R方圆内的敌方英雄。
    /// 注，如果这个范围内有友方的英雄，会播放受击特效。
    /// </summary>
    public int radius = 200;

    private float _radius
    {
        get
        {
            // The value is stored in hundredths of a unit: the default 200 becomes a 2.0 unit
            // half-width.
            return radius * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach( h => {
            if ( Mathf.Abs( h.transform.position.x - mHero.transform.position.x ) <= _radius )
            {
                if ( IsConfirmTarget( target, h ) )
                {
                    collaterals.Add( h );
                }
            }
        } );

        return collaterals;
    }
}
