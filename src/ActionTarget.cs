/*
 * Base for components that widen a chosen target into the list of heroes an action also hits. The
 * owning Hero is read from the parent transform and cached. Subclasses implement _GetCollaterals,
 * which is reached through GetCollaterals. Both legality checks reject any hero that carries an
 * Unreachable component.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ActionTarget : MonoBehaviour
{
    public LegalTargetType legalTargetType;
    public int hitInterval = 10;

    private Hero _mHero;

    public float mHitInterval
    {
        get
        {
            // Stored in hundredths: the default 10 yields 0.1.
            return hitInterval * 0.01f;
        }
    }

    public Hero mHero
    {
        get
        {
            if ( _mHero == null )
            {
                // The Hero is looked up one level up, so this object needs a parent transform.
                _mHero = transform.parent.GetComponent<Hero>();
            }
            return _mHero;
        }
    }
    /// <summary>
    /// 目标是否合法。
    /// （不合法是指虽然满足一部分条件，但不满足目标的全部条件。如：目标英雄的状态符合，但不是目标英雄的种族。）
    /// </summary>
    /// <returns><c>true</c>, if legal target was ised, <c>false</c> otherwise.</returns>
    /// <param name="target">Target.</param>
    public virtual bool IsLegalTarget( Hero target )
    {
        return legalTargetType.IsLegal( mHero, target )
                && target.GetComponent<Unreachable>() == null;
    }

    public virtual bool IsConfirmTarget( Hero preferredTarget, Hero target )
    {
        // Unlike IsLegal, this compares side against the preferred target's realTeamID instead of
        // the caster's team.
        return legalTargetType.IsLegalByPreferredTarget( mHero, preferredTarget, target )
                && target.GetComponent<Unreachable>() == null;
    }

    /// <summary>
    /// 获取衍生目标。
    /// </summary>
    /// <returns>The collaterals.</returns>
    /// <param name="target">Target.</param>
    public List<Hero> GetCollaterals( Hero target )
    {
        return _GetCollaterals( target );
    }

    /// <summary>
    /// 目标对象。
    /// </summary>
    /// <returns>The target.</returns>
    /// <param name="target">Target.</param>
    protected abstract List<Hero> _GetCollaterals( Hero target );

    protected virtual void OnDestroy()
    {
        _mHero = null;
    }
}
