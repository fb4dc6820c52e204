/*
 * Panel for trading diamonds for stamina. _PreStart blanks the labels, and _Init hooks the buttons
 * and calls UpdateContent, which takes the price row and exchange limit from
 * phyStrengthExchangeItems. OK sends the PHY_STRENGTH_EXCHANGE notification only after the diamond
 * and limit checks pass, and cancel returns the object to the pool. Nothing in this class calls
 * UpdateContent after _Init.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class PhyStrengthExchangePanel : Panel 
{

    public UIButton btnCancel;
    public UIButton btnOK;

    public UILabel txtContent;
    public UILabel txtDiamiond;
    public UILabel txtpsPs;

    // 可兑换次数
    private int maxCount;
    /// <summary>
    /// Price row from UpdateContent, read by the OK diamond check.
    /// </summary>
    private PhyStrengthExchangeItem item;

    protected override void _PreStart()
    {
        txtContent.text = string.Empty;
        txtDiamiond.text = string.Empty;
        txtpsPs.text = string.Empty;
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        // The base initialisation runs before the labels are filled.
        base._Init();
        UpdateContent();
    }

    /// <summary>
    /// Diamond shortage is checked before the limit. At the limit, VIP 0 gets the
    /// diamond_vip_goto_buy_phy alert and VIP 1 to 14 the diamond_vip_goto_buy_phy1 alert, both
    /// opening the diamond shop; VIP 15 or more only gets a hint.
    /// </summary>
    private void _OnClickBtnOK(GameObject go)
    {
        if (PlayerManager.me.playerDiamond < item.diamond)
        {
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough();
        } 
        else if (PlayerManager.me.playerexchangePs >= maxCount)
        {
            if (PlayerManager.me.playerVipLevel < 1)
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("diamond_vip_goto_buy_phy"),() =>{
                    Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
                });
            }
            else if(PlayerManager.me.playerVipLevel >= 15)
            {
                Hint.Show(OTManager.Get("diamond_vip_goto_buy_phy2"));
            }
            else
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("diamond_vip_goto_buy_phy1"), () =>
                {
                    Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
                });
                
            }
        }
        
        else
        {
            Facade.Instance.SendNotification(ShopNotes.PHY_STRENGTH_EXCHANGE);
        }
    }

    private void _OnClickBtnCancel(GameObject go)
    {
        // Recycles the object to the pool instead of going through the panel close path.
        Pool.Recycle(gameObject);

        Audio.PlayClickCancle();
    }

    protected override void _Dispose()
    {

        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;

        base._Dispose();
    }

    public void UpdateContent()
    {
        int curTimes = Mathf.Max(0, (int)PlayerManager.me.playerexchangePs);
        // The limit is the index of the first row needing more VIP than the player has, e.g. rows
        // needing VIP 0,1,3 give 2 at VIP 2, or the table length if no row does.
        maxCount = System.Array.FindIndex(TPLManager.instance.phyStrengthExchangeItems, it => it.vip > PlayerManager.me.playerVipLevel);
        if (maxCount < 0) maxCount = TPLManager.instance.phyStrengthExchangeItems.Length;
        // The current exchange count picks the price row; past the table's end the last row is shown.
        item = TPLManager.instance.phyStrengthExchangeItems[Mathf.Min(curTimes, TPLManager.instance.phyStrengthExchangeItems.Length - 1)];
        txtDiamiond.text = item.diamond.ToString();
        txtpsPs.text = item.phyStrength.ToString();
        txtContent.text = string.Format(OTManager.Get("buy_times", new string[2] { PlayerManager.me.playerexchangePs.ToString(), maxCount.ToString() }));
    }

  

}
