/*
 * Base for effects kept in a static list while they live: Start adds them, OnDestroy removes them,
 * and subclasses implement GoOn.
 */
using System.Collections.Generic;

public abstract class RoundEffect : HeroEffect
{
    public static List<RoundEffect> allEffects = new List<RoundEffect>();

    protected void Start()
    {
        allEffects.Add(this);
        base.Start();
    }
    protected void OnDestroy()
    {
        allEffects.Remove(this);
        base.OnDestroy();
    }
    public abstract void GoOn();
}
