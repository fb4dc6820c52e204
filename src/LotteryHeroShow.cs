/*
 * Fills the icon, name and description from the goods entry whenever lotteryHeroShowId is set; the
 * id cannot be read back.
 */
using UnityEngine;
using JZWLEngine.Managers;
/// <summary>
/// 显示抽奖物品
/// </summary>
public class LotteryHeroShow : MonoBehaviour {
    public UISprite heroIcon;
    public UILabel heroName;

    public UILabel heroDesc;

    int _lotteryHeroShowId;

    public int lotteryHeroShowId 
    {
        set {
            _lotteryHeroShowId = value;
            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(_lotteryHeroShowId);
            heroIcon.spriteName = entity.icon;
            heroName.text = entity.goods_name;
            heroDesc.text = entity.desc1;

        }
    }
}
