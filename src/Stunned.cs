/*
 * Stuns a hero for time seconds. While active, Change maps Disabled, Ready and InAction to
 * Disabled, the current action quits and a persistent effect is shown. With hideHero the
 * skeleton's alpha is set to 0. A newer Stunned from the same actor replaces the older one, and
 * the last one to be removed returns a living hero to Ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Stunned : StateEffect
{
    public bool hideHero = false;
    public GameObject fx;
    public float time = 1f;
    private bool isActive = true;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Stunned>(GetComponents<Stunned>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        if (hideHero)
        {
            mHero.mAnimation.skeleton.A = 0f;
        }
        AddPersistentFX(fx);
        StartCoroutine(Wake());
        mHero.state = Change(Hero.State.Disabled);
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;
    }

    new protected void OnDestroy()
    {
        // Each hiding instance restores full alpha on removal, even if another Stunned is still on
        // the hero.
        if (hideHero)
        {
            mHero.mAnimation.skeleton.A = 1f;
        }
        var sameEffect = new List<Stunned>(GetComponents<Stunned>());
        if (!sameEffect.Exists(s => s != this) && mHero.state != Hero.State.Dead)
        {
            mHero.state = Hero.State.Ready;
        }
        base.OnDestroy();
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(time));
        isActive = false;
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        if (!isActive)
        {
            return state;
        }
        
        if (state == Hero.State.Disabled || state == Hero.State.Ready || state == Hero.State.InAction)
        return Hero.State.Disabled;
        else
        return state;
    }
}
