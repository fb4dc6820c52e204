/*
 * Centres an area on a point placed distance ahead of the acting hero in its facing direction. It
 * keeps heroes whose x is strictly within radius of that point and who pass IsConfirmTarget.
 */
using UnityEngine;
using System.Collections.Generic;

public class AOEFixDistanceTarget : ActionTarget
{
    /// <summary>
    /// 以英雄朝向的固定距离D的点为中心，攻击英雄半径为R方圆内的敌方英雄
    /// </summary>
    public int radius = 200;
    public int distance = 400;

    private float _radius
    {
        get
        {
            return radius * 0.01f;
        }
    }

    private float _distance
    {
        get
        {
            return distance * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals( Hero target )
    {
        /* 固定中心点的X坐标 */
        float fixX = mHero.transform.position.x;
        // For example, a hero at x=1.0 facing left with distance 400 puts the centre at 1.0 - 4.0
        // = -3.0, so radius 200 covers x between -5.0 and -1.0.
        fixX += _distance * ( mHero.isFacingRight ? 1 : -1 );

        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach( h => {
            if ( Mathf.Abs( h.transform.position.x - fixX ) < _radius )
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
