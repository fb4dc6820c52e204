/*
 * Selects confirmed heroes on an x-axis segment that starts at the acting hero and runs distance
 * ahead in its facing direction. Both ends are included, so a hero at the caster's exact x also
 * counts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  范围为距离的目标对象选取。
/// </summary>
public class DistanceTarget : ActionTarget
{
    /// <summary>
    /// 范围距离D
    /// 按照英雄位置的x轴位置往朝向方向的延长线上的一条线段，线段的常度为D的线段长度。注意：此特效会受到英雄种族和敌军还是友军约束。
    /// </summary>
    public int distance = 100; // 攻击距离

    private float _distance
    {
        get
        {
            return distance * 0.01f;
        }
    }

    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        Hero.allHeros.ForEach( h => {
            // For example, a caster at x=2.0 with distance 100 accepts x in [2.0, 3.0] when facing
            // right, and x in [1.0, 2.0] when facing left.
            if ( ( mHero.isFacingRight && h.transform.position.x >= mHero.transform.position.x && h.transform.position.x <= mHero.transform.position.x + _distance )
                || ( !mHero.isFacingRight && h.transform.position.x <= mHero.transform.position.x && h.transform.position.x >= mHero.transform.position.x - _distance ) )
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
