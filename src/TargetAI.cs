/*
 * Base for strategies that pick a preferred hero from the action's legal targets. Both public
 * methods fetch the list from the HeroAction on this GameObject and pass it to the subclass
 * override. mHero reads through the cached _mHeroAction, so it stays null until mHeroAction has
 * been read once; the public methods do that first.
 */
using UnityEngine;

public abstract class TargetAI : MonoBehaviour
{
    public bool useLegalAI;
    public LegalTargetType legalAI;

    private HeroAction _mHeroAction;

    protected abstract Hero GetPreferredTarget(System.Collections.Generic.List<Hero> legalTargets);

    protected HeroAction mHeroAction
    {
        get
        {
            if (_mHeroAction == null)
            {
                _mHeroAction = GetComponent<HeroAction>();
            }
            return _mHeroAction;
        }
    }

    protected Hero mHero
    {
        get
        {
            return _mHeroAction != null ? _mHeroAction.mHero : null;
        }
    }

    /// <summary>
    /// 得到首选目标。
    /// </summary>
    /// <returns>The preferred target.</returns>
    public Hero GetPreferredTarget()
    {
        System.Collections.Generic.List<Hero> legalTargets = mHeroAction.GetAllLegalTargets();
        // The override is only called with a non-empty list here.
        return legalTargets.Count > 0 ? GetPreferredTarget(legalTargets) : null;
    }

    /// <summary>
    /// 得到首选的多个目标。
    /// </summary>
    /// <returns>The preferred targets.</returns>
    /// <param name="count">Count.</param>
    /// <param name="canSameHero">If set to <c>true</c> can same hero.</param>
    public System.Collections.Generic.List<Hero> GetPreferredTargets(int count, bool canSameHero)
    {
        // A count below 1 is only logged. The loop then never runs, and the no-target message
        // below is logged as well.
        if (count < 1)
        {
            JZLog.LogError("错误：获取目标数量必须大于0");
        }

        System.Collections.Generic.List<Hero> targets = new System.Collections.Generic.List<Hero>();
        System.Collections.Generic.List<Hero> legalTargets = mHeroAction.GetAllLegalTargets();

        // The override is called again on the same list each pass. With canSameHero set, a fixed
        // strategy returns the same hero every time: count 3 with SickestTarget gives that hero
        // three times.
        for (int index = 0; index < count; index++)
        {
            // Stops early once every candidate has been taken.
            if (legalTargets.Count <= 0)
            {
                break;
            }
            Hero target = GetPreferredTarget(legalTargets);
            if (target != null)
            {
                targets.Add(target);
            }
            if (!canSameHero)
            {
                // Removing the pick lets the next pass choose the next best one. A null pick
                // removes nothing, and the loop still runs its remaining passes.
                legalTargets.Remove(target);
            }
        }

        if (targets.Count < 1)
        {
			JZLog.Log ("未获取到攻击目标: Action(" + mHeroAction 
				+ "), ID(" + mHero.dynamicData.id + "), TplID(" + mHero.dynamicData.tplID + ")");
        }
        return targets;
    }

    protected virtual void OnDestroy()
    {
        _mHeroAction = null;
    }
}
