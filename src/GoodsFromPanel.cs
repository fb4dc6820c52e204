/*
 * Lists where a goods item comes from. UpdateContent(goodsId) stores the id and the owned entry,
 * then fills the name, owned count, icon and one GoodsFromItem row per dungeon turn in the goods
 * entity's list. The id survives while the panel is only disabled, so OnEnable rebuilds from it,
 * while _Dispose clears it. Closing is requested through a PureMVC notification instead of closing
 * the panel directly.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GoodsFromPanel : Panel
{
    public Phalanx phalanx;
    public UIButton btnClose;
    public UILabel goodsNameLabel;
    public UILabel goodsNumLabel;
    public UISprite goodsIconSprite;
    public UISprite goodsBorderSprite;
    public UISprite stoneIcon;
    public UILabel show;
    private ItemGoods _selectedGoods;
    private int _goodsId;

    void OnEnable()
    {
        base.OnEnable();

        // 0 means no id has been set since the last _Dispose.
        if (_goodsId != 0)
        {
            UpdateContent(_goodsId);
        }
    }

	// Use this for initialization
	protected override void _Init ()
	{
	    show.gameObject.SetActive(false);
		UIEventListener valueClickListener = Pool.GetComponent<UIEventListener>(btnClose);
		valueClickListener.onClick += _OnBtnCloseClick;
	}

	protected override void _Dispose ()
	{
	    _goodsId = 0;
		UIEventListener valueClickListener = Pool.GetComponent<UIEventListener>(btnClose);
		valueClickListener.onClick -= _OnBtnCloseClick;
	}

	private void _OnBtnCloseClick(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_HERO_SOULSTONE_SOURCE");
	}

    public void UpdateContent(int goodsId)
    {
        this._goodsId = goodsId;
        _selectedGoods = ItemManager.instance.GetGoods(goodsId);

        UpdateContent();
    }

    public void UpdateContent()
    {
        show.gameObject.SetActive(false);
        // A null owned entry counts as 0 owned.
        int goodsNum = _selectedGoods == null ? 0 : _selectedGoods.num;
        goodsNameLabel.text = ItemManager.instance.GetGoodsEntity(_goodsId).goods_name;
        goodsNumLabel.text = OTManager.Get("have_item_count", goodsNum.ToString());

        // Goods with a part value are drawn as chips with a quality border and show the part
        // sprite as an extra icon; other goods get a plain sliced icon with the BG01 border.
        if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(_goodsId).part))
        {
            UIUtil.SetChipSprite(goodsIconSprite, goodsBorderSprite, ItemManager.instance.GetGoodsEntity(_goodsId).icon,
                ItemManager.instance.GetGoodsEntity(_goodsId).quality);

            stoneIcon.gameObject.SetActive(true);
            stoneIcon.spriteName = ItemManager.instance.GetGoodsEntity(_goodsId).part;
        }
        else
        {
            goodsIconSprite.spriteName = ItemManager.instance.GetGoodsEntity(_goodsId).icon;
            goodsIconSprite.type = UISprite.Type.Sliced;
            goodsBorderSprite.spriteName = "BG01";

            stoneIcon.gameObject.SetActive(false);
        }

        // A copy of the entity's dungeon list; an empty list shows the show label instead of rows.
        List<int> goodsFrom = new List<int>(ItemManager.instance.GetGoodsEntity(_goodsId).dungeon);
        if (goodsFrom.Count > 0)
        {
            phalanx.Reset(goodsFrom.Count, 1, goodsFrom.Count);
            for (int i = 0; i < phalanx.items.Count; i++)
            {
                phalanx.items[i].GetComponent<GoodsFromItem>().UpdateItem(goodsFrom[i]);
            }
        }
        else
        {
            show.gameObject.SetActive(true);
        }
    }
}
