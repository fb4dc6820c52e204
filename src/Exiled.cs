/*
 * Exiles a hero for lifeTime. The hero's current action is stopped, its animation object is hidden
 * and a persistent effect is shown. While the effect is active, Change turns Disabled, Ready and
 * InAction into Exiled. A newer Exiled from the same actor replaces the older one. When the last
 * Exiled is removed and the hero is alive, the animation is shown again and the state returns to
 * Ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Exiled : StateEffect
{
    public GameObject fx;
    public float lifeTime = 2f;
    private bool isActive = true;

    protected new void Start()
    {
        base.Start();

        // Destroy is deferred to the end of the frame, so the replaced instance's OnDestroy still
        // finds this one and leaves the hero exiled.
        var sameEffect = new List<Exiled>(GetComponents<Exiled>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        mHero.state = Change(Hero.State.Exiled);
        if (mHero.mAction != null)
            mHero.mAction.forceQuit = true;

        AddPersistentFX(fx);
        mHero.mAnimation.gameObject.SetActive(false);

        StartCoroutine(Wake());
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(lifeTime));
        isActive = false;
        Destroy(this);
    }

    public override Hero.State Change(Hero.State state)
    {
        if (!isActive)
            return state;

        if (state == Hero.State.Disabled || state == Hero.State.Ready || state == Hero.State.InAction)
            return Hero.State.Exiled;
        else
            return state;
    }

    new protected void OnDestroy()
    {
        var sameEffect = new List<Exiled>(GetComponents<Exiled>());
        if (!sameEffect.Exists(s => s != this) && mHero.state != Hero.State.Dead)
        {
            mHero.mAnimation.gameObject.SetActive(true);
            mHero.state = Hero.State.Ready;
        }
        base.OnDestroy();
    }
}
