/*
 * Base for pooled effects bound to a HeroAction. Assigning mHeroAction unsubscribes from the old
 * action's hero death, the static pause events and the DotaProxy order-over and quit events, then
 * runs the clear hooks. It then subscribes for the new value and runs the reset hooks. Update
 * calls _OnUpdate only while an action is set and the effect is not paused. Hero death, the end of
 * the current order and quitting each recycle the object unless _isHeroObject is true.
 */
using UnityEngine;
using System;
using PureMVC.Patterns;

/// <summary>
/// 当HeroAction清除时，特效消失
/// </summary>
public class MoveEffect : Repeater {

    /// <summary>
    /// Subclasses return true to keep the die, order-over and quit callbacks from recycling the
    /// game object.
    /// </summary>
    protected virtual bool _isHeroObject{
		get{
			return false;
		}
	}

    /// <summary>
    /// 被附着的hero
    /// </summary>
    HeroAction _mHeroAction;

    /// <summary>
    /// 是否被产生此特效的英雄暂停
    /// </summary>
    bool _isPause = false;

    
    #region public property

	protected DotaProxy _dotaProxy{
        // Looks up the proxy through the PureMVC facade on every access.
        get{ return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;}
	}

    public HeroAction mHeroAction {
        get { return _mHeroAction; }
        set
        {
            // Old subscriptions are removed before new ones are added, so handlers never double
            // up, even when the same action is assigned twice.
            if (_mHeroAction != null)
            {
                _mHeroAction.mHero.die -= mHero_die;
                HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
                HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
                _dotaProxy.onCurrentOrderOver -=_dotaProxy_onCurrentOrderOver;
                _dotaProxy.onQuit -=_dotaProxy_onQuit;

                _OnHeroActionClear();
                if (onHeroActionClearHandler != null)
                    onHeroActionClearHandler();
            }
            _mHeroAction = value;

            if (_mHeroAction != null)
            {
                _mHeroAction.mHero.die += mHero_die;
                HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
                HeroAction.afterAnyPause += HeroAction_afterAnyPause;
                _dotaProxy.onCurrentOrderOver +=_dotaProxy_onCurrentOrderOver;
                _dotaProxy.onQuit +=_dotaProxy_onQuit;

                _OnHeroActionReset();
                if (onHeroActionResetHandler != null)
                    onHeroActionResetHandler();
            }
        }
    }

    public bool isPause { get { return _isPause; } }
    #endregion

    #region protected method

    /// <summary>
    /// vfx与hero解除绑定时要执行的函数。如果不是非常需要，请设置为 virtual。需写为protected
    /// </summary>
    protected virtual void _OnHeroActionClear() { }

    /// <summary>
    /// HeroSearch绑定时要执行的函数。如果不是非常需要，请设置为 virtual
    /// </summary>
    protected virtual void _OnHeroActionReset() { }

    #endregion

    #region callback
    

    void _dotaProxy_onCurrentOrderOver()
    {
        if (!_isHeroObject && gameObject != null)
        {
            Pool.Recycle(gameObject);
        }
    }

    void _dotaProxy_onQuit()
    {
        if (!_isHeroObject && gameObject != null)
        {
            Pool.Recycle(gameObject);
        }
    }

    void mHero_die()
    {
        if (!_isHeroObject && gameObject != null)
        {
            Pool.Recycle(gameObject);
        }
    }

    /// <summary>
    /// 英雄暂停结束
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="targets"></param>
    protected virtual void HeroAction_afterAnyPause(Hero attacker, System.Collections.Generic.List<Hero> targets, HeroAction action)
    {
        // Stays paused while any pause is still active.
        if (HeroAction.isAnyPausing)
            return;
        _isPause = false;
    }

    /// <summary>
    /// 英雄暂停开始
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="targets"></param>
    protected virtual void HeroAction_beforeAnyPause(Hero attacker, System.Collections.Generic.List<Hero> targets, HeroAction action)
    {
        // The effect is not paused when its own action is the one pausing, or when that action is
        // a super action on the attacker's team.
        if (mHeroAction.isPausing)
            return;

        if (mHeroAction.isSuperAction && mHeroAction.mHero.realTeamID == attacker.realTeamID)
            return;

        _isPause = true;
    }
    #endregion
    #region event
    
    public event Action onHeroActionResetHandler;
    public event Action onHeroActionClearHandler;

    #endregion

    /// <summary>
    /// Clearing mHeroAction first drops all subscriptions and fires the clear event, and only then
    /// are the event lists emptied.
    /// </summary>
    protected override void _Dispose()
    {
        mHeroAction = null;
        onHeroActionResetHandler = null;
        onHeroActionClearHandler = null;
    }

    void Update()
    {
        if (_isPause || mHeroAction == null)
            return;
        _OnUpdate();
    }

    /// <summary>
    /// 需写为protected
    /// </summary>
    protected virtual void _OnUpdate()
    {
        
    }
}
