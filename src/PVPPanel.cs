/*
 * Drives the main PVP screen. _Init wires the buttons and the hero image and checks the tutorial
 * and defence-team state, and _Opened asks for a refresh through UPDATE_PVP_PANEL.
 * UpdatePVPPanelInfo then redraws team power, remaining attempts, rank, cooldown and opponent rows
 * from the PVPProxy data. Most buttons only play a sound and send a PureMVC notification, so the
 * real work happens in whatever handles those notes. _timeLeft is shared state: UpdatePVPPanelInfo
 * sets it and starts TimeCount, and TimeCount counts it down once a second and restores the
 * ready-state buttons at zero. _Dispose undoes _Init's subscriptions and pops the town UI state
 * that _Init pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol; 
using JZWLEngine;
using JZWLEngine.Managers;
using JZWLEngine.Util;
using UnityEngine;

using System.Collections;

public class PVPPanel : Panel
{	
    /// <summary>
    /// Cooldown length in seconds (600). UpdatePVPPanelInfo subtracts the time elapsed since
    /// pvp_internal_time from it, and TimeCount counts the remainder down one per second.
    /// </summary>
    private const long SECONDOFMINUTE = 10 * 60;

    #region UI Elements
    public UIButton btnWebClose;         
    public UIButton btnClose;             
    public UIButton btnPVPRank;          
    public UIButton btnReward;        
    public UIButton btnChange;            
    public UIButton btnFightRecord;      
    public UIButton btnRecharge;           
    public UIButton btnPVPFight;            
    public UIButton btnResetPVP;     
    public UIButton btnBuyPVPCount;         
    public UISprite btnShow;
    public UILabel txtPvPRemainTime;        
    public UILabel txtMyPVPRank;           
    public UILabel txtMyPower;             
    public UILabel txtTimeCount;            
    public UITexture imgFirstHero;
    public GameObject objTime;
    public Phalanx phalanx;
    #endregion

    /// <summary>
    /// Seconds of challenge cooldown still to run. UpdatePVPPanelInfo writes it and TimeCount
    /// decrements it, so two TimeCount coroutines running at once would each decrement it and count
    /// twice as fast.
    /// </summary>
    private long _timeLeft;

    /// <summary>
    /// Extra rightward shift, in local units, applied to every odd-indexed opponent row.
    /// </summary>
    public float xOffset = 40.0f;

    /// <summary>
    /// Local position of the first odd-indexed opponent row as the phalanx laid it out. It is
    /// captured only while still zero, so repeated refreshes offset from the same base instead of
    /// adding xOffset again each time.
    /// </summary>
    private Vector3 _secondPlayerTempPos = Vector3.zero;

    public PVPPanel()
    {

    }

    /// <summary>
    /// obtain the proxy at proper time
    /// </summary>
    public PVPProxy proxy
    {
        get
        {
            // Looked up from the facade on every access rather than cached, so it gives whatever
            // PVPProxy is registered at call time. The as-cast yields null if a proxy of another
            // type is registered under that name.
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    protected override void _PreStart()
    {
         // Cleared so no stale rank shows before UpdatePVPPanelInfo fills it from the proxy.
         txtMyPVPRank.text = string.Empty;
    }

    protected override void _Init()
    {
        // Kept hidden here; UpdatePVPPanelInfo shows the timer only in its cooldown branch.
        objTime.SetActive(false);

        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnPVPRank).onClick += _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(btnReward).onClick += _OnClickBtnReward;
        Pool.GetComponent<UIEventListener>(btnChange).onClick += _OnClickBtnChange;
        Pool.GetComponent<UIEventListener>(btnFightRecord).onClick += _OnClickBtnFightRecord;
        Pool.GetComponent<UIEventListener>(btnRecharge).onClick += _OnClickBtnRecharge;
        Pool.GetComponent<UIEventListener>(btnPVPFight).onClick += _OnPVPFightClick;
        Pool.GetComponent<UIEventListener>(btnResetPVP).onClick += _OnPVPReset;
        Pool.GetComponent<UIEventListener>(btnBuyPVPCount).onClick += _OnClickBuyPVPCount;
        Pool.GetComponent<UIEventListener>(imgFirstHero).onClick += _OnHeroClick;

        // Unity object test: false when the reference is unassigned or destroyed.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        
        btnClose.gameObject.SetActive(true);


        //TOTURIAL GO!
        if (!GuideModule.IsToturialPassed(ToturialType.Set_PVP_Team))
        {
            JZLog.Log("IsToturialPassed*******Set_PVP_Team" + HeroManager.instance.GetTeamHeroIDs((int)FormationPanelType.TYPE_PVP).Count);
            //First Check Level
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showPvPLevel && HeroManager.instance.GetTeamHeroIDs((int)FormationPanelType.TYPE_PVP).Count== 0)
            {
                Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.Set_PVP_Team, (int)FormationPanelType.TYPE_PVP });
            }
        }

        
        //Check if we have team
        if (HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)FormationPanelType.TYPE_PVP).Count == 0)
        {
            // This hint reads the PlayerPrefs team ids, the same source that UpdatePVPPanelInfo
            // and the challenge button use.
            Hint.Show(OTManager.Get("PVP_no_pvp_defend_team"));
        }
        // Pushes a town UI state that _Dispose pops, so the two calls must stay paired.
        Facade.Instance.SendNotification(TownNotes.PUSH_TOWNUI_STATE, TownBaseUI.State.Bar_Menu_DisableTask);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnPVPRank).onClick -= _OnClickBtnRank;
        Pool.GetComponent<UIEventListener>(btnReward).onClick -= _OnClickBtnReward;
        Pool.GetComponent<UIEventListener>(btnChange).onClick -= _OnClickBtnChange;
        Pool.GetComponent<UIEventListener>(btnFightRecord).onClick -= _OnClickBtnFightRecord;
        Pool.GetComponent<UIEventListener>(btnRecharge).onClick -= _OnClickBtnRecharge;
        Pool.GetComponent<UIEventListener>(btnPVPFight).onClick -= _OnPVPFightClick;
        Pool.GetComponent<UIEventListener>(btnResetPVP).onClick -= _OnPVPReset;
        Pool.GetComponent<UIEventListener>(btnBuyPVPCount).onClick -= _OnClickBuyPVPCount;
        Pool.GetComponent<UIEventListener>(imgFirstHero).onClick -= _OnHeroClick;
        imgFirstHero = null;

        // Stopped by its string name because it is started by name; a coroutine started from a
        // string can only be stopped this way.
        StopCoroutine("TimeCount");
        Facade.Instance.SendNotification(TownNotes.POP_TOWNUI_STATE, TownBaseUI.State.Bar_Menu_DisableTask);
    }

    private void _OnHeroClick(GameObject go)
    {
        // The collider is disabled so repeated taps cannot start another animation.
        // PlayRandAnimation's return value is used as the Invoke delay in seconds, after which
        // _SetAnimationClickEnable turns the collider back on.
        imgFirstHero.collider.enabled = false;
        Invoke("_SetAnimationClickEnable", PVPAnimationCamera.pvpInstance.PlayRandAnimation());
    }

    private void _SetAnimationClickEnable()
    {
        imgFirstHero.collider.enabled = true;
    }

    protected override void _Opened()
    {
        JZLog.Log("------------------------------------------PVP Opengd ---");
        base._Opened();
        // Sent after base._Opened so every opening ends with a full refresh of the panel data.
        Facade.Instance.SendNotification(PVPNote.UPDATE_PVP_PANEL);
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(PVPNote.HIDE_PVP_PANEL);
        Facade.Instance.SendNotification(TaskNotes.TASK_HIDE_TARGET_PANEL,GotoCmd.Type.Sports);          
    }

    private void _OnClickBtnRank(GameObject go)
    {
        Audio.PlayClickOk();
        proxy.GetPVPRankInfo();
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_RANK_PANEL);
    }

    private void _OnClickBtnReward(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_REWARD_PANEL);  
    }

    private void _OnClickBtnChange(GameObject go)
    {
        Audio.PlayClickOk();
        // Refresh is blocked for top ranks. For example, with pvp_No_Refresh_Rank 10, rank 5 shows
        // the hint and stops, while rank 20 requests a new panel update.
        if (proxy.pvp_player_down.pvp_rank <= PlayerManager.instance.pvp_No_Refresh_Rank)
        {
            Hint.Show(OTManager.Get("PVP_NO_REFRESH", PlayerManager.instance.pvp_No_Refresh_Rank.ToString()));
            return;
        }
        Facade.Instance.SendNotification(PVPNote.UPDATE_PVP_PANEL);
    }

    private void _OnClickBtnFightRecord(GameObject go)
    {
        Audio.PlayClickOk();
        // Clears the flag that UpdatePVPPanelInfo reads to show btnShow, and hides btnShow at
        // once.
        PVPManager.instance.isOperate = false;
        btnShow.gameObject.SetActive(false);
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL);
    }

    private void _OnClickBtnRecharge(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(ShopNotes.SHOW_SHOP,ShopCommodity.ShopType.PVP);        
    }

    private void _OnPVPFightClick(GameObject go)
    {
        Audio.PlayClickOk();

        // Opens the PVP formation editor. Both callbacks send the same UPADAE_PVP_PANEL_INFO note,
        // so the panel refreshes whether the player confirms or cancels.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation()
        {
            type = (int)FormationPanelType.TYPE_PVP,
            onConfirm = _OnClickFormationPanelFight,
            onCancel = _OnClickFormationPanelClose
        });
    }

    public void _OnClickFormationPanelClose()
    {
        Facade.Instance.SendNotification(PVPNote.UPADAE_PVP_PANEL_INFO);
    }

    public void _OnClickFormationPanelFight()
    {
        Facade.Instance.SendNotification(PVPNote.UPADAE_PVP_PANEL_INFO);
    }

    private void _OnPVPReset(GameObject go)
    {    
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(PVPNote.RESET_PVP_DATA);        
    }

    private void _OnClickBuyPVPCount(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(PVPNote.PVP_RECHARGE);
    }

    public void UpdatePVPPanelInfo()
    {

        //check no Save
        {
            // btnShow mirrors PVPManager.isOperate on every refresh; _OnClickBtnFightRecord clears
            // that flag.
            if (PVPManager.instance.isOperate)
            {
                btnShow.gameObject.SetActive(true);
            }
            else
            {
                btnShow.gameObject.SetActive(false);
            }
        }

        int herocount = HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)FormationPanelType.TYPE_PVP).Count;
        if (herocount > 0)
        {
            int allpower = 0;
            // The PlayerPrefs team is sorted by each hero's queue value and rebuilt from tplID.
            // Those ids feed the power sum, and petIdList[0] chooses the model rendered into
            // imgFirstHero.
            List<int> petIdList = HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)FormationPanelType.TYPE_PVP);
            List<HeroData> heroList = petIdList.ConvertAll(item=>HeroManager.instance.GetHeroByPetid(item));
            heroList.Sort((a,b)=> { return a.queue.CompareTo(b.queue); });

            petIdList = heroList.ConvertAll(item => item.tplID );

            // Sums every team member's power; for example, heroes with 100, 250 and 300 power show
            // 650.
            for (int i = 0; i < herocount; i++)
            {
                allpower += HeroManager.instance.GetHeroByPetid(petIdList[i]).power;
            }

            txtMyPower.text = allpower.ToString();
            imgFirstHero.gameObject.SetActive(true);

            // The camera is activated before its targetTexture is handed to the UITexture. The
            // model is rebuilt only when the first hero id differs from the one already shown.
            if (!PVPAnimationCamera.pvpInstance.gameObject.activeSelf)
                PVPAnimationCamera.pvpInstance.gameObject.SetActive(true);

            imgFirstHero.mainTexture = PVPAnimationCamera.pvpInstance.heroCamera.camera.targetTexture;
            if (PVPAnimationCamera.pvpInstance.GetCurrentHeroId() != petIdList[0])
                PVPAnimationCamera.pvpInstance.CreateAnimationHero(petIdList[0]);
        }
        else
        {
            txtMyPower.text = "0";
        }
        
        if (proxy.pvp_player_down != null)
        {
            // Shown as remaining over maximum, for example "3/5".
            txtPvPRemainTime.text = proxy.pvp_player_down.pvp_times.ToString() + "/" + proxy.pvp_player_down.pvp_max_time;

            txtMyPVPRank.text = proxy.pvp_player_down.pvp_rank.ToString();

            // For example, an interval of 120 gives 480 and takes the cooldown branch. An interval
            // of 700 gives -100 and takes the ready branch.
            _timeLeft = SECONDOFMINUTE - TimeManager.instance.GetTimeInterval(proxy.pvp_player_down.pvp_internal_time);

            // Three states: no attempts left, still cooling down, or ready to refresh opponents.
            if (proxy.pvp_player_down.pvp_times == 0)
            {
                btnChange.gameObject.SetActive(false);
                objTime.SetActive(false);
                // The buy button appears only if the VIP tier allows buys and not all are used.
                // With max_buy_pvp_times 3, a buy_pvp_time of 2 shows it and 3 leaves it as it
                // was.
                if (TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].max_buy_pvp_times > 0 && proxy.pvp_player_down.buy_pvp_time < TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].max_buy_pvp_times)
                    btnBuyPVPCount.gameObject.SetActive(true);
            }
            else if (_timeLeft > 0)
            {
                btnChange.gameObject.SetActive(false);
                objTime.SetActive(true);
                btnBuyPVPCount.gameObject.SetActive(false);
                if (TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].can_cancel_pvp_cd_time == 1)
                {
                    btnResetPVP.gameObject.SetActive(true);
                }
                // Stopping first keeps a single TimeCount running, so _timeLeft is not decremented
                // twice per second.
                StopCoroutine("TimeCount");
                // Unity cannot start a coroutine on an inactive GameObject, so the countdown
                // starts only while the panel is active.
                if (gameObject.activeSelf)
                    StartCoroutine("TimeCount");
            }
            else
            {
                objTime.SetActive(false);
                btnResetPVP.gameObject.SetActive(false);
                btnChange.gameObject.SetActive(true);                
            }

            int count = proxy.pvp_player_down.pvp_fight_players.Length;
            // The phalanx is reset for count items before items[0] to items[count-1] are read
            // below.
            phalanx.Reset(1, count, count);

            if (count > 0)
            {
                Player_list_hero[] rankList = proxy.pvp_player_down.pvp_fight_players;
                // Sorts by ascending rank in place; rankList is the proxy's own array, so the
                // proxy's order changes too.
                Array.Sort(rankList, (p1, p2) => { return p1.rank.CompareTo(p2.rank); });

                //change the playerInfo processing to fit the UI
                for (int i = 0; i < count; i++)
                {
                    // Every odd-indexed row is placed at the cached base plus xOffset to the
                    // right.
                    if (i % 2 == 1)
                    {
                        if (_secondPlayerTempPos == Vector3.zero)
                        {
                            _secondPlayerTempPos = phalanx.items[i].transform.localPosition;
                        }
                        phalanx.items[i].transform.localPosition = _secondPlayerTempPos + xOffset * Vector3.right;
                    }
                    phalanx.items[i].GetComponent<PVPPlayerInfoItem>().UpdatePVPPlayerInfo(rankList[i]);
                }
            }
        }
    }

    IEnumerator TimeCount()
    {
        while (true)
        {
            if (_timeLeft > 0)
            {
                // Waits a full second before each decrement, so the label first changes one second
                // after start.
                yield return new WaitForSeconds(1);
                _timeLeft--;
                txtTimeCount.text = TimeManager.instance.ChangeTime(_timeLeft);
                txtTimeCount.gameObject.SetActive(true);
            }
            else
            {
                // At zero, puts back the same ready-state buttons that UpdatePVPPanelInfo's last
                // branch sets, then ends the coroutine.
                txtTimeCount.gameObject.SetActive(false);
                btnChange.gameObject.SetActive(true);
                btnResetPVP.gameObject.SetActive(false);
                objTime.SetActive(false);
                yield break;
            }
        }
    }

    public void UpdatePVPTimes()
    {
        // Refreshes the attempt count and sets the buttons for the attempts-available state
        // without touching the cooldown timer.
        txtPvPRemainTime.text = proxy.pvp_player_down.pvp_times.ToString() + "/" + proxy.pvp_player_down.pvp_max_time;
        btnBuyPVPCount.gameObject.SetActive(false);
        btnChange.gameObject.SetActive(true);

    }


    protected override void OnDestroy()
    {
        // Shuts down the shared animation camera that feeds imgFirstHero, then hides its object
        // before base cleanup.
        PVPAnimationCamera.pvpInstance.Dispose();
        if (PVPAnimationCamera.pvpInstance.gameObject != null)
            PVPAnimationCamera.pvpInstance.gameObject.SetActive(false);
        base.OnDestroy();
    }
}
