/*
 * Holds the serialized list of hero definitions as a Unity asset.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllHeroData: ScriptableObject
{
	[SerializeField]
	public List<HeroData> heroes;
}
