/*
 * Base for effects that act again and again over a span of time, plus three ticking effects built
 * on it. Start attaches the persistent fx and launches a coroutine. Every interval, that coroutine
 * raises occur and calls the subclass's _DoEffect until the accumulated time reaches time, then
 * destroys the component. OnCure heals living heroes, and OnFire and OnFrozen change health by
 * their damage. OnFire also tints the skeleton and keeps only the newest OnFire on an object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 持续性效果(如火毒)
/// </summary>
public abstract class DurationEffect : HeroEffect
{
    public float interval = 0.2f;
    public float time = 1.0f;

    public GameObject fx;

    float _time;
    protected void Start()
    {
        base.Start();
        AddPersistentFX(fx);
        StartCoroutine(_OnDurationEffect());
    }
    /// <summary>
    /// _time counts up from 0 and the first tick runs at once, so the defaults (interval 0.2, time
    /// 1.0) give about five ticks; float accumulation can shift the count by one. interval must be
    /// positive, or _time never grows and the loop does not end.
    /// </summary>
    IEnumerator _OnDurationEffect()
    {
        while (_time < time)
        {
            Occur();
            _DoEffect();
            _time += interval;
            yield return StartCoroutine(WaitForSuperAction.Do(interval));
        }
        Destroy(this);
    }
    protected void OnDestroy()
    {
        base.OnDestroy();
        fx = null;
    }
    protected abstract void _DoEffect();
}

public class OnCure : DurationEffect
{
    public int cure = 10;

    protected override void _DoEffect()
    {
        if (mHero.state != Hero.State.Dead)
        {
            mHero.health += cure;
            mHero.ShowAddHealth(cure);
        }
    }
}
public class OnFire : DurationEffect
{
    public Hero actor;
    public int damage = 10;
    public Color color;

    /// <summary>
    /// Holds the skeleton colour from before this effect's tint so OnDestroy can restore it; it
    /// stays white when color is white and no tint is applied.
    /// </summary>
    Color _color = Color.white;

    protected void Start()
    {
        base.Start();
        // Every other OnFire on the same object is destroyed, so only the newest one keeps
        // ticking.
        var of = GetComponents<OnFire>();
        foreach (var o in of)
        {
            if (o != this)
            {
                // Put back the colour the older effect saved, so its later OnDestroy leaves the skeleton alone.
                if (o.color != Color.white)
                {
                    mAnimation.skeleton.R = o._color.r;
                    mAnimation.skeleton.G = o._color.g;
                    mAnimation.skeleton.B = o._color.b;
                    mAnimation.skeleton.A = o._color.a;
                    o.color = Color.white;
                }
                Destroy(o);
            }
        }
        // White means no tint; otherwise the current skeleton colour is saved first so it can be
        // put back later.
        if (color != Color.white)
        {
            _color = new Color(mAnimation.skeleton.R, mAnimation.skeleton.G, mAnimation.skeleton.B, mAnimation.skeleton.A);
            mAnimation.skeleton.R = color.r;
            mAnimation.skeleton.G = color.g;
            mAnimation.skeleton.B = color.b;
            mAnimation.skeleton.A = color.a;
        }
    }
    protected void OnDestroy()
    {
        if (color != Color.white)
        {
            mAnimation.skeleton.R = _color.r;
            mAnimation.skeleton.G = _color.g;
            mAnimation.skeleton.B = _color.b;
            mAnimation.skeleton.A = _color.a;
        }
        actor = null;
        base.OnDestroy();
    }

    protected override void _DoEffect()
    {
        if (mHero.state != Hero.State.Dead)
        {
            mHero.health += damage;
        }
    }
}
public class OnFrozen : DurationEffect
{
    public int damage = 10;

    protected override void _DoEffect()
    {
        if (mHero.state != Hero.State.Dead)
        {
            mHero.health -= damage;
        }
    }
}
