/*
 * Shows where the current hero's soul stones come from. UpdateSoulStonePanel picks the hero by
 * HeroMediator.currentHeroTplID, from owned heroes when isExist is true and from all heroes
 * otherwise. It then shows the name, the owned count against the needed count, and one
 * GetSoulStoneItem row per dungeon id on the hero's goods entity. OnEnable repeats the update with
 * the last isExist flag. Both close buttons send the same hide notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using UnityEngine;

public class GetSoulStonePanel : Panel {
	public Phalanx phalanx;
	public UIButton btnClose;
	public UILabel txtHeroName;
	public UILabel txtSoulStoneNum;
	public UISprite pngHero;
	public UISprite pngGrade;
	HeroData _heroData;
	public UILabel show;
	public UIButton close;

	protected override void _PreStart() {
	}

	protected override void _Init() {
		
		// The label starts hidden; UpdateSoulStonePanel turns it on when the goods entity lists no
		// dungeons.
		show.gameObject.SetActive(false);
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(close).onClick += _OnBtnCloseClick;
	}

	protected override void _Dispose() {
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(close).onClick -= _OnBtnCloseClick;
		_heroData = null;
	}

	void _OnBtnCloseClick(GameObject go) {
		Facade.Instance.SendNotification("HIDE_HERO_SOULSTONE_SOURCE");
		Audio.PlayClickClose();
	}

	void OnEnable() {
		base.OnEnable();
		UpdateSoulStonePanel(_isExist);
		Debug.Log("get soul stone panel on enable");
	}

	bool _isExist;
	public void UpdateSoulStonePanel(bool isExist) {
		_isExist = isExist;
		if (isExist) {
			_heroData = HeroManager.instance.GetHeroByPetid(HeroMediator.currentHeroTplID);
		} else {
			_heroData = HeroManager.instance.GetAllHeroByPetid(HeroMediator.currentHeroTplID);
		}
		txtHeroName.text = _heroData.name;
		// needSoulStone is indexed by star: the colour reads the same entry as the shown target
		// while star is below 5.
		int needed = _heroData.dynamicData == null ? _heroData.birthSoulStone : _heroData.needSoulStone[_heroData.dynamicData.star < 5 ? _heroData.dynamicData.star : _heroData.dynamicData.star - 1];
        int getted = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID);
        // The owned count is red when short and green otherwise; for example, needed 30 and owned
        // 12 gives red. The [-] in the format strings ends the colour tag.
        string s = needed > getted ? "[FF0000]" : "[72ff00]";
		if (_heroData.dynamicData == null) {
			// A hero without dynamic data is not yet owned, so the count is shown against
			// birthSoulStone.
			txtSoulStoneNum.text = string.Format("(" + s + "{0}[-]/{1})", ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID), _heroData.birthSoulStone);
		}
		else if (_heroData.dynamicData != null)
		{
			// At five stars or more, no target is shown and the text is blank.
			txtSoulStoneNum.text = _heroData.dynamicData.star < 5 
                   ? string.Format("(" + s + "{0}[-]/{1})", ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID), _heroData.needSoulStone[_heroData.dynamicData.star])
					: string.Empty;
		}
		
		UIUtil.SetChipSprite(pngHero, pngGrade, _heroData.icon, ItemManager.instance.GetGoodsEntity(_heroData.soulStoneTplID).quality);
		// Dungeon sources are read from the goods entity of the hero's tplID, while the icon
		// quality above comes from the soul stone's own entity.
		GoodsEntity g = ItemManager.instance.GetGoodsEntity(_heroData.tplID);
		if (g.dungeon.Length > 0) {
			// The phalanx is sized to the dungeon count before each row is filled with its turn
			// id.
			phalanx.Reset(g.dungeon.Length, 1, g.dungeon.Length);
			for (int i = 0; i < g.dungeon.Length; i++) {
				phalanx.items[i].GetComponent<GetSoulStoneItem>().UpdateItem(g.dungeon[i]);
			}
		} else {
			show.gameObject.SetActive(true);
		}
	}
}
