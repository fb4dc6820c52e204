/*
 * Shows a persistent effect for lifeTime and stops the hero's current action only when that action
 * can be silenced. The hero's state passes through Change unchanged. A newer Persuaded from the
 * same actor replaces the older one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Persuaded : StateEffect
{
    public GameObject fx;
    public float lifeTime = 2f;
    private bool isActive = true;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Persuaded>(GetComponents<Persuaded>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        AddPersistentFX(fx);
        StartCoroutine(Wake());

     // Actions with canBeSilended set to false keep running.
     if (mHero.mAction != null && mHero.mAction.canBeSilended)
            mHero.mAction.forceQuit = true;
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(lifeTime));
        isActive = false;
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        return state;
    }

    new protected void OnDestroy()
    {  
        base.OnDestroy();
    }
}
