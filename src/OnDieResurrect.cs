/*
 * Death effect that may bring the hero back. AdjustResurrect rolls once and destroys the component
 * on failure. OnDieAction waits delay/100, plays fx, restores health, waits out the spawn
 * animation, sets the Ready state and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class OnDieResurrect : OnDieEffect
{
    public int health;
    public int delay = 200;
    public int probability;
    public GameObject fx;

    HeroAnimation _onDieSpawnAnimation;

    public HeroAnimation onDieSpawnAnimation
    {
        set
        {
            _onDieSpawnAnimation = value;
        }
    }
    public bool AdjustResurrect()
    {
        // probability is on a 0..10000 scale: 2500 passes when the roll is below 2500.
        var isSpawn = mHero.Random(0, 10000) < this.probability;
        if (!isSpawn)
        {
            Destroy(this);
        }
        return isSpawn;
    }
    public override IEnumerator OnDieAction()
    {
        yield return StartCoroutine(_Resurrect());
    }
    IEnumerator _Resurrect()
    {
        // delay 200 gives a wait of 2.0.
        yield return StartCoroutine(WaitForSuperAction.Do(delay * 0.01f));
        mHero.AddHeroFX(fx, fxPos, true, null, true);
        JZLog.Log(mHero.name + " is resurrected");
        mHero.SetHealth(health, true);
        yield return StartCoroutine(WaitForSuperAction.Do(mHero.SetAnimation(_onDieSpawnAnimation, false)));
        mHero.SetState(Hero.State.Ready, true, false);
        Destroy(this);
    }
}
