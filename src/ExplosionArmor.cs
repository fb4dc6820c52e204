/*
 * Absorbing shield that explodes when it breaks. Damage from an attacker drains armor first. When
 * a hit uses up the armor, the leftover damage passes through and nearby living enemies are hit by
 * the explosion. A second ExplosionArmor from the same actor adds its armor to the first and
 * removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionArmor : DefendEffect
{
    public Hero actor;
    public float lifeTime;
    public int armor;
    public int hurt;
    public GameObject armorFX;
    public GameObject explosionFX;
    public float distance;

    protected void Start()
    {
        base.Start();
        // A newcomer from the same actor merges its armor into the existing shield; the existing
        // shield's lifetime is not extended.
        var sameArmors = new List<ExplosionArmor>(GetComponents<ExplosionArmor>());
        foreach (var sa in sameArmors)
        {
            if (sa != this && this.actor == sa.actor)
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
        // Example: armor 30 and a hit of -20 leave armor 10 and return 0, while a hit of -50
        // returns -20 and explodes. A hit equal to the armor (-30) takes the else branch, returns
        // 0 and still explodes.
        if (deltaHealth < 0 && attacker != null)
        {
            Occur();
            if (armor > -deltaHealth)
            {
                armor += deltaHealth;
                deltaHealth = 0;
            }
            else
            {
                deltaHealth += armor;
                _Explosion();
                Destroy(this);
            }
        }
        return deltaHealth;
    }

    void _Explosion()
    {
        Pool.Get(explosionFX, mHero.FXPosition, Quaternion.identity);
        // Targets are on other teams, not dead, and within distance measured along x only.
        var heros = Hero.allHeros.FindAll(h => h.teamID != mHero.teamID && distance >= Mathf.Abs(h.transform.position.x - mHero.transform.position.x) && h.state != Hero.State.Dead);
        heros.ForEach(h =>
        {
            h.health += this.hurt;
            FloatText.Show(h, FloatTextType.DecHealth, this.hurt, true);
        });
    }
}
