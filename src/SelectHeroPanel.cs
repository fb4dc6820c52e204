/*
 * Fills the enchanting hero picker with the mercenaries, five per row, highest level first and,
 * within a level, highest power first. Clicking the mask hides the picker.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class SelectHeroPanel : Panel
{
	#region Properties
	
	public Phalanx phalanx;
	private List<HeroData> _heros = new List<HeroData>();
	#endregion
		
	#region 重载
	
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}
	
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
	}
	
	private void _OnMaskClick(GameObject go)
	{
		facade.SendNotification(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
	}
	
	public void UpdateSelectHeroPanel()
	{
		// GetRange returns a copy, so sorting it does not reorder the manager's list.
		_heros = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
		_heros.Sort((HeroData a,HeroData b) => 
		{
			return a.dynamicData.level == b.dynamicData.level ? b.power.CompareTo(a.power) : b.dynamicData.level.CompareTo(a.dynamicData.level);
		});
		
		// The arguments are rows, columns and count. For example, 12 heroes give 3 rows of up to
		// 5, and 3 heroes give 1 row of 3.
		phalanx.Reset((_heros.Count-1)/5+1,_heros.Count >= 5 ? 5 : _heros.Count,_heros.Count);
		for (int i = 0; i < phalanx.items.Count;i++)
		{
			phalanx.items[i].GetComponent<SelectHeroItem>().UpdateSelectHeroItem(_heros[i]);		
		}
	}
	#endregion
}
