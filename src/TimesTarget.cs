/*
 * Hits the target once and counts each hit on a LimitTimes effect, which the first hit attaches
 * with this hero's tplID and maxTimes. IsLegalTarget then asks that effect whether this hero may
 * still attack. It excludes Summoned heroes unless isEnabledWithSummoned is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimesTarget : ActionTarget
{
    public bool isEnabledWithSummoned = false;
    public int maxTimes = 1;
    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> results = new List<Hero>();
        // An Unreachable target gets no hit and adds no count.
        if (target.GetComponent<Unreachable>() == null)
        {
            results.Add(target);
            LimitTimes lf = target.GetComponent<LimitTimes>();
            if (lf == null)
            {
                lf = target.AddEffect<LimitTimes>();
                lf.tplID = mHero.dynamicData.tplID;
                lf.maxCount = maxTimes;
            }
            lf.count++;
        }
        return results;
    }

    public override bool IsLegalTarget(Hero target)
    {
        if (!isEnabledWithSummoned && target.GetComponent<Summoned>() != null)
            return false;
        LimitTimes lf = target.GetComponent<LimitTimes>();
        if (lf == null || lf.IsLegalAttacker(mHero))
            return base.IsLegalTarget(target);
        return false;
    }
}
