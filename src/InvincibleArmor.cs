/*
 * Cancels attacker damage of the enabled kinds, magic by default. Only one InvincibleArmor is kept
 * per object: a newcomer destroys itself if any other is present.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvincibleArmor : DefendEffect
{
    public bool isPhyInvincible;
    public bool isMagicInvincible = true;

    protected void Start()
    {
        base.Start();
        var sameArmors = new List<InvincibleArmor>(GetComponents<InvincibleArmor>());
        foreach (var sa in sameArmors)
        {
            if (sa != this)
            {
                Destroy(this);
                return;
            }
        }
    }
    /// <summary>
    /// Healing, and damage without an attacker, pass through unchanged.
    /// </summary>
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth < 0 && attacker != null)
        {
            if ((isMagic && isMagicInvincible) || (!isMagic && isPhyInvincible))
            {
                deltaHealth = 0;
            }
        }
        return deltaHealth;
    }
}
