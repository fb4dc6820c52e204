/*
 * Shows the fight panel for one book turn: star rating, stamina cost, reward icons, sweep buttons
 * and, for elite turns, remaining daily tries. Awake wires the fight and sweep clicks, tints the
 * sweep buttons by VIP level and makes the first _Init call. SetTurn stores the turn and makes the
 * second call, which is the one that draws, so SetTurn has to follow Awake. Fight checks stamina
 * and then opens the formation module, whose confirm sends the enter-fight notification; sweep
 * sends a notification carrying the turn. Handlers are removed only in OnDestroy.
 */
using System;
using Config;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GUIBookTurnB : MonoBehaviour
{
    #region Const
    /// <summary>
    /// VIP levels needed for the single and the ten-time sweep. With a value of 0, every
    /// non-negative VIP level gets the white single-sweep tint.
    /// </summary>
    public const int WIPE_VIP_LEVEL = 0;
    public const int WIPE10_VIP_LEVEL = 4;
    /// <summary>
    /// Stars a turn needs before the sweep area is shown.
    /// </summary>
    public const int WIPE_STAR_LEVEL = 3;
    public const int INIT_LEVEL = 2;

    public const int MAX_WIPE_TIME = 10;
    public const int ELITE_MAX_WIPE_TIME = 3;
    #endregion
    #region Inspector
    public UIButton btnFight;
    public UIButton btnWipe;
    public UIButton btnWipe10;
    public UISprite spWipe;
    public UISprite spWipe10;
    public UIButton btnAddEliteTime;

    public UILabel txtPhyStrength;
    public UISprite[] imgStars;
    public UILabel txtWipeCount;
    public UILabel txtRemainWipeTimes;
    public UILabel txtEliteRemainTimes;

    public GameObject goRemainWipeTimesParent;
    public GameObject goEliteRemainTimesCount;
    public GameObject goWipeParent;
    public Phalanx phalanx;
    #endregion
    #region Fields
    BookTurn _turn;
    
    int _initCount;
    #endregion
    #region Attributes
    public BookProxy proxy
    {
        get 
        {
            return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        }
    }
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        // The extra-tries button and the remaining-times groups start hidden; _Init shows the
        // elite counter for elite turns.
        btnAddEliteTime.gameObject.SetActive(false);

        goRemainWipeTimesParent.SetActive(false);
        goEliteRemainTimesCount.SetActive(false);

        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnClickFight;
        Pool.GetComponent<UIEventListener>(btnWipe).onClick += _OnClickBtnWipe;

        btnWipe.hover = PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL ? Color.white : Color.gray;
        spWipe.color = PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL ? Color.white : Color.gray;

        btnWipe10.hover = PlayerManager.me.playerVipLevel >= WIPE10_VIP_LEVEL ? Color.white : Color.gray;
        spWipe10.color = PlayerManager.me.playerVipLevel >= WIPE10_VIP_LEVEL ? Color.white : Color.gray;

        _Init();
    }



    private void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnClickFight;
        Pool.GetComponent<UIEventListener>(btnWipe).onClick -= _OnClickBtnWipe;
        _turn = null;
        _initCount = 0;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Confirm callback for the formation module; it sends the stored turn to start the fight.
    /// </summary>
    private void FightDelegate()
    {
        Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", _turn);
    }
    private void _OnClickBtnPrepare(GameObject go)
    {

    }
    private void _OnClickBtnWipe(GameObject go)
    {
        Audio.PlayClickOk();
        // The body is an array holding the turn followed by two values of 1.
        Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _turn, 1, 1 });
    }

    private void ShowResetEliteLevel(Config.BookTurn turn, Turn_data turnData)
    {
        // The price shown and checked is for the next reset, break_times_today + 1. The diamond
        // check is repeated when the player confirms.
        Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips", BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1).ToString(), turnData.break_times_today.ToString()), () =>
         {
             if (PlayerManager.me.playerDiamond >= BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1))
             {
                 // Sends the server request with the turn id and the turn type cast to a byte.
                 ProtocolManager.Send(12905, new Reset_Elite_Wipe_TimeUp() { turn_id = turn.id, type = (byte)turn.type });
             }
             else
             {
                 Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(string.Empty);
             }
         }, null);
    }

    private void _OnClickFight(GameObject go)
    {
        Audio.PlayClickOk();

        if (_turn == null)
        {
            JZLog.LogError("Turn no find !!!!!!");
        }

        // If stamina is below the turn's cost, an alert is shown whose confirm opens the stamina
        // exchange panel.
        if (PlayerManager.me.playerPhysicalStrength < _turn.turn.vit)
        {
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("copy_lack_of_physical_power_and_buy"), () =>
            {
                Pool.Get("GUI_ExchangePhyStrength", Scene.Instance.uiLayer2D);
            }, null);
        }
        else
        {
            // Opens the formation module with type 1; FightDelegate runs when the player confirms.
            JZWLEngine.Managers.ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 1, onConfirm = FightDelegate });
        }
    }

    public void SetTurn(BookItem page)
    {
        // Any BookItem that is not a BookTurn leaves _turn null.
        _turn = page as BookTurn;
    
        _Init();
    }

    private void _Init()
    {
        _initCount++;
        if (_initCount < INIT_LEVEL)
        {
            return;
        }

        int i = 0;

        Turn_data turnData = BookManager.instance.GetTurnData(_turn);

        int starCount = 0;
        // No saved data means zero stars.
        starCount = (turnData != null) ? turnData.star : 0;

        // The sweep area is shown only at 3 or more stars.
        goWipeParent.SetActive(starCount >= WIPE_STAR_LEVEL);

        if (_turn.type == DotaType.Elite)
        {
            goEliteRemainTimesCount.SetActive(true);
            if (turnData != null)
            {
                // Remaining elite tries are shown as left/max; for example, maxTimes 3 with 1 used
                // shows 2/3. The Min caps the value at maxTimes.
                txtEliteRemainTimes.text = Mathf.Min(_turn.turn.maxTimes - turnData.wipe_times_today, _turn.turn.maxTimes) + "/" + _turn.turn.maxTimes;

                // Shows the extra-tries button once all daily tries are used.
                if (_turn.turn.maxTimes == turnData.wipe_times_today)
                {
                    btnAddEliteTime.gameObject.SetActive(true);
                }
            }
            else
            {
                btnAddEliteTime.gameObject.SetActive(false);
                txtEliteRemainTimes.text = _turn.turn.maxTimes + "/" + _turn.turn.maxTimes;
            }

            if (starCount >= WIPE_STAR_LEVEL)
            {
                // Reached only when turnData is non-null, since starCount is 0 without data. Shows
                // the remaining tries, but 0 remaining shows maxTimes instead; for example,
                // maxTimes 3 with 3 used shows 3.
                txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", Mathf.Min(_turn.turn.maxTimes - turnData.wipe_times_today == 0 ? _turn.turn.maxTimes : _turn.turn.maxTimes - turnData.wipe_times_today, _turn.turn.maxTimes).ToString());
            }
            else
            {
                // Below 3 stars, the text uses ELITE_MAX_WIPE_TIME, which is 3.
                txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", ELITE_MAX_WIPE_TIME.ToString());
            }
        }
        else if (_turn.type == DotaType.Normal)
        {
            goEliteRemainTimesCount.SetActive(false);
        }

        // The sweep tints are refreshed from the VIP thresholds only when the turn can be swept.
        if (starCount >= WIPE_STAR_LEVEL)
        {
            if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL)
            {
                spWipe.color = Color.white;
            }
            else
            {
                spWipe.color = Color.gray;
            }

            if (PlayerManager.me.playerVipLevel >= WIPE10_VIP_LEVEL)
            {
                spWipe10.color = Color.white;
            }
            else
            {
                spWipe10.color = Color.gray;
            }
        }

        // star count
        for (i = 0; i < imgStars.Length; i++)
        {
            // Lights the first starCount stars; for example, 2 stars enables images 0 and 1.
            imgStars[i].enabled = i < starCount;
        }
        
        if (_turn != null)
        {
            // phy strength
            txtPhyStrength.text = OTManager.Get("copy_physical_power_costed", "[72ff00]", _turn.turn.vit.ToString());

            // item
            int itemCount = Mathf.Min(phalanx.maxItemCount, _turn.turn.itemRewards.Count);
            
            // Rewards fill one row, capped at phalanx.maxItemCount. For example, 5 slots and 3
            // rewards shows 3 icons.
            phalanx.Reset(1, itemCount, phalanx.maxItemCount);

            for (i = 0; i < itemCount; i++)
            {
                phalanx.Get<ImageIcon>(i).UpdateContent(_turn.turn.itemRewards[i].itemId);
            }
        }
    }

    private void _SetButtonColor()
    {
        if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL)
        {
            btnWipe.hover = Color.white;
            spWipe.color = Color.white;
        }
        else
        {
            btnWipe.hover = Color.gray;
            spWipe.color = Color.gray;
        }

        if (PlayerManager.me.playerVipLevel >= WIPE10_VIP_LEVEL)
        {
            btnWipe10.hover = Color.white;
            spWipe10.color = Color.white;
        }
        else
        {
            btnWipe10.hover = Color.gray;
            spWipe10.color = Color.gray;
        }
    }

    void OnDestroy()
    {
        _Dispose();
    }
    #endregion
}
