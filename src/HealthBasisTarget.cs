using UnityEngine;
using System.Collections.Generic;

public class HealthBasisTarget : TargetAI
{
	/// <summary>
	/// 从第几名开始
	/// </summary>
	public int order = 2;
	public bool upper = true;

	/// <summary>
	/// Sorts the legal targets by ascending health in place, which reorders the caller's list, then
	/// picks the hero at rank order from the top when upper is set, or from the bottom otherwise.
	/// </summary>
	protected override Hero GetPreferredTarget (List<Hero> legalTargets)
	{
		legalTargets.Sort ((h1,h2) => {
			if (h1.health < h2.health)
				return -1;
			else if (h1.health > h2.health)
				return 1;
			return 0;
		});
		Hero hero = null;
		// For example, with 5 heroes and order 2, upper picks index 3 and the other case picks
		// index 1. With order or fewer heroes, upper takes index 0 and the other case takes the
		// last index.
		if (legalTargets.Count > order) {
			if (upper) {
				hero = legalTargets [legalTargets.Count - order];
			} else {
				hero = legalTargets [order-1];
			}
		} else if (legalTargets.Count > 0) {
			if (upper) {
				hero = legalTargets [0];
			} else {
				hero = legalTargets [legalTargets.Count - 1];
			}
		}
		return hero;
	}
}
