/*
 * Once spawned, adds one HeroPropertyEffect for each entry in propertyData, valued at baseValue
 * plus deltaByLv times levelIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnMultiHeroPropertyEffect:SpawnPassiveAbility
{
    public List<HeroPropertyData> propertyData;

    protected override void _Spawned()
    {
        propertyData.ForEach(p =>
        {
            var list = gameObject.AddComponent<HeroPropertyEffect>();
            list.fxPos = p.fxPos;
            list.fx = p.fx;
            list.property = p.property;
            // With base 10 and delta 2 at skill level 3, levelIndex is 2, so the value is 10 + 2 ×
            // 2 = 14.
            list.value = p.baseValue + p.deltaByLv * levelIndex;
        });
    }
}
