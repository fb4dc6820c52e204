/*
 * List entry for a goods item: assigning ItemData stores it and shows the goods name with its
 * count, such as Name X3, and the goods icon.
 */
using UnityEngine;

public class SellRubbishGoodsItem : MonoBehaviour 
{

    public UILabel m_labGoodsInfor;
    public UISprite m_spGoodsIcon;

    private ItemGoods m_ItemGoods;
    public ItemGoods ItemData
    {
        get { return m_ItemGoods; }
        set
        {
            m_ItemGoods = value;
            UpdateItemData();
        }
    }

    public void UpdateItemData()
    {
        m_labGoodsInfor.text = m_ItemGoods.goodsEntity.goods_name + " X" + m_ItemGoods.num;
        m_spGoodsIcon.spriteName = m_ItemGoods.goodsEntity.icon;
    }


}
