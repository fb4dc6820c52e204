/*
 * Collects heroes whose x is strictly within radius of the preferred target's x, so the area
 * follows the target rather than the caster. Each candidate still has to pass IsConfirmTarget.
 */
using UnityEngine;
using System.Collections.Generic;

public class AOETarget : ActionTarget
{
    /// <summary>
    /// AOE（此AOE受击者以目标英雄为中心圆，攻击英雄半径R的方圆，和英雄类型、敌军还是友军约束无关）
    /// </summary>
    public int radius = 200;

    private float _radius
    {
        get
        {
            // With 200 hundredths, the band spans 2.0 units on each side of the target.
            return radius * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach( h => {
            if ( Mathf.Abs( h.transform.position.x - target.transform.position.x ) < _radius )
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
