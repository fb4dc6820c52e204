/*
 * Hero effect that maps an incoming health change to an adjusted integer.
 */
using UnityEngine;

public abstract class DefendEffect : HeroEffect {
    public abstract int Change(int deltaHealth, Hero attacker = null, bool isMagic = false);
}
