/*
 * Popup for buying one more skill purchase with diamonds, open only to players of VIP level 2 or
 * above. _Init picks the message text by VIP level; the buy button either calls the hero proxy,
 * shows a not-enough-diamonds alert, or opens the diamond shop, and then closes the panel in every
 * case. Closing by purchase also removes the panel from Panel.allPanels, while the back button
 * only recycles it.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// 兑换技能界面.
/// </summary>
public class ExchangeSkillPanel : Panel
{
    /// <summary>
    /// '返回'按钮.
    /// </summary>
    public UIButton btnBack;

    /// <summary>
    /// '购买'按钮.
    /// </summary>
    public UIButton btnBuy;

    /// <summary>
    /// 弹出框内容label
    /// </summary>
    public UILabel text;

    /// <summary>
    /// 弹出框按钮label
    /// </summary>
    public UILabel ok;


    /// <summary>
    /// Gets the proxy.
    /// </summary>
    private HeroProxy proxy
    {
        get
        {
            return (Facade.Instance.RetrieveProxy(HeroProxy.NAME)) as HeroProxy;
        }
    }


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBack).onClick += _OnBtnBack;
        Pool.GetComponent<UIEventListener>(btnBuy).onClick += _OnBtnBuy;

        if (PlayerManager.me.playerVipLevel >= 2)
        {
            // The price rises by 10 diamonds with each earlier purchase, e.g. BuyTimes 2 shows a
            // cost of 30.
            text.text = OTManager.Get("Hero_cost_diamond_buy_skill", ((SkillTimeManager.instance.BuyTimes + 1)*10).ToString());
            ok.text = OTManager.Get("Hero_buy");
        }
        else
        {
            text.text = OTManager.Get("Hero_need_vip_can_buy", "2");
            ok.text = OTManager.Get("Hero_buy");
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnBack).onClick -= _OnBtnBack;
        Pool.GetComponent<UIEventListener>(btnBuy).onClick -= _OnBtnBuy;
    }

    #region 事件
    private void _OnBtnBack(GameObject go)
    {
        Pool.Recycle(base.gameObject);
    }

    private void _OnBtnBuy(GameObject go)
    {
        // The VIP check is repeated here rather than taken from _Init, so it reflects the level at
        // click time.
        if ((PlayerManager.me.playerVipLevel) >= 2)
        {
            if ((PlayerManager.me.playerDiamond) > 10)
            {
                proxy.UpdateBuySkill();
            }
            else
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null).GetComponent<Alert>().ShowDiamondNotEnough(string.Empty);
            }
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
        }
        // Runs whichever branch was taken above, so the popup closes after the purchase request,
        // the alert or the shop notification.
        _CloseSkillPanel();
    }
    #endregion

    #region HELPER
    private void _CloseSkillPanel()
    {
        Pool.Recycle(base.gameObject);
        Panel.allPanels.Remove(this);
    }
    #endregion

}
