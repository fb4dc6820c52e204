/*
 * Recharge shop cell for a diamond pack. Assigning ItemData stores the item, looks up its template
 * and draws the name, icon, description with any extra reward, and price. The buy button requests
 * a recharge order id from the server for the commodity. A month card is the exception: it is
 * refused with a hint while GetTimeInterval of the player's vipTime is zero or less.
 */
using UnityEngine;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class DiamondItem : MonoBehaviour {

    public UILabel m_labDiamondName;
    public UISprite m_spDiamondIcon;
    public UILabel m_labPrice;
    public UILabel m_labIntro;
    public GameObject m_btnBuy;

    private ShopCommodityItem _shopCommodity;
    private ShopCommodity _shopCommodityTpl;

    /// <summary>
    /// Blanks the labels until ItemData fills them.
    /// </summary>
    void Awake() {
        
        m_labDiamondName.text = string.Empty;
        m_labPrice.text = string.Empty;
        m_labIntro.text = string.Empty;
        Pool.GetComponent<UIEventListener>(m_btnBuy).onClick += _OnClickBuy;
        Pool.GetComponent<UIEventListener>(m_btnBuy).onPress += _OnPress;
    }

    private void _OnPress(GameObject go, bool state) {
        if (state) {
            transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        } else {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Reads _shopCommodityTpl, so ItemData must be assigned before a click.
    /// </summary>
    private void _OnClickBuy(GameObject go) {

        GoodsEntity good = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);
        if (good.type == (byte)GoodsType.Special && good.subtype == (byte)GoodsSubtype.MonthCard && TimeManager.instance.GetTimeInterval(PlayerManager.me.vipTime) <= 0) {
            Hint.Show(OTManager.Get("shop_repeated_month_card"));
            return;
        }
        ProtocolManager.instance.SendMessage((ushort)PackageType.GET_RECHARGE_ORDER_ID, new Recharge_Order_Up { commodityId = _shopCommodityTpl.commodity_id });
    }

    public ShopCommodityItem ItemData { 
        set { 
            _shopCommodity = value;
            _shopCommodityTpl = ShopGoodsManager.instance.GetCommodityById(_shopCommodity.commodityId);
            _UpdateItemData();
        } 
    }

    private void _UpdateItemData() {

        m_labDiamondName.text = _shopCommodityTpl.commodity_name;
        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);
        m_spDiamondIcon.spriteName = goods.icon;

        // 额外奖励覆盖描述
        if (_shopCommodityTpl.extra_rewards.Length > 0) {

            string desc = goods.desc1;
            // The entry for the next purchase is tried first, e.g. buyTimes 0 looks for index 1;
            // index 0 serves as the fallback for every other purchase.
            ShopCommodity.ExtraRewards extraReward = System.Array.Find(_shopCommodityTpl.extra_rewards, p => p.index == _shopCommodity.buyTimes + 1);

            if (extraReward == null) {
                extraReward = System.Array.Find(_shopCommodityTpl.extra_rewards, p => p.index == 0);
            }

            if (extraReward == null) {
                JZLog.LogError("extra reward no find !!!!");
                m_labIntro.text = string.Empty;
            }
            else {
                string extra = string.Empty;
                // Only a numbered entry adds the buy-once text.
                if (extraReward.index != 0) {
                    extra = OTManager.Get("shop_commodity_only_buy_once");
                }

                // desc1 is used as a format string that receives rewardsNum.
                m_labIntro.text = string.Format(desc, extraReward.rewardsNum) + extra;
            }
        }
        else {
            m_labIntro.text = goods.desc1;
        }

        // The raw cost is shown, with no discount applied.
        m_labPrice.text = _shopCommodity.cost.ToString();

    }

    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(m_btnBuy).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(m_btnBuy).onPress -= _OnPress;
    }

}
