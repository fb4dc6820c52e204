/*
 * Holds the PVP state received from the server and connects it to the panels. OnRegister hooks one
 * handler per protocol id and then requests rank and reward data. Each handler stores its reply in
 * a public field and sends a notification, and the matching panel reacts by reading those fields.
 * Request methods only send messages, so results arrive later through the handlers. A challenge
 * starts with CheckPVPChallengeTime, then either opens the formation module or, on a count or
 * cooldown error, offers a diamond purchase or a reset; OnRemove unhooks every listener.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class PVPProxy : Proxy
{
    /// <summary>
    /// Key under which panels fetch this proxy with RetrieveProxy.
    /// </summary>
    public new static string NAME = "PVPProxy";

    /// <summary>
    /// Compared in _OnPVPCheckChallengeTime: the first leads to the buy prompt and the second to
    /// the reset prompt.
    /// </summary>
    private const int ERR_PVP_FIGHT_COUNT = 2100000;
    private const int ERR_PVP_FIGHT_TIME = 2100001;


    /// <summary>
    /// Set by a fight-record row's share button; the share methods use it to index
    /// get_Fight_RecordDown.
    /// </summary>
    public int index;


    public NetProtocol.Pvp_player_infoDown pvp_player_down;
    public NetProtocol.Pvp_rank_dataDown player_RankDown;
    public NetProtocol.Player_pet_list[] playerPet_List;
    public NetProtocol.Buy_pvp_timesDown buy_pvp_timesDown;

    private long _currentChallengePlayerId;
    public long currentChallengePlayerId
    {
        get { return _currentChallengePlayerId; }
        set { _currentChallengePlayerId = value; }
    }

    /// <summary>
    /// Sorted newest first on arrival; record rows read it by position.
    /// </summary>
    public NetProtocol.Get_Fight_RecordDown[] get_Fight_RecordDown;
    public Dictionary<string, string> tplIconNameToSpriteName;
    public NetProtocol.Rank_pvp_MaxDown rankData;
    /// <summary>
    /// Diamond costs checked before the reset and buy requests are sent.
    /// </summary>
    public const int RESETNEEDDIAMOND = 50;
    public const int BUYNEEDDIAMOND = 100;
    /// <summary>
    /// isMaxRank turns true on any 21009 reply and is never cleared by this class; isFirstWin is
    /// recomputed on each successful 21011 reply.
    /// </summary>
    public bool isMaxRank;
    public bool isFirstWin;
    private string _notice;
    /// <summary>
    /// Set only inside the class; the buy handler writes it before SHOW_PVP_BUY_NOTICE, so
    /// PVPBuyNoticePanel reads the fresh text.
    /// </summary>
    public string notice
    {
        get { { return _notice; } }
        private set { { _notice = value; } }
    }
    public PVPProxy()
        : base(NAME)
    {

    }

    /// <summary>
    /// The two requests at the end are sent only after every listener has been added.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<Pvp_player_infoDown>>(21004, _OnPVPInfoUpdate);
        ProtocolManager.AddListener<PtAction<Pvp_rank_dataDown>>(21007, _OnPVPRankInfoUpdate);

        ProtocolManager.AddListener<PtAction<Player_pet_list[]>>(21010, _OnPlayerPetUpdate);
        ProtocolManager.AddListener<PtAction<Buy_pvp_timesDown>>(21006, _OnPVPBuyTime);

        ProtocolManager.AddListener<PtAction<Get_Fight_RecordDown[]>>(24000, _OnPVPFightRecordDown);
        ProtocolManager.AddListener<PtAction<Request_fight_dataDown>>(24001, _OnRequestFightDataDown);
        ProtocolManager.AddListener(64004, _OnPVPTeamUpdate);

        ProtocolManager.AddListener(22001, _OnPVPCheckChallengeTime);
        ProtocolManager.AddListener(22004, _OnPVPResetDown);

        ProtocolManager.AddListener(21008, _OnPVPNotice);
        ProtocolManager.AddListener<PtAction<Rank_pvp_MaxDown>>(21009, _OnPVPRankReword);
        ProtocolManager.AddListener<PtAction<Rank_pvp_winCountDown>>(21011, _OnPVPWinCount);
        ProtocolManager.AddListener<PtAction<Pvp_reward_tplDown>>(17001, _OnPVPRewardUpdate);
        GetPVPRankInfo();
        GetPVPReward();
    }

    /// <summary>
    /// isFirstWin ends true only when exactly one winCount entry equals 1. For example, [0,1,0]
    /// gives true, while [1,0,1] sets it at the first 1, clears it at the second and stops. An
    /// error code leaves the previous value.
    /// </summary>
    private void _OnPVPWinCount(int errCode, Rank_pvp_winCountDown down = null)
    {
        if (errCode==0)
        {
            isFirstWin = false;
            for (var i = 0; i < down.winCount.Length; i++)
            {
                if (!isFirstWin)
                {
                    if (down.winCount[i]==1)
                    {
                        isFirstWin= true;
                        
                    }
                }
                else
                {
                    if (down.winCount[i] == 1)
                    {
                        isFirstWin = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// args[0] carries the error code for these untyped listeners.
    /// </summary>
    private void _OnPVPTeamUpdate(params object[] args)
    {
        if ((int)args[0]==0)
        {
            SendNotification("UPADAE_PVP_PANEL");
        }
    }

    /// <summary>
    /// Stores the reply and raises isMaxRank without checking errCode.
    /// </summary>
    private void _OnPVPRankReword(int errCode, Rank_pvp_MaxDown down = null)
    {
        rankData = down;
        isMaxRank = true;

    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Pvp_player_infoDown>>(21004, _OnPVPInfoUpdate);
        ProtocolManager.RemoveListener<PtAction<Pvp_rank_dataDown>>(21007, _OnPVPRankInfoUpdate);
        ProtocolManager.RemoveListener<PtAction<Player_pet_list[]>>(21010, _OnPlayerPetUpdate);
        ProtocolManager.RemoveListener<PtAction<Buy_pvp_timesDown>>(21006, _OnPVPBuyTime);

        ProtocolManager.RemoveListener<PtAction<Get_Fight_RecordDown[]>>(24000, _OnPVPFightRecordDown);
        ProtocolManager.RemoveListener<PtAction<Request_fight_dataDown>>(24001, _OnRequestFightDataDown);
        ProtocolManager.RemoveListener(64004, _OnPVPTeamUpdate);

        ProtocolManager.RemoveListener(22001, _OnPVPCheckChallengeTime);
        ProtocolManager.RemoveListener(22004, _OnPVPResetDown);

        ProtocolManager.RemoveListener(21008, _OnPVPNotice);
        ProtocolManager.RemoveListener<PtAction<Rank_pvp_MaxDown>>(21009, _OnPVPRankReword);
        ProtocolManager.RemoveListener<PtAction<Rank_pvp_winCountDown>>(21011, _OnPVPWinCount);
        ProtocolManager.RemoveListener<PtAction<Pvp_reward_tplDown>>(17001, _OnPVPRewardUpdate);

        // Only these three caches are cleared; the pet list, records, rank reward and reward
        // templates keep their last values.
        pvp_player_down = null;
        player_RankDown = null;
        buy_pvp_timesDown = null;
    }

    private void _OnPVPNotice(params object[] args)
    {
        Debug.Log("收到别人打我");
        JZLog.Log("-------------------------------------------收到别人打我 ---------------------------------------------");
        // The panel refresh is sent even on a nonzero code; only the operate flag depends on
        // success.
        if ((int)args[0] == 0)
        {
            PVPManager.instance.isOperate = true;

        }
        SendNotification("UPADAE_PVP_PANEL");
    }

    private void _OnPVPResetDown(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            // Relies on pvp_player_down from an earlier 21004 reply; zeroing pvp_internal_time
            // before the refresh lets the panel redraw without a new info request.
            pvp_player_down.pvp_internal_time = 0;
            SendNotification("UPADAE_PVP_PANEL");
        }
        else
        {
            JZLog.Log((int)args[0]);
        }
    }

    private void _OnPVPRewardUpdate(int errCode, Pvp_reward_tplDown down = null)
    {
        if (errCode == 0)
        {
            pvp_reward_tplDown = down;
            SendNotification("UPDATE_PVP_REWARD_PANEL");
        }
    }


    public Pvp_reward_tplDown pvp_reward_tplDown;
    private void _OnPVPBuyTime(int errCode, Buy_pvp_timesDown down = null)
    {
        // The notice panel is hidden whatever the result. On success, the counts are copied into
        // the cached info, which must already be loaded, before the times update and the buy
        // notice are shown.
        SendNotification("HIDE_PVP_NOTICE_PANEL");
        if (errCode == 0)
        {
            _notice = OTManager.Get("PVP_buy_success");
            pvp_player_down.pvp_times = down.pvp_times;
            pvp_player_down.buy_pvp_time = down.pvp_buy_times;
            SendNotification("UPDATE_PVP_TIMES");
            SendNotification("SHOW_PVP_BUY_NOTICE");
        }
    }

    private void _OnPVPCheckChallengeTime(params object[] args)
    {
        // Code 0 goes straight to formation; the two known error codes lead to a purchase or reset
        // prompt, and any other code does nothing.
        if ((int)args[0] == 0)
        {
            ChallengePlayer();
        }
        else if ((int)args[0] == ERR_PVP_FIGHT_COUNT)
        {
            // A VIP level with a buy limit of 0 cannot purchase, so the player is shown the
            // diamond alert with a charge message instead.
            if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times == 0)
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_buy_pvp_time"));
            }
            else
            {
                SendEnsureRecharge();
            }
        }
        else if ((int)args[0] == ERR_PVP_FIGHT_TIME)
        {
            // The same VIP check as above guards the cooldown reset.
            if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times == 0)
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_reset_pvp_cd"));
            }
            else
            {
                ResetPVP();
            }
        }
    }

    private void _OnPVPRankInfoUpdate(int errorcode, Pvp_rank_dataDown args)
    {
        if (errorcode == 0)
        {
            player_RankDown = args;
            // Ascending rank, so rank 1 comes first.
            Array.Sort(player_RankDown.rank_player_list,
                (NetProtocol.Player_list p1, Player_list p2) => { return p1.rank.CompareTo(p2.rank); });
            SendNotification("UPDATE_PVP_RANK_PANEL");

        }
        else
        {
            JZLog.Log("获取PVP排行面板信息失败");
        }
    }

    private void _OnPlayerPetUpdate(int errorcode, Player_pet_list[] args = null)
    {
        if (errorcode == 0)
        {
            playerPet_List = args;
            for (int i = 0; i < playerPet_List.Length; i++)
            {
                // Leaves the list in ascending queue order before the panels are told.
                Array.Sort(playerPet_List, (Player_pet_list p1, Player_pet_list p2) => { return p1.queue.CompareTo(p2.queue); });

            }
            SendNotification("Get_PLAYER_PET_INFO");

        }
    }

    private void _OnPVPInfoUpdate(int errorcode, NetProtocol.Pvp_player_infoDown args)
    {
        if (errorcode == 0)
        {
            pvp_player_down = args;
            SendNotification("UPADAE_PVP_PANEL");
        }
    }

    private void _OnRequestFightDataDown(int errCode, Request_fight_dataDown down = null)
    {
        if (errCode == 0)
        {
            SendNotification("REPLAY_PVP_RECORD", down.fight_data);
        }
        else
        {
            JZLog.Log("获取战报信息");
        }
    }

    private void _OnPVPFightRecordDown(int errCode, Get_Fight_RecordDown[] down = null)
    {
        if (errCode == 0)
        {
            get_Fight_RecordDown = down;
            // Descending fight_time: a record at time 200 comes before one at 100, so row 0 is the
            // newest.
            Array.Sort(get_Fight_RecordDown,
                (Get_Fight_RecordDown p1, Get_Fight_RecordDown p2) => { return p2.fight_time.CompareTo(p1.fight_time); });
            SendNotification("UPDATE_PVP_FIGHT_RECORD_PANEL");
        }
    }

    public void GetPVPInfo()
    {
        ProtocolManager.instance.SendMessage(21004);
    }

    public void ChallengePlayer()
    {
        // Opens the formation module; the player's confirm there calls _OnClickFightDelegate.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation
        {
            type = 8,
            onConfirm = _OnClickFightDelegate
        });
    }


    void _OnClickFightDelegate()
    {

        // Team heroes come first, then the target, which must be set in currentChallengePlayerId
        // before the player confirms.
        object[] args = new object[] { HeroManager.instance.GetTeamHeroIDs(8), currentChallengePlayerId };
        Facade.SendNotification("ENGER_PVP_DOTA", args);
    }

    public void GetPVPReward()
    {
        ProtocolManager.instance.SendMessage(17001);
    }

    public void CheckPVPChallengeTime()
    {
        ProtocolManager.instance.SendMessage(22001);
    }

    public void GetPlayerInfo(long _playerId)
    {
        // The reply arrives on 21010 in _OnPlayerPetUpdate, which sorts and stores the pets.
        ProtocolManager.instance.SendMessage(21010, new NetProtocol.Pvp_PlayerPet_dataUp()
        {
            playerId = _playerId,
        });

    }

    public void SendEnsureRecharge()
    {
        // The confirm callback checks in order: the purchase count against the VIP limit, then
        // diamonds, then it sends 21006. With buy_pvp_time 2 and a limit of 2 the limit branch
        // runs, and at VIP level 15 or above it only shows the full message.
        Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("PVP_buy_challenge_time_notice", BUYNEEDDIAMOND.ToString(), "5"), () => {  
            if (pvp_player_down.buy_pvp_time >= TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_buy_pvp_times)
            {
                if (PlayerManager.me.playerVipLevel >= 15)
                {
                    Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("PVP_charge_level_full"));
                }
                else
                {
                    Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("PVP_charge_to_buy_more_pvp_time"));
                }
            }
            else if (PlayerManager.me.playerDiamond < BUYNEEDDIAMOND)
            {
                Alert alert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>();

                alert.ShowDiamondNotEnough();
            }
            else
            {
                ProtocolManager.instance.SendMessage(21006);
            }
        },null);



    }

    public void GetPVPRankInfo()
    {
        ProtocolManager.instance.SendMessage(21007);
    }

    public void GetPVPRecordInfo()
    {
        ProtocolManager.instance.SendMessage(24000);
    }

    private void _OnOtherPlayerInfoUpdate()
    {
        SendNotification("UPDATE_PVP_PLAYERINFO_PANEL");
    }

    public void RequestPVPRecord(long id)
    {
        // The reply on 24001 is passed on as REPLAY_PVP_RECORD with the fight data.
        ProtocolManager.instance.SendMessage(24001, new Request_fight_dataUp
        {
            fight_data_id = id
        });
    }
    //战报分享
    public void ShareWorldPVPRecord(long id)
    {
        // Both share methods build the message from the record at index and differ only in type;
        // get_Fight_RecordDown must be loaded and index must be in range.
        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp()
        {

            type = 2,
            subtype = 2,
            content = OTManager.Get("share_guild"),
            name = get_Fight_RecordDown[index].player_name,
            level = get_Fight_RecordDown[index].player_level,
            icon = get_Fight_RecordDown[index].player_icon,
            fightId = id,
            isWin = (get_Fight_RecordDown[index].win_or_lose == 1)
        });
    }


    public void ShareGuildPVPRecord(long id)
    {
        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp()
        {
            type = 1,
            subtype = 2,
            content = OTManager.Get("share_guild"),
            name = get_Fight_RecordDown[index].player_name,
            level = get_Fight_RecordDown[index].player_level,
            icon = get_Fight_RecordDown[index].player_icon,
            fightId = id,
            isWin = (get_Fight_RecordDown[index].win_or_lose == 1)
        });
    }


    public void ResetPVP()
    {
        // Diamonds are checked when the player confirms, not when the prompt opens; the reply is
        // handled in _OnPVPResetDown.
        Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("PVP_reset_pvp_time", "50"), () => {
            if (PlayerManager.me.playerDiamond < RESETNEEDDIAMOND)
            {
                Alert alert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>();

                alert.ShowDiamondNotEnough();
            }
            else
            {
                ProtocolManager.instance.SendMessage(22004);
            }



        },null);
    }
}
