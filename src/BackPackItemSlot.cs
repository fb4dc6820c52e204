/*
 * A backpack grid cell that shows one ItemGoods as a count label, icon, background and part
 * marker, and reports clicks and hovers as PureMVC notifications. Replace hands the item to
 * Attach, which fills the widgets or clears them when the item is null. Start subscribes the click
 * and hover handlers on the cell's UIEventListener, and OnDestroy removes the same two handlers. A
 * click plays a scale tween and sends the item only when the slot holds one. Hover sends show and
 * hide preview notifications whether or not the slot is filled.
 */
using UnityEngine;
using PureMVC.Patterns;

public class BackPackItemSlot : ItemSlot
{
    public UILabel txtLabel;

    /// <summary>
    /// scale, delay, time and easeType are passed to ScaleFrom on click as the start-scale
    /// multiplier on Vector3.one, the duration, the delay and the easing.
    /// </summary>
    public float scale;

    public float delay;

    public float time;

    public EaseType easeType;

    /// <summary>
    /// The item currently shown, returned by observedItem; null after Attach(null).
    /// </summary>
    private ItemGoods _item;

    public override ItemGoods observedItem
    {
        get { return _item; }
    }

    public override void Replace(ItemGoods item)
    {
        Attach(item);
    }

    public void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += OnClickGoods;
        Pool.GetComponent<UIEventListener>(gameObject).onHover += OnHoverGoods;
    }

    private void Attach(ItemGoods item)
    {
        if (item != null)
        {
            _item = item;
            txtLabel.text = _item.num.ToString();

            // Goods with a non-empty part go through the chip sprite helper; all others get a
            // sliced icon over a "BG01" background tinted by quality.
            if (!string.IsNullOrEmpty(_item.goodsEntity.part))
            {
                UIUtil.SetChipSprite(imgIcon, imgBG, ItemManager.instance.GetGoodsEntity(item.goodsId).icon, ItemManager.instance.GetGoodsEntity(item.goodsId).quality);
            }
            else
            {
                imgIcon.type = UISprite.Type.Sliced;
                imgBG.spriteName = "BG01";
                imgIcon.spriteName = ItemManager.instance.GetGoodsEntity(item.goodsId).icon;
                imgBG.color = ItemManager.instance.GetEquipColor(_item.goodsEntity.quality);
            }
            // Set in both branches, so an empty part string clears the marker sprite.
            imgPart.spriteName = _item.goodsEntity.part;
        }
        else
        {
            // The empty case clears the text and icon and deactivates the background object.
            _item = null;
            txtLabel.text = string.Empty;
            imgIcon.spriteName = string.Empty;
            imgBG.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击道具
    /// </summary>
    /// <param name="go"></param>
    private void OnClickGoods(GameObject go)
    {
        // The click sound plays even on an empty slot; the tween and notification need an item.
        Audio.PlayClickOk();
        // 如果数据不为空则通知显示item的详细信息面板
        if (observedItem != null)
        {
            gameObject.ScaleFrom(Vector3.one * scale, time, delay, easeType);
            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", _item);
        }
    }

    /// <summary>
    /// 鼠标悬浮
    /// </summary>
    /// <param name="go"></param>
    private void OnHoverGoods(GameObject go, bool state)
    {
        // _item is sent as is, so an empty slot sends null with the preview notifications.
        if (state)
        {
            Facade.Instance.SendNotification("BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL", _item);
        }
        else
        {
            Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL", _item);
        }
    }

    public void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= OnClickGoods;
        Pool.GetComponent<UIEventListener>(gameObject).onHover -= OnHoverGoods;
    }
}
