/*
 * Freezes and resumes the animation of a moving effect while any hero action is paused. On Awake
 * it hooks the sibling MoveEffect's reset and clear events. Reset subscribes to the static
 * HeroAction.beforeAnyPause and afterAnyPause events and clear unsubscribes, so the pause handlers
 * run only between those two calls. Before a pause it disables the Animator and legacy Animation
 * on this object, or on all children when this object has none; after a pause it re-enables them
 * the same way.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

/// <summary>
/// 子弹动画控制,目前适用于电影影片子弹
/// </summary>
[RequireComponent(typeof(MoveEffect))]
public class AnimatorMoveEffect : Repeater
{
    private MoveEffect _mover;

    protected DotaProxy _dotaProxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        }
    }

    private void Awake()
    {
        _mover = GetComponent<MoveEffect>();
        // Without a MoveEffect the pause events are never hooked, so the animation never freezes;
        // the error log is the only sign of this.
        if (_mover != null)
        {
            _mover.onHeroActionResetHandler += _mover_onHeroActionResetHandler;
            _mover.onHeroActionClearHandler += _mover_onHeroActionClearHandler;
        }
        else
        {
            Debug.LogError(gameObject.name + " 未绑定MoveEffect脚本");
        }
    }

    private void _mover_onHeroActionClearHandler()
    {
        HeroAction.beforeAnyPause -= this.HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= this.HeroAction_afterAnyPause;
    }

    private void _mover_onHeroActionResetHandler()
    {
        HeroAction.beforeAnyPause += this.HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += this.HeroAction_afterAnyPause;
    }
    
    private void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Pauses can overlap, so resuming waits until the static flag shows that no pause is still
        // active.
        if (HeroAction.isAnyPausing)
        {
            return;
        }

        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = true;
        }
        else
        {
            Animator[] all_interfaces = GetComponentsInChildren<Animator>();
            foreach (Animator ai in all_interfaces)
            {
                ai.enabled = true;
            }
        }
        if (this.animation != null)
        {
            this.animation.enabled = true;
        }
        else
        {
            Animation[] all_animations = GetComponentsInChildren<Animation>();
            foreach (Animation a in all_animations)
            {
                a.enabled = true;
            }
        }
    }
    
    private void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // If this effect's own action is already pausing, its animators are left running.
        if (_mover.mHeroAction.isPausing)
        {
            return;
        }

        // A super action does not freeze effects of its own side: when the owning action is a
        // super action and the pausing attacker has the same realTeamID as its hero, nothing is
        // disabled.
        if (_mover.mHeroAction.isSuperAction)
        {
            if (_mover.mHeroAction.mHero.realTeamID == attacker.realTeamID)
            {
                return;
            }
        }

        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = false;
        }
        else
        {
            Animator[] all_interfaces = GetComponentsInChildren<Animator>();
            foreach (Animator ai in all_interfaces)
            {
                ai.enabled = false;
            }
        }

        if (this.animation != null)
        {
            this.animation.enabled = false;
        }
        else
        {
            Animation[] all_animations = GetComponentsInChildren<Animation>();
            foreach (Animation a in all_animations)
            {
                a.enabled = false;
            }
        }
    }
}
