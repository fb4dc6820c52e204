/*
 * Disables a hero for time seconds with a persistent effect. While active, Change maps Disabled,
 * Ready and InAction to Disabled, and the current action is made to quit. A newer HeroLocked from
 * the same actor replaces the older one. When the last one is removed and the hero is not dead,
 * its state returns to Ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroLocked : StateEffect
{
    public GameObject fx;
    public float time = 1f;
    private bool isActive = true;


    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<HeroLocked>(GetComponents<HeroLocked>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        AddPersistentFX(fx);
        StartCoroutine(Wake());
        mHero.state = Change(Hero.State.Disabled);
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;
    }

    new protected void OnDestroy()
    {
        var sameEffect = new List<HeroLocked>(GetComponents<HeroLocked>());
        if (!sameEffect.Exists(s => s != this) && mHero.state != Hero.State.Dead)
        {
            mHero.state = Hero.State.Ready;
        }
        base.OnDestroy();
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(time));
        // Cleared before Destroy so that Change stops forcing Disabled at once, because the
        // component stays until the end of the frame.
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
