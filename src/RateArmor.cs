/*
 * Scales incoming attacker damage by rate, for physical and magic hits as enabled. A new RateArmor
 * from the same actor replaces the existing one rather than stacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateArmor : DefendEffect
{
    public Hero actor;
    public float rate;
    public float lifeTime;
    public GameObject armorFX;
    public bool influentPhy = true;
    public bool influentMagic = true;

    protected void Start()
    {
        base.Start();
        // Only the first matching armor is destroyed; the newcomer always stays and starts its own
        // fx and timer.
        var sameArmors = new List<RateArmor>(GetComponents<RateArmor>());
        foreach (var sa in sameArmors)
        {
            if (sa != this && IsSameWith(sa))
            {
                Destroy(sa);
                break;
            }
        }
        this.AddPersistentFX(armorFX);
        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }
    IEnumerator _Wake()
    {
        yield return StartCoroutine(WaitForSuperAction.Do(lifeTime));
        Destroy(this);
    }
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if ((influentPhy && !isMagic || influentMagic && isMagic) && deltaHealth < 0 && attacker != null)
        {
            Occur();
            // The cast truncates toward zero: rate 0.5 on -15 gives -7.5, then -7. Occur fires
            // only for hits that are scaled.
            deltaHealth = (int)(deltaHealth * rate);
        }
        return deltaHealth;
    }
    public virtual bool IsSameWith(RateArmor armor)
    {
        return actor == armor.actor;
    }
}
