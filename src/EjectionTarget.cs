using UnityEngine;
using System.Collections.Generic;

public class EjectionTarget : ActionTarget
{
    /// <summary>
    ///  目标数量。
    /// </summary>
    public int ejectionTargetNumber = 4;

    /// <summary>
    /// 允许的跳跃最大距离。
    /// </summary>
    public float maxDistance = 100;

    /// <summary>
    /// Bounces from the preferred target to the nearest unvisited confirmed hero within maxDistance
    /// of the previous hop. If no fresh hero is in range but the list already holds at least two
    /// heroes, it appends a hero from the list again, so the result can contain repeats. Unlike the
    /// hundredth-scaled fields elsewhere, maxDistance is compared directly with the world-space
    /// distance between FX positions.
    /// </summary>
    protected override List<Hero> _GetCollaterals( Hero target )
    {
        List<Hero> collaterals = new List<Hero>();
        collaterals.Add( target );
        Hero old = target;
        Hero newHero = null;

        List<Hero> optHeros = Hero.allHeros.FindAll( h => IsConfirmTarget( target, h ) && h != target );

        // Starts at 0, unlike the chain targets, so the target plus up to ejectionTargetNumber
        // hops can come back: 4 gives up to 5 entries.
        for ( int i = 0 ; i < ejectionTargetNumber ; i++ )
        {
            // Starting the best distance at maxDistance means a hero farther away than that is
            // never picked.
            float minDist = maxDistance;
            foreach ( Hero h in optHeros )
            {
                float dist = Vector3.Distance( h.FXPosition, old.FXPosition );
                // With <=, a later hero at an equal distance replaces the earlier one, so on ties
                // the last hero in pool order wins.
                if ( dist <= minDist )    // 为了能覆盖多个目标。
                {
                    newHero = h;
                    minDist = dist;
                }
            }

            if ( newHero != null )
            {
                // Removing the pick stops a fresh jump from ever landing on it again.
                optHeros.Remove( newHero );
                collaterals.Add( newHero );

                old = newHero;
                newHero = null;
            }
            else if ( collaterals.Count >= 2 )
            {
                // 没有找到符合条件的目标，则从已选目标中再找一个目标。
                minDist = float.MaxValue;
                foreach ( Hero h in collaterals )
                {
                    if ( h != old )
                    {
                        float dist = Vector3.Distance( h.FXPosition, old.FXPosition );
                        if ( dist < float.MaxValue )
                        {
                            minDist = dist;
                            newHero = h;
                        }
                    }
                }

                if ( newHero != null )
                {
                    collaterals.Add( newHero );
                }
                else
                {
                    Debug.LogError( "Find ejection target error !!!!!" );
                }
            }
            else
            {
                // Only the target is in the list and nothing is in range, so the bounce stops.
                break;
            }
        }
        return collaterals;
    }
}
