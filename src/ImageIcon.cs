/*
 * Item cell used in reward grids. UpdateContent looks up the goods entity. Items with a part use
 * the chip sprite plus a part icon, and the rest use a plain icon with a quality-coloured grade
 * frame. The count label appears only for counts above 1. A click opens the WipeRewardInfo popup
 * for the stored entity.
 */
using UnityEngine;

public class ImageIcon : MonoBehaviour
{
	public UISprite imgIcon;
	public UILabel txtCount;
	GoodsEntity itemInfo;
	public UISprite imgGrade;
	public UISprite imgPart; //装备类型图标;

	public void UpdateContent(int itemId, int count = 0)
	{
		// Stored even when null. A click on a cell whose lookup failed then passes null, and
		// WipeRewardInfo logs it and returns.
		itemInfo = ItemManager.instance.GetGoodsEntity(itemId);
		if(itemInfo != null)
		{
            if(imgPart != null)
                imgPart.gameObject.SetActive(false);
			if(!string.IsNullOrEmpty(itemInfo.part))
			{
                UIUtil.SetChipSprite(imgIcon,imgGrade,itemInfo.icon,itemInfo.quality);
                if(imgPart != null)
                {
                    imgPart.gameObject.SetActive(true);
                    imgPart.spriteName = itemInfo.part;
                }
			}
			else
			{
				imgIcon.spriteName = itemInfo.icon;
				imgGrade.color = ItemManager.instance.GetEquipColor(itemInfo.quality);
			}
			if(count > 1)
			{
				txtCount.enabled = true;
				txtCount.text = count.ToString();
			}
			else
			{
				txtCount.enabled = false;
			}

		}
		else
		{
			Debug.LogError("未找到物品，物品ID为:" + itemId);
		}
	}

	void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so a pooled cell that is re-enabled
		// does not stack click handlers.
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnItemClick;
	}

	void _OnItemClick(GameObject go)
	{
		Pool.Get("GUI_WipeRewardItemInfoPanel", Scene.Instance.uiLayer2D)
			.GetComponent<WipeRewardInfo>().UpdateWipeRewardInfo(itemInfo);
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnItemClick;
	}

	void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnItemClick;
	}
}
