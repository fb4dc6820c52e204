/*
 * Panel for trading diamonds for coins. _Init hooks both buttons and player updates, then calls
 * UpdateContent, which takes the price row and exchange limit from TPLManager's coinExchangeItems
 * and fills the history strip from ShopProxy's CoinExchangeDownList. OK sends the COIN_EXCHANGE
 * notification only after the diamond and limit checks pass. Cancel closes the panel and
 * dispatches CLOSE_COIN_EXCHANGE_PANEL, on which ShopProxy clears that list, so a reopened panel
 * starts with an empty strip.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;



public class CoinExchangePanel : Panel {

    public UIButton btnCancel;
    public UIButton btnOK;

    public UILabel txtContent;
    public UILabel txtDiamond;
    public UILabel txtCoin;
    public UISprite imgRewardBG;

    public UIScrollView scrollView;
    public UICenterOnChild centerOnChild;
    public PhalanxBox phalanxBoxReward;

    // 可兑换次数
    private int maxCount;

    // 消息提示偏移量
    private Vector3 _MoveOffset = new Vector3(0, -20, 0);

    /// <summary>
    /// True while _OnMoveFinished is attached to centerOnChild, so repeated UpdateContent calls
    /// attach it only once.
    /// </summary>
    private bool _moveFinishListener = false;
    /// <summary>
    /// Price row chosen by UpdateContent; _OnClickBtnOK reads its diamond cost, so UpdateContent
    /// must have run first.
    /// </summary>
    private CoinExchangeItem item;
    private ShopProxy proxy {
        get {
            return Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
        }
    }
    /// <summary>
    /// UPDATE_PLAYER is added here and removed in _Dispose.
    /// </summary>
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        EventManager.AddListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnPlayerInfoUpdate);
        UpdateContent();
    }

    /// <summary>
    /// Runs once after the first centering: it detaches itself, turns centerOnChild off so the
    /// player can scroll the strip freely, and lets the scroll view move back inside its bounds.
    /// </summary>
    private void _OnMoveFinished() {
        if (_moveFinishListener) {

            centerOnChild.onMoveFinished -= _OnMoveFinished;
            centerOnChild.enabled = false;
            scrollView.RestrictWithinBounds(false, false, true);
            _moveFinishListener = false;
        }
    }

    /// <summary>
    /// Public entry for the OK handler, passing this panel's own object as the sender.
    /// </summary>
    public void OnClickBtnOK() {
        _OnClickBtnOK(this.gameObject);
    }

    /// <summary>
    /// Checks run in order. Too few diamonds shows the shortage alert. Otherwise, reaching maxCount
    /// shows a VIP-dependent message: for example, VIP 3 with 5 of 5 used gets the
    /// diamond_vip_goto_buy1 alert, which opens the diamond shop, while VIP 15 or more only gets a
    /// hint. COIN_EXCHANGE is sent only when both checks pass.
    /// </summary>
    private void _OnClickBtnOK(GameObject go) {
        if (PlayerManager.me.playerDiamond < item.diamond) {
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough();
        }
        else if (PlayerManager.me.playerexchangeCoin >= maxCount) {
            if (PlayerManager.me.playerVipLevel <= 0) {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("diamond_vip_goto_buy"), () => {
                    Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
                });
            }
            else if (PlayerManager.me.playerVipLevel < 15) {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("diamond_vip_goto_buy1"), () => {
                    Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
                });
            }
            else {
                Hint.Show(OTManager.Get("diamond_vip_goto_buy2"));
            }
            
        }

        else {
            Facade.Instance.SendNotification(ShopNotes.COIN_EXCHANGE);
        }
    }

    private void _OnPlayerInfoUpdate() {
        Facade.Instance.SendNotification(HeroNotes.UPDATE_SKILL_CONTENT);
    }


    public void OnClickBtnCancel() {
        _OnClickBtnCancel(this.gameObject);
    }

    /// <summary>
    /// The panel is closed before the close event is dispatched, and the gold task target panel is
    /// hidden last.
    /// </summary>
    private void _OnClickBtnCancel(GameObject go) {
        Audio.PlayClickCancle();
        ToClosePanel();

        EventManager.instance.DispatchEvent(ShopGoodsManager.instance, ShopGoodsManager.CLOSE_COIN_EXCHANGE_PANEL);
        Facade.Instance.SendNotification(TaskNotes.TASK_HIDE_TARGET_PANEL, GotoCmd.Type.Gold);
    }

    protected override void _Dispose() {

        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnPlayerInfoUpdate);
        base._Dispose();
    }

    public void UpdateContent() {
        if (!_moveFinishListener) {
            centerOnChild.enabled = true;
            centerOnChild.onMoveFinished += _OnMoveFinished;
            _moveFinishListener = true;
        }

        // The count of exchanges made today is the table index of the next price, for example
        // after 2 exchanges row 2 sets the cost; past the table's end the last row is shown.
        int curTimes = Mathf.Max(0, (int)PlayerManager.me.playerexchangeCoin);
        // The limit is the index of the first row needing a higher VIP than the player's, for
        // example rows with vip 0,0,1,2 at VIP 1 give 3. If no row needs a higher VIP, FindIndex
        // returns -1 and the whole table is available.
        maxCount = System.Array.FindIndex(TPLManager.instance.coinExchangeItems, it => it.vip > PlayerManager.me.playerVipLevel);
        if (maxCount < 0) maxCount = TPLManager.instance.coinExchangeItems.Length;
        item = TPLManager.instance.coinExchangeItems[Mathf.Min(curTimes, TPLManager.instance.coinExchangeItems.Length - 1)];
        txtDiamond.text = item.diamond.ToString();
        txtCoin.text = (item.coin).ToString();
        txtContent.text = string.Format(OTManager.Get("buy_times", new string[2] { PlayerManager.me.playerexchangeCoin.ToString(), maxCount.ToString() }));

        var dowms = proxy.CoinExchangeDownList;
        var rewardCount = dowms.Count;
        imgRewardBG.gameObject.SetActive(rewardCount > 0);
        phalanxBoxReward.Reset(rewardCount, 1, rewardCount);

        for (int i = 0; i < rewardCount; i++) {
            phalanxBoxReward.items[i].GetComponent<CoinExchangePanelItem>().item = dowms[i];
        };

        // Second-to-last entry, e.g. 5 rewards give index 3; centering on it only when there are
        // more than 3 keeps the newest results in view.
        var scrollTo = Mathf.Max(0, rewardCount-2);
        if (rewardCount > 3) {
            centerOnChild.CenterOn(phalanxBoxReward.items[scrollTo].transform);
        }
        

    }
}
