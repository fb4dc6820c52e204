/*
 * Plain absorbing shield. Attacker damage drains armor, and a floating text appears on each
 * absorbed hit. When a hit uses up the armor, the remainder passes through and the shield is
 * removed. Armors for which IsSameWith holds merge by adding armor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Managers;

public class NormalArmor : DefendEffect
{
    public Hero actor;
    public int armor;
    public float lifeTime;
    public GameObject armorFX;
    
    protected void Start()
    {
        base.Start();
        // IsSameWith runs on the newcomer, so a plain NormalArmor still merges into an existing
        // OnDieArmor from the same actor, while an OnDieArmor newcomer merges only into another
        // OnDieArmor.
        var sameArmors = new List<NormalArmor>(GetComponents<NormalArmor>());
        foreach (var sa in sameArmors)
        {
            // Merges into an armor for which IsSameWith is true; see the OnDieArmor override.
            if (sa != this && IsSameWith(sa))
            {
                sa.armor += this.armor;
                Destroy(this);
                return;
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
        if (deltaHealth < 0 && attacker != null)
        {
            Occur();
            FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_on_die_armor"), false);
            // Example: armor 30 and a hit of -20 leave 10 and return 0; a hit of -30 or more
            // returns the excess and removes the shield.
            if (armor > -deltaHealth)
            {
                armor += deltaHealth;
                deltaHealth = 0;
            }
            else
            {
                deltaHealth += armor;
                Destroy(this);
            }
        }
        return deltaHealth;
    }
    public virtual bool IsSameWith(NormalArmor armor)
    {
        return actor == armor.actor;
    }
}
