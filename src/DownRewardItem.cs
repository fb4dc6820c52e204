/*
 * Fills one reward slot: a non-empty part selects the chip-style icon path, an empty one the plain
 * icon path, and both text labels are written in either case.
 */
using UnityEngine;

public class DownRewardItem : MonoBehaviour {
    public UISprite m_spGoodsItem;
    public UILabel m_labGoodsInfor;
    public UILabel m_labInfor;
    public UISprite pngGrade;
    public UISprite imgPart;
    /// <summary>
    /// 武器名字+物品数量
    /// </summary>
    /// <param name="spName"></param>
    /// <param name="goodsInfor"></param>
    /// <param name="quality"></param>
    public void SetItem(string spName, string goodsInfor, string infor,int quality, string part)
    {
        // Chip items hand icon sprite, grade sprite, name and quality to UIUtil.SetChipSprite and
        // show the part overlay. Other items hide the overlay, set the icon directly and tint the
        // grade frame by quality.
        if (!string.IsNullOrEmpty(part))
        {
             UIUtil.SetChipSprite(m_spGoodsItem, pngGrade, spName, quality);
            imgPart.gameObject.SetActive(true);
            imgPart.spriteName = part;
        }
        else
        {
            imgPart.gameObject.SetActive(false);
            m_spGoodsItem.spriteName = spName;
            pngGrade.color = ItemManager.instance.GetEquipColor(quality);
        }
        m_labGoodsInfor.text = goodsInfor;
        m_labInfor.text = infor;
    }
}
