/*
 * List entry for one stack of enchanting material. Tapping the entry adds one unit to
 * EnchantingProxy's selection, the reduce button takes one back, and each change redraws the entry
 * through UpdateEnchantingMaterialItem. usedItemCount belongs to each entry and resets to zero on
 * every enable, while the proxy keeps the overall totals and exp.
 */
using System;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class EnchantingMaterialItem : MonoBehaviour
{
    public UISprite imgIcon;

    public UISprite imgFrame;

    public UISprite imgPart;

    public UILabel txtCount;

    public UIButton btnReduce;

    public UIWidget uiWidge;
    /// <summary>
    /// Units still shown as available: itemInfo.num minus usedItemCount.
    /// </summary>
    int itemCount;

    int usedItemCount;

    ItemGoods itemInfo;

    EnchantingProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(EnchantingProxy.NAME) as EnchantingProxy;
        }
    }

    void OnEnable()
    {
        usedItemCount = 0;
        Pool.GetComponent<UIEventListener>(this.btnReduce).onClick += _OnReduceClick;
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += this._OnMaterialClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.btnReduce).onClick -= _OnReduceClick;
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= this._OnMaterialClick;
        this.itemInfo = null;
    }

    void OnDisable()
    {
        usedItemCount = 0;
        Pool.GetComponent<UIEventListener>(this.btnReduce).onClick -= _OnReduceClick;
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= this._OnMaterialClick;

        // itemInfo is cleared here, so UpdateEnchantingMaterialItem must run again after
        // re-enabling and before any click, since both click handlers read it.
        this.itemInfo = null;
    }

    void _OnMaterialClick(GameObject go)
    {
        // Once the equipment's accumulated exp reaches its total, a click only reports the full
        // state to the panel and adds nothing.
        if (proxy.currentEquipExp >= proxy.GetCurrentEquipAllEnchantingExp())
        {
            Facade.Instance.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Enchanting_Exp_Full, 0 });
            return;
        }
        // Caps the selection at the stack size, so with num 3 a fourth click does nothing.
        if (usedItemCount >= itemInfo.num)
        {
            return;
        }
        usedItemCount++;
        proxy.AddMaterials(itemInfo.goodsId, itemInfo.goodsEntity.enchantingExp, itemInfo);
        UpdateEnchantingMaterialItem(itemInfo);
    }

    void _OnReduceClick(GameObject go)
    {
        usedItemCount--;
        proxy.SubMaterials(itemInfo.goodsId);
        UpdateEnchantingMaterialItem(itemInfo);
    }

    public void UpdateEnchantingMaterialItem(ItemGoods item)
    {
        this.itemInfo = item;
        itemCount = itemInfo.num;
        // Example: num 5 with 2 selected shows 3.
        itemCount = itemCount - usedItemCount;
        // The reduce button appears only once at least one unit is selected.
        if (usedItemCount > 0)
        {
            btnReduce.gameObject.SetActive(true);
        }
        else
        {
            btnReduce.gameObject.SetActive(false);

        }
        
        this.txtCount.text = itemCount.ToString();

        // Items with a part sprite are drawn as chips with a part badge; others use the plain
        // frame tinted by equipment quality.
        if (!string.IsNullOrEmpty(this.itemInfo.goodsEntity.part))
        {
            UIUtil.SetChipSprite(this.imgIcon, this.imgFrame, item.goodsEntity.icon, item.goodsEntity.quality);
            this.imgPart.gameObject.SetActive(true);
            this.imgPart.spriteName = item.goodsEntity.part;
        }
        else
        {
            this.imgPart.gameObject.SetActive(false);
            this.imgIcon.spriteName = this.itemInfo.goodsEntity.icon;
            this.imgIcon.type = UISprite.Type.Sliced;
            this.imgFrame.spriteName = "BG01";
            this.imgFrame.color = ItemManager.instance.GetEquipColor(this.itemInfo.goodsEntity.quality);
        }
    }
}
