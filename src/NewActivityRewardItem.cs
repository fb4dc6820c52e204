/*
 * Shows one reward goods icon with its count, and on click opens an info panel for those goods.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class NewActivityRewardItem : MonoBehaviour {
	#region Public Members
	public UISprite foreGroundSprite;
	public UISprite iconSprite;
	public UISprite iconPart;
	public UILabel numLabel;
	#endregion
	#region Public Methods

	public GoodsEntity showingGoods {
		get; private set;
	}
	#endregion

	#region MonoBehaviour Overrides
	void Start () {
		Pool.GetComponent<UIEventListener> (this).onClick += _OnClickSelf;
	}

	void OnDestroy () {
		Pool.GetComponent<UIEventListener> (this).onClick -= _OnClickSelf;
	}
	#endregion

	#region Private Methods
	public void UpdateContent (GoodsSpec gs) {
		var equipEntity = ItemManager.instance.GetGoodsEntity(gs.goodsId);
		// Stored even when the lookup returns null; a later click then passes null to the info
		// panel, which logs and returns.
		showingGoods = equipEntity;

		if (equipEntity == null) {
			return;
		}

		// Goods with a part use the chip sprite helper; others get a plain BG01 background with a
		// sliced icon. In both cases the background is then tinted by quality.
		if (!string.IsNullOrEmpty (equipEntity.part)) {
			UIUtil.SetChipSprite(iconSprite, foreGroundSprite, equipEntity.icon, equipEntity.quality);
		} else {
			foreGroundSprite.spriteName = "BG01";
			iconSprite.spriteName = equipEntity.icon;
			iconSprite.type = UISprite.Type.Sliced;
		}
		foreGroundSprite.color = ItemManager.instance.GetEquipColor (equipEntity.quality);
		
		iconPart.spriteName = equipEntity.part;
		string numText = string.Empty;
		// Counts below 1000 are shown as they are; from 1000 up, integer division gives whole
		// thousands, e.g. 2500 is passed as "2".
		if (gs.num < 1000) {
			numText = gs.num.ToString();
		} else {
			numText = OTManager.Get ("new_activity_rewards_num_k", (gs.num / 1000).ToString ());
		}
		numLabel.text = numText;
	}
	#endregion

	void _OnClickSelf (GameObject go) {
		Audio.PlayClickOk ();
		// The info panel is taken from the pool under the 2D UI layer and filled with the goods
		// shown here.
		var panel = Pool.Get ("GUI_NewActivityRewardsItemInfoPanel", Scene.Instance.uiLayer2D).GetComponent<NewActivityRewardsItemInfoPanel>();
		panel.UpdateContent (showingGoods);
	}
}
