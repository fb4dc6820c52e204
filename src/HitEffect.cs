/*
 * Base component for effects that a hero action applies to its targets. Apply is the entry point:
 * it drops a null target, then either adds the hit FX and calls the subclass's _Apply at once, or,
 * when delay is set, waits in a coroutine first. Subclasses override _Apply and IsApplicable, and
 * they share helpers for the miss roll, immunity-armor checks and property modifiers. The owning
 * HeroAction is found on the same GameObject and cached, and the hero is taken from it.
 */
using JZWLEngine;
using JZWLEngine.Managers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract partial class HitEffect : MonoBehaviour
{
	public UnityEngine.GameObject unitHitFX;
	public int delay;
    public EffectPos hitFxPos = EffectPos.Bottom;

    private HeroAction _mHeroAction;
    private Hero _mHero;

    /// <summary>
    /// delay is in hundredths of a second: 50 gives 0.5 s.
    /// </summary>
    private float _delay
    {
        get
        {
            return this.delay * 0.01f;
        }
    }

    protected HeroAction mHeroAction
    {
        get
        {
            if (this._mHeroAction == null)
            {
                this._mHeroAction = base.GetComponent<HeroAction>();
            }
            return this._mHeroAction;
        }
    }

    protected Hero mHero
    {
        get
        {
            if (this._mHero == null)
            {
                this._mHero = this.mHeroAction.mHero;
            }
            return this._mHero;
        }
    }

    protected virtual void OnDestroy()
    {
        // Tells the owning hero that an effect is gone, but not while the engine is quitting.
        if (!JZWLBaseEngine.isQuitting && this.mHero != null)
        {
            this.mHero.EffectEvent();
        }
        this._mHeroAction = null;
        this._mHero = null;
        this.unitHitFX = null;
    }

    public void Apply(Hero attacker, Hero target, int discount)
    {
        if (target == null)
        {
            return;
        }
        if (this.delay > 0)
        {
            base.StartCoroutine(this._DelayApply(attacker, target, discount));
        }
        else
        {
            if (this.unitHitFX != null)
            {
                target.AddHeroFX(this.unitHitFX, this.hitFxPos, false, attacker, true);
            }
            this._Apply(attacker, target, discount);
        }
    }
    protected bool IsImunityArmor(Hero target, bool isMagic = true)
    {
        bool rst = false;
        ImunityArmor[] armors = target.GetComponents<ImunityArmor>();
        foreach (ImunityArmor m in armors)
        {
            // The target is immune if any ImunityArmor component reports immunity; with no such
            // component the result is false.
            rst = rst || m.IsImunity(isMagic);
        }
        return rst;
    }

    private IEnumerator _DelayApply(Hero attacker, Hero target, int discount)
    {
        yield return base.StartCoroutine(WaitForSuperAction.Do(this._delay));
        if (this.unitHitFX != null)
        {
            target.AddHeroFX(this.unitHitFX, this.hitFxPos, false, attacker, true);
        }
        // After the wait the hit FX still plays, but _Apply is skipped if the attacker died in the
        // meantime.
        if (attacker.state != Hero.State.Dead)
        {
            this._Apply(attacker, target, discount);
        }
    }

    protected virtual void _Apply(Hero attacker, Hero target, int discount)
    {
    }

    /// <summary>
    /// 如果MISS则飘字
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    protected bool _CheckMiss(Hero target)
    {
        int val = 0;
        switch (mHeroAction.skillPos)
        {
            case HeroAction.SkillPos.Skill_3:
                val = target.dynamicData.levelIndex - mHeroAction.levelIndex - SKILL_3_ADDITION;
                break;
            case HeroAction.SkillPos.Skill_4:
                val = target.dynamicData.levelIndex - mHeroAction.levelIndex - SKILL_4_ADDITION;
                break;
            case HeroAction.SkillPos.None:
            case HeroAction.SkillPos.Skill_1:
            case HeroAction.SkillPos.Skill_2:
                val = target.dynamicData.levelIndex - mHeroAction.levelIndex;
                break;
        }
        // Target level minus action level, lowered by 20 for skill 3 and by 40 for skill 4, sets
        // the hit chance. A gap of 10 gives 1000 / 20 = 50, so a roll below 50 misses. A gap of 0
        // or less keeps 100, which needs a roll below 0 to miss.
        int rst = 100;
        if (val > 0)
        {
            rst = 1000 / (val + 10);
        }
        if (mHero.Random(0, 100) < 100 - rst)
        {
            FloatText.Show(target, FloatTextType.Good, OTManager.Get("floating_text_miss"));
            return true;
        }

        return false;
    }

    public virtual bool IsApplicable(Hero attacker, Hero target)
    {
        return target.state != Hero.State.Dead;
    }

    private const int SKILL_3_ADDITION = 20;
    private const int SKILL_4_ADDITION = 40;
    public int Change(HeroProperty property, int value)
    {
        ActionPropertyEffect[] comps = GetComponents<ActionPropertyEffect>();
        foreach (ActionPropertyEffect comp in comps)
        {
            // Each ActionPropertyEffect on this object transforms the value in turn, taking the
            // previous one's result.
            value = comp.Change(property, value);
        }
        return value;
    }
}
