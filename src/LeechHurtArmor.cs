/*
 * Shield that turns absorbed attacker damage into healing. Hits drain armor, and the absorbed
 * amount is added to the hero's health. When a hit breaks the shield, the remaining armor is
 * healed and shown, and the rest of the damage passes through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeechHurtArmor : DefendEffect
{
    public Hero actor;
    public int armor;
    public float lifeTime;
    public GameObject armorFX;
    
    protected void Start()
    {
        base.Start();
        var sameArmors = new List<LeechHurtArmor>(GetComponents<LeechHurtArmor>());
        foreach (var sa in sameArmors)
        {
            // Merges into an armor for which IsSameWith is true.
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
    /// <summary>
    /// Example: armor 30 and a hit of -20 leave armor 10, add 20 health and return 0. A hit of -50
    /// returns -20, adds and shows 30 health, and removes the shield.
    /// </summary>
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth < 0 && attacker != null)
        {
            Occur();
            if (armor > -deltaHealth)
            {
                armor += deltaHealth;
                mHero.health -= deltaHealth;
                deltaHealth = 0;
            }
            else
            {
                deltaHealth += armor;
                mHero.health += armor;
                mHero.ShowAddHealth(armor);
                Destroy(this);
            }
        }
        return deltaHealth;
    }
    /// <summary>
    /// Virtual so subclasses can narrow which armors merge.
    /// </summary>
    public virtual bool IsSameWith(LeechHurtArmor armor)
    {
        return actor == armor.actor;
    }
}
