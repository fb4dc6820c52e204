/*
 * Sits on an effect's fx object: once AssignEffect links it to a HeroEffect, each occur event
 * replays bigFlame, and OnDestroy removes the subscription.
 */
using UnityEngine;

/// <summary>
/// 效果和特效需要相交互用，这个脚本在特效上
/// </summary>
public class HeroEffectFX : MonoBehaviour
{
    public ParticleSystem bigFlame;

    HeroEffect effect;

    protected virtual void OnDestroy()
    {
        if (effect != null)
        {
            effect.occur -= FX;
        }
        effect = null;
        bigFlame = null;
    }
    void FX()
    {
        bigFlame.Play();
    }
    public void AssignEffect(HeroEffect pe)
    {
        effect = pe;
        effect.occur += FX;
    }
}
