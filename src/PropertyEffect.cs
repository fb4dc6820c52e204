/*
 * Additive hero property modifiers. HeroPropertyData is a serializable config row.
 * AllHeroPropertyEffect registers itself in a static per-property table so its bonus can apply to
 * heroes that its LegalTargetType accepts, and it outlives order end. HeroPropertyEffect changes
 * only its own hero and can be timed. It can end on order end or on the hero's or actor's death,
 * and it merges duplicates from the same actor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class HeroPropertyData
{
    public EffectPos fxPos;
    public GameObject fx;
    public HeroProperty property;
    /// <summary>
    /// 基础加成
    /// </summary>
    public int baseValue;
    /// <summary>
    /// 根据等級 加成
    /// </summary>
    public int deltaByLv;
}
public class AllHeroPropertyEffect : HeroEffect
{
    /// <summary>
    /// Shared by all instances and keyed by property; a list is created on first use, and entries
    /// are removed in OnDestroy while empty lists stay.
    /// </summary>
    public static Dictionary<HeroProperty, List<AllHeroPropertyEffect>> allEffects = new Dictionary<HeroProperty, List<AllHeroPropertyEffect>>();

    public GameObject fx;
    public HeroProperty property;
    public int value;
    public LegalTargetType legalTargetType;

    protected void Start()
    {
        base.Start();
        // Cleared before AddPersistentFX so the fx is also created to outlive order end.
        _isDestroyWhenOrderOver = false;
        if (!allEffects.ContainsKey(property))
        {
            allEffects.Add(property, new List<AllHeroPropertyEffect>());
        }
        allEffects[property].Add(this);
        AddPersistentFX(fx);
    }
    protected void OnDestroy()
    {
        if (allEffects.ContainsKey(property))
        {
            allEffects[property].Remove(this);
        }
        base.OnDestroy();
    }
    /// <param name="target">是谁受影响，用于判定</param>
    public int Change(HeroProperty property, int value, Hero target)
    {
        // Adds value only when the property matches and legalTargetType accepts target relative to
        // mHero; for example value 5 on an input of 100 gives 105.
        if (property == this.property && allEffects.ContainsKey(property) 
            && legalTargetType.IsLegal(mHero, target)
            )
        {
            return value + this.value;
        }
        return value;
    }
    public float Change(HeroProperty property, float value, Hero target)
    {
        if (property == this.property && allEffects.ContainsKey(property)
            && legalTargetType.IsLegal(mHero, target)
            )
        {
            // The int bonus is added to float values too; for example 1.5 plus 2 gives 3.5.
            return value + this.value;
        }
        return value;
    }
}
public class HeroPropertyEffect : HeroEffect
{
    public Hero actor;
    /// <summary>
    /// A value of 0 or less means no timer, so the default -1 leaves the effect untimed.
    /// </summary>
    public float lifeTime = -1.0f;
    public bool isOneTurn = true;
    public bool canOverlap;
    public GameObject fx;
    public HeroProperty property;
    public int value;
    public bool isDestroyWhenHeroDie;
    public bool isDestroyWhenActorDie;

    /// <summary>
    /// Kept so a merging newcomer can extend this effect's running timer.
    /// </summary>
    WaitForSuperAction _waiter;

    protected void Start()
    {
        base.Start();
        // Copies the public settings into the base flags before AddPersistentFX reads
        // _isDestroyWhenOrderOver.
        _isDestroyWhenHeroDie = isDestroyWhenHeroDie;
        _isDestroyWhenOrderOver = isOneTurn;
        // A duplicate needs the same non-null actor and property, with neither side overlappable;
        // the newcomer then removes itself. If both are timed, the newcomer's lifeTime is added,
        // so an existing 3 plus a new 2 sets the shared timer to 5. An untimed existing effect is
        // not extended.
        var pes = new List<HeroPropertyEffect>(GetComponents<HeroPropertyEffect>());
        foreach (var pe in pes)
        {
            if (pe != this &&
                actor != null && pe.actor == actor &&
                pe.property == property &&
                !pe.canOverlap &&
                !canOverlap)
            {
                if (lifeTime > 0 && pe._waiter != null)
                {
                    pe.lifeTime += lifeTime;
                    pe._waiter.lifeTime = pe.lifeTime;
                }
                Destroy(this);
                return;
            }
        }
        if (lifeTime > 0)
        {
            _waiter = new WaitForSuperAction();
            _waiter.lifeTime = lifeTime;
            StartCoroutine(_Dispose(_waiter));
        }
        AddPersistentFX(fx);
        if (actor != null)
        {
            // Unsubscribed in OnDestroy; the handler reacts only when isDestroyWhenActorDie is
            // set.
            actor.die += actor_die;
        }
    }
    void actor_die()
    {
        if (isDestroyWhenActorDie)
        {
            Destroy(this);
        }
    }
    IEnumerator _Dispose(WaitForSuperAction waiter)
    {
        yield return StartCoroutine(waiter.Do());
        Destroy(this);
    }
    public int Change(HeroProperty property, int value)
    {
        if (this.property == property)
        {
            return value + this.value;
        }
        return value;
    }
    public float Change(HeroProperty property, float value)
    {
        if (this.property == property)
        {
            return value + this.value;
        }
        return value;
    }
    protected void OnDestroy()
    {
        if (actor != null)
        {
            actor.die -= actor_die;
        }
        actor = null;
        base.OnDestroy();
    }
}
