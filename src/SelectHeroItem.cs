/*
 * A hero portrait in the enchanting hero picker. Clicking it tells the enchanting panel to select
 * that hero's template id and then hides the picker.
 */
using UnityEngine;
using JZWLEngine;
using PureMVC.Patterns;

public class SelectHeroItem : MonoBehaviour
{
	#region Properties
		
	public int _heroTplId;
	public GameObject goHeroIcon;
	public HeroPhoto heroPhoto;
	#endregion
		
	void OnEnable()
	{
		// Subscribed on enable and removed on disable, so only active items react to clicks.
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnHeroIcon;
	}
	
	void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnHeroIcon;
	}
	
	private void _OnHeroIcon(GameObject go)
	{
		Facade.Instance.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL,new object[]{EnchantingPanel.EnchantState.Select_Hero,_heroTplId});
		Facade.Instance.SendNotification(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
	}
	
	public void UpdateSelectHeroItem(HeroData heroData)
	{
		_heroTplId = heroData.dynamicData.tplID;
		heroPhoto.UpdateContent(heroData);
	}
}
