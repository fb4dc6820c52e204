/*
 * When spawned, adds an OnDieResurrect whose probability and health grow linearly with levelIndex
 * from the base values.
 */
using UnityEngine;

public class SpawnOnDieResurrect:SpawnPassiveAbility 
{
    public EffectPos fxPos;
    public GameObject fx;

    public int baseProbability = 1000;
    public int probabilityByLv = 50;

    public int baseHealth = 100;
    public int HealthByLv = 1;

    public int delay = 200;

    public HeroAnimation spawnAnimation = HeroAnimation.Spell2;

    protected override void _Spawned()
    {
        var effect = gameObject.AddComponent<OnDieResurrect>();
        effect.fxPos = fxPos;
        effect.fx = fx;
        effect.delay = delay;
        // At skill level 3, levelIndex is 2: probability is 1000 + 50 × 2 = 1100 and health is 100
        // + 1 × 2 = 102.
        effect.probability = baseProbability + probabilityByLv * levelIndex;
        effect.health = baseHealth + HealthByLv * levelIndex;
        effect.onDieSpawnAnimation = spawnAnimation;
    } 
}
