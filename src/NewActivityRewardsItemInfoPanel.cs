/*
 * Popup showing the name, description, icon, quality or part, and sell price of one goods entity;
 * a click on the mask closes it.
 */
using UnityEngine;

public class NewActivityRewardsItemInfoPanel : Panel {
	public GameObject priceGo;
	public UILabel priceLabel;

	public UILabel txtItemName;
	public UISprite pngItemIcon;
	public UISprite pngItemGrade;
	public UILabel txtItemDes;
	public UISprite imgPart;

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}

	protected override void _Dispose ()
	{
		// Unhooking is skipped when Mask is already null.
		if(Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
	}

	void _OnMaskClick(GameObject go) {
		ToClosePanel ();
	}

	public void UpdateContent(GoodsEntity rewardInfo)
	{
		if (rewardInfo == null) {
			JZLog.Log ("rewardInfo为空");
			return;
		}
		txtItemName.text = rewardInfo.goods_name;
		txtItemDes.text = rewardInfo.desc1;
		// The part icon is hidden first, so one left from an earlier item does not remain for
		// goods without a part.
		if (imgPart != null) imgPart.gameObject.SetActive (false);
		if (!string.IsNullOrEmpty(rewardInfo.part)) {
			UIUtil.SetChipSprite(pngItemIcon, pngItemGrade, rewardInfo.icon, rewardInfo.quality);
			if(imgPart != null) {
				imgPart.gameObject.SetActive(true);
				imgPart.spriteName = rewardInfo.part;
			}
		} else {
			pngItemIcon.spriteName = rewardInfo.icon;
			pngItemGrade.color = ItemManager.instance.GetEquipColor (rewardInfo.quality);
		}
		// The price row is shown only for a positive sell price; the label text is set either way.
		priceGo.SetActive(rewardInfo.sell_price > 0);
		priceLabel.text = rewardInfo.sell_price.ToString();
	}
}
