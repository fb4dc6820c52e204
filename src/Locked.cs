/*
 * Shows a persistent effect for time seconds without changing the hero's state or stopping its
 * action. A newer Locked from the same actor replaces the older one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Hero))]
public class Locked : StateEffect
{
    public GameObject fx;
    private int lastHealth;
    public float time = 1f;

    new protected void Start()
    {
        base.Start();

        var sameEffect = new List<Locked>(GetComponents<Locked>());
        foreach (var item in sameEffect)
        {
            if (item != this && item.actor == actor)
            {
                Destroy(item);
            }
        }
        lastHealth = mHero.health;
        AddPersistentFX(fx);
        StartCoroutine(Wake());
    }

    IEnumerator Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(time));
        Destroy(this);
    }

    /// <summary>
    /// Both branches return the input, so the state passes through unchanged.
    /// </summary>
    public override Hero.State Change(Hero.State state)
    {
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
