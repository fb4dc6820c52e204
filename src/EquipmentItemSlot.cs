/*
 * Shows a GoodsEntity in an equipment slot: Replace passes it to _Attach, which sets the icon and
 * a quality-based foreground tint and keeps the entity for observedItem. A null entity logs a
 * message and clears both sprite names. The click handler has no body.
 */
using UnityEngine;
using System;

public class EquipmentItemSlot : MonoBehaviour
{
    public UISprite imgIcon;
    public UISprite foreGround;

    /// <summary>
    /// 观察对象
    /// </summary>
    private GoodsEntity _entity;
    public GoodsEntity observedItem
    {
        get { return _entity; }
    }

    public void Replace(GoodsEntity entity)
    {
        _Attach(entity);
    }

    private void _Attach(GoodsEntity entity)
    {
        if (entity != null)
        {
            _entity = entity;
            imgIcon.spriteName = entity.icon.ToString();
            // The foreground color comes from the entity's quality through
            // ItemManager.GetEquipColor.
            foreGround.color = ItemManager.instance.GetEquipColor(entity.quality);
        }
        else
        {
            JZLog.Log("item is null");
            _entity = null;
            imgIcon.spriteName = String.Empty;
            foreGround.spriteName = String.Empty;
        }
    }


    private void OnClick()
    {

    }
}
