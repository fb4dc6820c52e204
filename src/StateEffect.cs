/*
 * Base for effects that rewrite a hero's state through Change. It passes destroyOnOrderOver to the
 * shared flag and, when destroyOnActorDie is set, removes itself when actor dies.
 */
using UnityEngine;

public abstract class StateEffect : HeroEffect
{
    public bool destroyOnOrderOver = true;
    public bool destroyOnActorDie = false;
    public Hero actor;

    new protected void Start()
    {
        base.Start();
        _isDestroyWhenOrderOver = destroyOnOrderOver;
        // actor must be set before Start when this is true.
        if (destroyOnActorDie)
        {
            actor.die += new Hero.HeroEventHandler(actor_die);
        }
    }

    void actor_die()
    {
        Destroy(this);
    }

    new protected void OnDestroy()
    {
        if (destroyOnActorDie)
        {
            actor.die -= new Hero.HeroEventHandler(actor_die);
        }
        base.OnDestroy();
    }

    public abstract Hero.State Change(Hero.State state);
}
