/*
 * Fills one reward slot from a goods entity. Items with a part name are drawn as chips with a part
 * overlay, and others as a plain icon whose grade frame is tinted by quality.
 */
using UnityEngine;
using Config;

public class ActivityItem : MonoBehaviour {
	public UISprite pngIcon;
	public UISprite pngGrade;
	public UISprite pngPart;
	public void UpdateActivityItem(GoodsEntity goodsEntity)
	{
		if(!string.IsNullOrEmpty(goodsEntity.part))
		{
			UIUtil.SetChipSprite(this.pngIcon,this.pngGrade,goodsEntity.icon,goodsEntity.quality);
			pngPart.gameObject.SetActive(true);
			pngPart.spriteName=goodsEntity.part;
		}
		else
		{
			pngPart.gameObject.SetActive(false);
			pngIcon.spriteName=goodsEntity.icon;
			pngGrade.color=ItemManager.instance.GetEquipColor(goodsEntity.quality);
		}
	}
}
