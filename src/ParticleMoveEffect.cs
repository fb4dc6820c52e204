/*
 * Pauses and resumes this object's particle systems in step with hero pauses. It listens to the
 * sibling MoveEffect's reset and clear events, so it is subscribed to HeroAction's static pause
 * events only while an action is bound. It uses the same skip rules as MoveEffect: no pause when
 * its own action is the one pausing, or when that action is a super action of the attacker's team.
 * Resuming waits until no pause remains.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效基类；在特效结束时，自动回收。需要添加MoveEffect脚本
/// </summary>
[RequireComponent(typeof(MoveEffect))]
public class ParticleMoveEffect : Repeater
{

    private MoveEffect _mover;

    void Awake()
    {
        // RequireComponent normally supplies the MoveEffect; the null branch only logs an error.
        _mover = GetComponent<MoveEffect>();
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




    void _mover_onHeroActionClearHandler()
    {
        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
    }

    void _mover_onHeroActionResetHandler()
    {
        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
    }


    /// <summary>
    /// 英雄暂停结束
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="targets"></param>
    void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (HeroAction.isAnyPausing)
            return;
        // When the root has its own particle system, Play(true) resumes it together with its
        // children; otherwise each paused child system is resumed on its own.
        if (particleSystem != null)
        {
            if (particleSystem.isPaused)
            {
                particleSystem.Play(true);
            }
        }
        else
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
            {
                if (ps.isPaused)
                {
                    ps.Play(true);
                }
            }
        }
    }

    /// <summary>
    /// 英雄暂停开始
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="targets"></param>
    void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (_mover.mHeroAction.isPausing)
            return;

        if (_mover.mHeroAction.isSuperAction && _mover.mHeroAction.mHero.realTeamID == attacker.realTeamID)
            return;
        // The same split as resuming: the root system is paused with its children if present,
        // otherwise each playing child system is paused separately.
        if (particleSystem != null)
        {
            if (particleSystem.isPlaying)
            {
                particleSystem.Pause(true);
            }
        }
        else
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
            {
                if (ps.isPlaying)
                {
                    ps.Pause();
                }
            }
        }
    }
}
