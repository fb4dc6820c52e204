/*
 * Item detail popup opened from a reward cell. A click on its mask closes it. UpdateWipeRewardInfo
 * fills the name, description and sell price, and sets the icon the same way ImageIcon does: a
 * chip sprite plus part icon when the item has a part, otherwise a plain icon with a
 * quality-coloured grade.
 */
using UnityEngine;

public class WipeRewardInfo : Panel 
{
	public UILabel txtItemName;
	public UISprite pngItemIcon;
	public UISprite pngItemGrade;
	public UILabel txtItemDes;
	public UILabel txtItemPrice;//售价; 
	public UISprite imgPart;//物品类型图标;

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}

	protected override void _Dispose()
	{
		// Mask may already be gone by dispose time, so the handler is removed only when it still
		// exists.
		if(Mask != null){
			Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
		}
	}

	void _OnMaskClick(GameObject go){
		ToClosePanel();
	}
	public void UpdateWipeRewardInfo(GoodsEntity rewardInfo)
	{
		// On null it logs and returns, leaving whatever the popup showed before.
		if(rewardInfo == null)
		{
			JZLog.Log("rewardInfo为空");
			return;
		}
		txtItemName.text = rewardInfo.goods_name;
		txtItemDes.text = rewardInfo.desc1;
		txtItemPrice.text = rewardInfo.sell_price.ToString();
        if(imgPart != null)
        {
            imgPart.gameObject.SetActive(false);
        }
		if(!string.IsNullOrEmpty(rewardInfo.part))
		{
            UIUtil.SetChipSprite(pngItemIcon, pngItemGrade, rewardInfo.icon, rewardInfo.quality);
            if(imgPart != null)
            {
                imgPart.gameObject.SetActive(true);
                imgPart.spriteName = rewardInfo.part;
            }
		}
		else
		{
			pngItemIcon.spriteName = rewardInfo.icon;
			pngItemGrade.color = ItemManager.instance.GetEquipColor(rewardInfo.quality);
		}
	}
}
