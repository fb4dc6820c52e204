/*
 * Shows a persistent effect for lifeTime and makes the hero's current action quit if it can be
 * silenced. A newer Silenced from the same actor replaces the older one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Silenced : StateEffect
{
    public GameObject fx;
    public float lifeTime = 2f;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Silenced>(GetComponents<Silenced>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        
        AddPersistentFX(fx);
        StartCoroutine(Wake());

        if (mHero.mAction != null &&  mHero.mAction.canBeSilended)
            mHero.mAction.forceQuit = true;
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(lifeTime));
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        // Disabled stays Disabled and every other state is returned as it is, so the state passes
        // through unchanged.
        if (state == Hero.State.Disabled)
            return Hero.State.Disabled;
        else
            return state;
    }

    new protected void OnDestroy()
    {  
        base.OnDestroy();
    }
}
