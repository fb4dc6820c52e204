/*
 * Lists the player's goods in a four-column grid, filtered by category tabs. Each tab click
 * outlines its button through the depth controller and re-filters ItemManager's goods. The chosen
 * filter is kept, so UpdateContent, which the mediator calls on BACKPACK_UPDATE, re-applies it.
 * _Init pushes a town UI state that _Dispose pops, and button handlers are added and removed in
 * matching pairs.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

public class BackpackPanel : Panel
{
    public PhalanxBox phalanx;
    /// <summary>
    /// 显示全部按钮
    /// </summary>
    public UIButton allBtn;
	/// <summary>
	/// 材料按钮
	/// </summary>
    public UIButton materialsBtn;
	/// <summary>
	/// 碎片按钮
	/// </summary>
    public UIButton chipsBtn;

    public UIButton consumableBtn;
    /// <summary>
    /// 装备按钮
    /// </summary>
    public UIButton equipmentBtn;

    public UIButton btnClose;
	/// <summary>
	/// web界面按钮
	/// </summary>
    public UIButton btnWebClose;
	/// <summary>
	/// 滚动列表
	/// </summary>
    public UIScrollView mainScrollView;
	/// <summary>
	/// 背包背景
	/// </summary>
    public UISprite bgSprite;
    
	/// <summary>
	/// 按钮悬浮时的颜色
	/// </summary>
    public Color hoverColor = new Color(0x80 / (float)0xFF, 0x80 / (float)0xFF, 0x80 / (float)0xFF, 1);
    

	/// <summary>
	/// 按钮鼠标悬停移上前深度偏移值
	/// </summary>
	public int offsetDepth = 0;
	/// <summary>
	/// 按钮鼠标悬停移上后下一层的背景图片名称
	/// </summary>
	public string offsetSpriteName;
	/// <summary>
	/// 按钮鼠标悬停移上后下一层的背景图片移动宽度
	/// </summary>
	public int offsetWidth = 0;

    /// <summary>
    /// Holds the last filter passed to UpdateContentByGoodsType; it stays null until _Init applies
    /// the ALL filter.
    /// </summary>
    private ItemGoods.GoodsType[] _nowShowGoodsTypes;

    /// <summary>
    /// Holds the five tab sprites registered in _InitLayerManager. Every click handler calls
    /// Outline on it with the clicked button's sprite.
    /// </summary>
    private MutualDepthController _layerManager;

    protected override void _Init()
    {
        Facade.Instance.SendNotification ("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
        _RegisterButtonEvent();
        // Must run before the Outline call below, which uses _layerManager.
        _InitLayerManager();
		UpdateContentByGoodsType(new ItemGoods.GoodsType[]{ItemGoods.GoodsType.ALL});
		_layerManager.Outline(allBtn.gameObject.GetComponentInChildren<UISprite>(), offsetDepth);
    }

    private void _InitLayerManager()
    {
        _layerManager = new MutualDepthController();
        _layerManager.Add(allBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(materialsBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(chipsBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(consumableBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
        _layerManager.Add(equipmentBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
    }

    public void UpdateContent()
    {
        UpdateContentByGoodsType(_nowShowGoodsTypes);
    }

    public void UpdateContentByGoodsType(params ItemGoods.GoodsType[] goodsTypes)
    {
        var list = new List<ItemGoods>();
        foreach (var item in ItemManager.instance.goods)
        {
            ItemGoods it = item;
            // An item is kept when its type is in goodsTypes or when goodsTypes contains ALL. For
            // example, the consumable tab passes CONSUMABLE and GARBAGE, so a MATERIALS item is
            // skipped. The local copy it is what the delegate captures.
            if (!System.Array.Exists<ItemGoods.GoodsType>(goodsTypes, delegate(ItemGoods.GoodsType type) { return type == it.goodsType; }))
            {
				if(!System.Array.Exists<ItemGoods.GoodsType>(goodsTypes, delegate(ItemGoods.GoodsType type) { return type == ItemGoods.GoodsType.ALL; }))
				{
				    continue;
				}
            }
            
			list.Add(it);
        }
        var allCount = list.Count;
        int gridPerRow = 4;
        // Row count is rounded up: 10 goods give ceil(10 / 4) = 3 rows of 4 with 10 items filled,
        // and 0 goods give 0 rows.
        phalanx.Reset(Mathf.CeilToInt(allCount / (float)gridPerRow), gridPerRow, allCount);
        for (int i = 0; i < phalanx.items.Count; i++)
        {
            var slot = phalanx.items[i].GetComponent<BackPackItemSlot>();
            // Slot i takes list[i], so phalanx.items must not hold more entries than list.
            var itemGoods = list[i];

            slot.Replace(itemGoods);
        }
        mainScrollView.ResetPosition();
        // Stored after the refill so UpdateContent re-applies exactly this filter.
        _nowShowGoodsTypes = goodsTypes;
    }

    protected override void _Dispose()
    {
        _layerManager.Reset();

        _RemoveButtonEvent();
        // Pairs with the push in _Init so the town UI leaves the state it entered.
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
    }

    private void _OnClickAllBtn(GameObject go)
    {
        _PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth);
		UpdateContentByGoodsType(new ItemGoods.GoodsType[]{ItemGoods.GoodsType.ALL});
    }

    private void _OnClickMaterialBtn(GameObject go)
    {
        _PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth);
        UpdateContentByGoodsType(new ItemGoods.GoodsType[]{ItemGoods.GoodsType.MATERIALS});
    }

    private void _OnClickChipsBtn(GameObject go)
    {
        _PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth);
        UpdateContentByGoodsType(new ItemGoods.GoodsType[]{ItemGoods.GoodsType.CHIPS});
    }

    private void _OnClickConsumableBtn(GameObject go)
    {
        _PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth);
        // This tab shows two types at once through the params array.
        UpdateContentByGoodsType(ItemGoods.GoodsType.CONSUMABLE, ItemGoods.GoodsType.GARBAGE);
    }

    private void _OnClickEquipmentBtn(GameObject go)
    {
        _PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth);
        UpdateContentByGoodsType(new ItemGoods.GoodsType[]{ItemGoods.GoodsType.EQUIPMENTS});
    }

    private void _OnClickCloseBtn(GameObject go)
    {
        // Uses a depth of 1 here, where the tab handlers use offsetDepth.
        _layerManager.Outline(go.GetComponentInChildren<UISprite>(), 1);
        Audio.PlayClickReturn();
        // The mediator handles HIDE_BACKPACK by recycling this panel and any tips panel.
        Facade.Instance.SendNotification(BackPackNotes.HIDE_BACKPACK);
    }

    private void _PlayOnClickBtnSound()
    {
        Audio.PlayClickOk();
    }
    
    private void _RegisterButtonEvent()
    {
		Pool.GetComponent<UIEventListener>(allBtn).onClick += _OnClickAllBtn;
		Pool.GetComponent<UIEventListener>(materialsBtn).onClick += _OnClickMaterialBtn;
		Pool.GetComponent<UIEventListener>(chipsBtn).onClick += _OnClickChipsBtn;
		Pool.GetComponent<UIEventListener>(consumableBtn).onClick += _OnClickConsumableBtn;
		Pool.GetComponent<UIEventListener>(equipmentBtn).onClick += _OnClickEquipmentBtn;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickCloseBtn;
    }

	/// <summary>
	/// Must remove exactly the delegates added in _RegisterButtonEvent, or handlers stay attached
	/// to the buttons.
	/// </summary>
	private void _RemoveButtonEvent()
	{
		Pool.GetComponent<UIEventListener>(allBtn).onClick -= _OnClickAllBtn;
		Pool.GetComponent<UIEventListener>(materialsBtn).onClick -= _OnClickMaterialBtn;
		Pool.GetComponent<UIEventListener>(chipsBtn).onClick -= _OnClickChipsBtn;
		Pool.GetComponent<UIEventListener>(consumableBtn).onClick -= _OnClickConsumableBtn;
		Pool.GetComponent<UIEventListener>(equipmentBtn).onClick -= _OnClickEquipmentBtn;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickCloseBtn;
	}
}
