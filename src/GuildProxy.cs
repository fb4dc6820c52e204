/*
 * Wraps the guild server protocol for PureMVC. Public methods send requests through
 * ProtocolManager; OnRegister hooks handlers for the replies it handles, which read the error code
 * (0 means success) and turn results into notifications, hints or alerts, while OnRemove undoes
 * the same hooks. A guild fight runs in three steps that share fields: GuildFightOffenive stores
 * the target's id and icon, the offensive reply asks for confirmation and sends the fight request,
 * and the fight reply builds a MutualDotaData from the stored values and static names to start
 * DotaModule. Replays follow a shorter request, reply, load path.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class GuildProxy : Proxy
{
    /// <summary>
    /// Key the proxy is registered under; passed to the base Proxy constructor.
    /// </summary>
    public static string NAME = "GuildProxy";

    public static bool isWaitingForFightInfo = false;
    /// <summary>
    /// Enemy guild name from the last successful GuildFightInfo reply, later used as guildName2
    /// when a fight starts. Static, so it outlives any one proxy instance and can be read without
    /// one.
    /// </summary>
    private static string _enemyGuildName = string.Empty;

    public static string enemyGuildName
    {
        get { return _enemyGuildName; }
        set { _enemyGuildName = value; }
    }

    /// <summary>
    /// Opponent name for the next fight, set from outside this class and read by
    /// _OnGuildFightComplete.
    /// </summary>
    private static string _fightingEnemyName;

    public static string fightingEnemyName
    {
        get { return _fightingEnemyName; }
        set { _fightingEnemyName = value; }
    }

    /// <summary>
    /// Opponent level for the next fight. _OnGuildFightComplete casts it to byte, which keeps only
    /// the low eight bits in the default unchecked context, e.g. 300 becomes 44.
    /// </summary>
    private static int _fightingEnemyLevel;

    public static int fightingEnemyLevel
    {
        get { return _fightingEnemyLevel; }
        set { _fightingEnemyLevel = value; }
    }


    /// <summary>
    /// Target id and icon saved by GuildFightOffenive; the confirm and cancel callbacks of the
    /// offensive reply send enemyPlayerId, and the fight reply uses enemyIcon as playerIcon2. A
    /// second GuildFightOffenive before those replies replaces both.
    /// </summary>
    long enemyPlayerId;
    short enemyIcon;

    public GuildProxy() : base(NAME)
    {
    }

    /// <summary>
    /// Subscribes the replies this proxy handles. Most arrive as params object[] with the int error
    /// code at index 0 and the payload at index 1; the statistics, fight and video replies use
    /// typed PtAction handlers that get the code and payload as separate parameters.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.AddListener((int)ProtocallCommandType.CreatGuild, new EventListener(_OnCreatGuild));
        ProtocolManager.AddListener((int)ProtocallCommandType.JoinGuild, new EventListener(_OnJoinGuild));
        ProtocolManager.AddListener((int)ProtocallCommandType.CancelJoinGuild, new EventListener(_OnCancelJoinGuild));
        ProtocolManager.AddListener((int)ProtocallCommandType.GetAllGuildList, new EventListener(_OnGetAllGuildList));
        ProtocolManager.AddListener((int)ProtocallCommandType.TransferOwer, new EventListener(_OnTransferOwer));
        ProtocolManager.AddListener((int)ProtocallCommandType.PulibshNotice, new EventListener(_OnPulibshNotice));
        ProtocolManager.AddListener((int)ProtocallCommandType.DeleteGuildMember, new EventListener(_OnDeleteGuildMember));
        ProtocolManager.AddListener((int)ProtocallCommandType.AddGuildMember, new EventListener(_OnAddGuildMember));
        ProtocolManager.AddListener((int)ProtocallCommandType.SetGuildManager, new EventListener(_OnSetGuildManager));
        ProtocolManager.AddListener((int)ProtocallCommandType.CancelGuildManager, new EventListener(_OnCancelGuildManager));
        ProtocolManager.AddListener((int)ProtocallCommandType.GetAppliedGuild, new EventListener(_OnGetAppliedGuild));
        ProtocolManager.AddListener((int)ProtocallCommandType.GetAppliedMember, new EventListener(_OnGetAppliedMember));
        ProtocolManager.AddListener((int)ProtocallCommandType.GuildFightInfo, new EventListener(_OnGuildFightInfo));
        ProtocolManager.AddListener((int)ProtocallCommandType.GuildFightOffenive, new EventListener(_OnGuildFightOffenive));
        ProtocolManager.AddListener((int)ProtocallCommandType.GetGuildRank, new EventListener(_OnGuildRank));
        ProtocolManager.AddListener((int)ProtocallCommandType.GetGuildPlayerRank, new EventListener(_OnGuildPlayerRank));
        ProtocolManager.AddListener((int)ProtocallCommandType.GuildPlayerInfo, new EventListener(_OnGuildPlayerInfo));
        ProtocolManager.AddListener((int)ProtocallCommandType.GuildFightStatistics, new PtAction<Guild_fight_statistics[]>(OnFightStatistics));
        ProtocolManager.AddListener((int)ProtocallCommandType.GuildFight, new PtAction<Guild_FightDown>(_OnGuildFightComplete));
        ProtocolManager.AddListener((int)ProtocallCommandType.GuildFightVideo, new PtAction<GuildFightVideoDown>(_OnGuildFightVideoUpdate));


        // These three come from GuildManager events rather than server replies and are relayed as
        // PureMVC notifications.
        EventManager.instance.AddEventListener(GuildManager.instance, "QUIT_GUILD_SUCCESS", new EventListener(_OnSuccessQuitGuild));
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_BE_REMOVED", new Action(_OnBeRemoved));
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_POWER", new Action(_OnGuildPowerUpdate));
    }

    /// <summary>
    /// Mirrors OnRegister with newly built delegates; by .NET delegate equality, a delegate over
    /// the same method and target compares equal to the one added earlier.
    /// </summary>
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener((int)ProtocallCommandType.CreatGuild, new EventListener(_OnCreatGuild));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.JoinGuild, new EventListener(_OnJoinGuild));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.CancelJoinGuild, new EventListener(_OnCancelJoinGuild));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GetAllGuildList, new EventListener(_OnGetAllGuildList));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.TransferOwer, new EventListener(_OnTransferOwer));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.PulibshNotice, new EventListener(_OnPulibshNotice));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.DeleteGuildMember, new EventListener(_OnDeleteGuildMember));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.AddGuildMember, new EventListener(_OnAddGuildMember));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.SetGuildManager, new EventListener(_OnSetGuildManager));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.CancelGuildManager, new EventListener(_OnCancelGuildManager));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GetAppliedGuild, new EventListener(_OnGetAppliedGuild));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GetAppliedMember, new EventListener(_OnGetAppliedMember));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GuildFightInfo, new EventListener(_OnGuildFightInfo));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GuildFightOffenive, new EventListener(_OnGuildFightOffenive));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GetGuildRank, new EventListener(_OnGuildRank));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GetGuildPlayerRank, new EventListener(_OnGuildPlayerRank));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GuildPlayerInfo, new EventListener(_OnGuildPlayerInfo));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GuildFightStatistics, new PtAction<Guild_fight_statistics[]>(OnFightStatistics));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GuildFight, new PtAction<Guild_FightDown>(_OnGuildFightComplete));
        ProtocolManager.RemoveListener((int)ProtocallCommandType.GuildFightVideo, new PtAction<GuildFightVideoDown>(_OnGuildFightVideoUpdate));


        EventManager.instance.RemoveEventListener(GuildManager.instance, "QUIT_GUILD_SUCCESS", new EventListener(_OnSuccessQuitGuild));
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_BE_REMOVED", new Action(_OnBeRemoved));
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_POWER", new Action(_OnGuildPowerUpdate));

    }

    /// <summary>
    /// mode is written into autoAgree unchanged; _OnCreatGuild offers (byte)1 as the body of
    /// SET_GUILD_APPLY_MODE.
    /// </summary>
    public void SetGuildApplyMode(byte mode)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.SetGuildApplyMode, new SetGuildApplyModeUp()
        {
            autoAgree = mode
        });
    }

    public void GetGuildFightTime()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetGuildFightTime, null);
    }

    /// <summary>
    /// Relays GuildManager's GUILD_UPDATE_POWER event as UPDATE_GUILD_POWER with no body.
    /// </summary>
    void _OnGuildPowerUpdate()
    {
        SendNotification("UPDATE_GUILD_POWER");
    }

    /// <summary>
    /// On code 0, args[1] is forwarded unchanged as the GEI_GUILD_PLAYER_INFO body; other codes
    /// produce nothing.
    /// </summary>
    void _OnGuildPlayerInfo(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            SendNotification("GEI_GUILD_PLAYER_INFO", args[1]);
        }
    }

    /// <summary>
    /// First link of a chain: a successful reply also sends GetAppliedGuild, so SHOW_ALL_GUILD_LIST
    /// is followed later by APPLIED_GUILDS_DATA.
    /// </summary>
    public void GetAllGuildList()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetAllGuildList, null);
    }

    /// <summary>
    /// Driven by GuildManager's QUIT_GUILD_SUCCESS event; the event's args[0] is still checked and
    /// only 0 is relayed.
    /// </summary>
    void _OnSuccessQuitGuild(params object[] args)
    {
        int errCode = (int)args[0];
        if (errCode == 0)
        {
            SendNotification("QUIT_GUILD_SUCCESS");
        }
    }

    /// <summary>
    /// Relays GUILD_BE_REMOVED as BE_REMOVED_FROM_GUILD without a body.
    /// </summary>
    void _OnBeRemoved()
    {
        SendNotification("BE_REMOVED_FROM_GUILD");
    }

    /// <summary>
    /// args[1] must be a Search_guildDown[]; it is copied element by element into a new List so the
    /// notification body is a List, and on failure only a log line is written.
    /// </summary>
    void _OnGetAllGuildList(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            Search_guildDown[] result = args[1] as Search_guildDown[];
            List<Search_guildDown> data = new List<Search_guildDown>();
            for (int i = 0; i < result.Length; i++)
            {
                data.Add(result[i]);
            }
            SendNotification("SHOW_ALL_GUILD_LIST", data);
            GetAppliedGuild();
        }
        else
        {
            JZLog.Log("获取工会列表 Error.");
        }
    }

    public void GetAppliedGuild()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetAppliedGuild, null);
    }

    /// <summary>
    /// Keeps only guild_id from each entry, so APPLIED_GUILDS_DATA carries a List&lt;long&gt;;
    /// applications to guilds 7 and 9 give [7, 9]. The update is logged on every reply, success or
    /// not.
    /// </summary>
    void _OnGetAppliedGuild(params object[] args)
    {
        JZLog.Log("Update appliedGuild");
        if ((int)args[0] == 0)
        {
            Get_applied_guildsDown[] result = args[1] as Get_applied_guildsDown[];
            List<long> data = new List<long>();
            for (int i = 0; i < result.Length; i++)
            {
                data.Add(result[i].guild_id);
            }
            SendNotification("APPLIED_GUILDS_DATA", data);
        }
        else 
        {
            JZLog.Log("获得申请列表失败"+args[0]);
        }
    }

    /// <summary>
    /// Only sends the application; _OnJoinGuild maps the code to JOIN_GUILD_SUCCESS or
    /// JOIN_GUILD_FAILED.
    /// </summary>
    public void JoinGuild(long guildId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.JoinGuild, new Guild_apply_joinUp
        {
            guild_id = guildId
        });
    }

    /// <summary>
    /// Every non-zero code, whatever its value, collapses into one JOIN_GUILD_FAILED notification
    /// with no body, so the cause is not passed on.
    /// </summary>
    void _OnJoinGuild(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            SendNotification("JOIN_GUILD_SUCCESS");
        }
        else
        {	
            SendNotification("JOIN_GUILD_FAILED");
        }
    }

    /// <summary>
    /// Uses the same Guild_apply_joinUp body as JoinGuild; only the command number differs.
    /// </summary>
    public void CancelJoinGuild(long guildId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.CancelJoinGuild, new Guild_apply_joinUp
        {
            guild_id = guildId
        });
    }

    /// <summary>
    /// Only code 0 is reported, as CANEL_JOIN_GUILD_SUCCESS; failures send nothing.
    /// </summary>
    void _OnCancelJoinGuild(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            SendNotification("CANEL_JOIN_GUILD_SUCCESS");
        }
        else
        {
        }
    }

    /// <summary>
    /// text is sent as the guild name exactly as given; no trimming or length check happens here.
    /// </summary>
    public void CreatGuild(string text)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.CreatGuild, new Guild_createUp
        {
            guild_name = text
        });

    }

    /// <summary>
    /// On success shows an Alert with the guild_if_set_auto_apply text; confirming sends
    /// SET_GUILD_APPLY_MODE with (byte)1, and the null cancel callback means declining sends
    /// nothing. Failure codes are not reported.
    /// </summary>
    void _OnCreatGuild(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            GameObject confirmPanel = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
            confirmPanel.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_if_set_auto_apply"), () =>
            {
                SendNotification("SET_GUILD_APPLY_MODE", (byte)1);
            }, null);
        }
    }

    /// <summary>
    /// Nothing is sent until the player confirms. The prompt is are_you_sure followed by
    /// if_dispose_guild when IsChairman is true, else if_quit_guild; confirming sends QuitGuild
    /// with no body, cancelling returns the alert to the Pool. No protocol listener for QuitGuild
    /// is added in OnRegister; _OnSuccessQuitGuild listens to GuildManager's QUIT_GUILD_SUCCESS
    /// event instead.
    /// </summary>
    public void QuitGuild()
    {
        GameObject confirmPanel = Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D);
        string quitord = GuildManager.instance.IsChairman ? OTManager.Get("if_dispose_guild") : OTManager.Get("if_quit_guild");
        confirmPanel.GetComponent<Alert>().SetAlertInfo(OTManager.Get("are_you_sure") + quitord,()=>
        {
            ProtocolManager.instance.SendMessage((int)ProtocallCommandType.QuitGuild, null);
        },()=>
        {
            Pool.Recycle(confirmPanel);
        });
    }

    /// <summary>
    /// Sends the new owner's player id; _OnTransferOwer takes no action on success and only logs
    /// failure codes.
    /// </summary>
    public void TransferOwer(long playerId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.TransferOwer, new Trans_guild_ownerUp
        {
            player_id=playerId
        });
    }

    void _OnTransferOwer(params object[] args)
    {
        if ((int)args[0] == 0)
        {
        }
        else
        {
            JZLog.Log("转移会长"+args[0]);
        }
    }


    /// <summary>
    /// Its reply has no listener in OnRegister; _OnPulibshNotice calls this with the player's own
    /// guild id after a notice is published.
    /// </summary>
    public void GetGuildInfo(long guildId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetGuildInfo, new Get_guildUp
        {
            guild_id = guildId
        });
    }

    public void GetGuildPlayerInfo()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetGuildPlayerInfo, null);
    }

    public void PulibshNotice(string text)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.PulibshNotice, new Publish_guild_noticeUp
        {
            notice = text
        });
    }

    /// <summary>
    /// On failure the numeric code doubles as the text key, e.g. code 12 looks up "12" for the
    /// hint.
    /// </summary>
    void _OnPulibshNotice(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            Hint.Show(OTManager.Get("guild_publish_notice_success"));
            GetGuildInfo(GuildManager.instance.GuildData.guild_id);
        }
        else
        {
            Hint.Show(OTManager.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Also used by the manager set and cancel handlers, with GuildData.guild_id, to re-request the
    /// member list after a change.
    /// </summary>
    public void GuildMembers(long guildId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildMembers, new Get_guild_memberUp
        {
            guild_id=guildId
        });
    }

    /// <summary>
    /// Like AddGuildMember, SetGuildManager and CancelGuildManager below, sends only the player id
    /// and leaves the outcome to the matching reply handler.
    /// </summary>
    public void DeleteGuildMember(long playerId)
    {

        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.DeleteGuildMember, new Delete_guild_memberUp
        {
           player_id= playerId
        });
    }

    /// <summary>
    /// Only success is surfaced, as a hint; failure codes are dropped.
    /// </summary>
    void _OnDeleteGuildMember(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            Hint.Show(OTManager.Get("delete_guild_member_successfully"));
        }
    }

    public void AddGuildMember(long playerId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.AddGuildMember, new Add_guild_memberUp
        {
           player_id= playerId
        });
    }

    void _OnAddGuildMember(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
        }
    }

    public void SetGuildManager(long playerId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.SetGuildManager, new Set_guild_managerUp
        {
            player_id = playerId
        });
    }

    /// <summary>
    /// Sends the member-list request first, then shows the hint; the list request is not awaited
    /// before the hint.
    /// </summary>
    void _OnSetGuildManager(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            GuildMembers(GuildManager.instance.GuildData.guild_id);
            Hint.Show(OTManager.Get("set_guild_manager_successfully"));
        }
    }

    public void CancelGuildManager(long playerId)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.CancelGuildManager, new Cancel_guild_managerUp
        {
            player_id = playerId
        });
    }

    /// <summary>
    /// Same refresh-then-hint sequence as _OnSetGuildManager; failures are logged with the code.
    /// </summary>
    void _OnCancelGuildManager(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            GuildMembers(GuildManager.instance.GuildData.guild_id);
            Hint.Show(OTManager.Get("cancel_guild_manager_successfully"));
        }
        else
        {
            JZLog.Log("取消公会管理" + args[0]);
        }
    }

    /// <summary>
    /// Its reply also updates GuildManager.applyStep before APPLIED_MEMBER_DATA is sent.
    /// </summary>
    public void GetAppliedMember()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetAppliedMember, null);
    }

    /// <summary>
    /// Each AppliedMemberInfo is flattened into an object[] ordered player_id, player_name,
    /// player_lv, player_power, so receivers of APPLIED_MEMBER_DATA read by that index order. On
    /// failure the code is logged and shown as a hint through the text table with the code as key.
    /// </summary>
    void _OnGetAppliedMember(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            AppliedMemberInfo[] dt = (args[1] as Get_applied_memberDowm).memberInfos;
            List<object[]> infos = new List<object[]>();
            for (int i = 0; i < dt.Length; i++)
            {
                object[] tmp = { dt[i].player_id, dt[i].player_name, dt[i].player_lv, dt[i].player_power };
                infos.Add(tmp);
            }
            // Stored before the notification goes out, so listeners already see the new applyStep.
            GuildManager.instance.applyStep = (args[1] as Get_applied_memberDowm).applyStep;
            SendNotification("APPLIED_MEMBER_DATA", infos); 
        }
        else
        {
            JZLog.Log("获取申请工会的人" + args[0]);
            Hint.Show(OTManager.Get(result.ToString()));
        }
    }

    /// <summary>
    /// A positive playerId refuses that one applicant; zero or a negative id sends an empty
    /// player_id array, e.g. RefusalGuildMember(0) sends {}.
    /// </summary>
    public void RefusalGuildMember(long playerId)
    {
        if (playerId > 0)
        {
            ProtocolManager.instance.SendMessage((int)ProtocallCommandType.RefusalGuildMember, new Refusal_guild_memberUp
            {
                player_id = new long[] { playerId }
            });
        }
        else
        {
            ProtocolManager.instance.SendMessage((int)ProtocallCommandType.RefusalGuildMember, new Refusal_guild_memberUp
            {
                player_id = new long[] { }
            });    
        }
        
    }

    /// <summary>
    /// type is passed through unchanged; the reply reaches _OnGuildPlayerInfo.
    /// </summary>
    public void GuildPlayerInfo(long playerId, byte type)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildPlayerInfo, new Guild_player_infoUp
        {
            player_id = playerId,
            type = type
        });
    }

    public void GuildFightInfo()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildFightInfo, null);
    }

    /// <summary>
    /// Caches enemyGuildName before notifying, so the name is already set when a later fight reply
    /// fills guildName2; failures are ignored.
    /// </summary>
    void _OnGuildFightInfo(params object[] args)
    {
        var errCode = (int) args[0];
        if ((int) args[0] == 0)
        {
            enemyGuildName = (args[1] as Guild_fight_infoDown).enemyGuildName;
     
            SendNotification("GUILD_FIGHT_INFO_DATA", args[1]);
        }
    }

    /// <summary>
    /// Step one of an attack: the id and icon are stored before sending, because
    /// _OnGuildFightOffenive and _OnGuildFightComplete read them from these fields rather than from
    /// their replies.
    /// </summary>
    public void GuildFightOffenive(long playerId, short icon)
    {
        enemyPlayerId = playerId;
        enemyIcon = icon;
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildFightOffenive, new Guild_fight_offensiveUp
        {
            playerId = playerId
        });
    }

    /// <summary>
    /// Final fight step. On success it hides the guild main view, builds a MutualDotaData for an
    /// automatic, non-simulated GuildDota fight with id 0 and no backgrounds, and starts DotaModule
    /// once LoadFlightHero calls back. Side one is the local player with team 2; side two uses
    /// enemyIcon, fightingEnemyLevel, fightingEnemyName and enemyGuildName. On failure it calls
    /// ResetDisableTouch on UICamera and TouchWatcher and shows enter_guild_dota_fail with the
    /// code.
    /// </summary>
    private void _OnGuildFightComplete(int errCode, Guild_FightDown down)
    {
        if (errCode == 0)
        {
            foreach (Opp_heroes opp_heroe in down.opp_heroes)
            {
                JZLog.Log("OPP HERO MP:"+opp_heroe.hero_mp);
            }

            SendNotification("HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT");

            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.isAuto = true;
            data.type = DotaType.GuildDota;
            data.id = 0;
            data.bgs = new string[] { };
            data.playerIcon1 = PlayerManager.me.playerIcon;
            data.playerIcon2 = enemyIcon;
            data.playerlevel1 = (byte) PlayerManager.me.playerLevel;
            data.playerlevel2 = (byte) fightingEnemyLevel;

            JZLog.Log("After receivedd fight complete====");


            // Team 2 is the same team whose hero ids _OnGuildFightOffenive sends in Guild_FightUp.
            data.dotaMyData = HeroManager.instance.GetTeamHeroData(2);
            // One inner list only: every opposing hero is added to dotaOppData[0].
            data.dotaOppData = new List<List<HeroData>>();
            data.dotaOppData.Add(new List<HeroData>());
            data.guildName1 = GuildManager.instance.oneselfData.guildName;
            data.guildName2 = enemyGuildName;
            data.playerName1 = PlayerManager.me.playerName;
            // Consumed once: clearing it makes the next fight log an error and use an empty name
            // unless a new name is set first.
            if (fightingEnemyName != null)
            {
                data.playerName2 = fightingEnemyName;
                fightingEnemyName = null;
            }
            else
            {
                Debug.LogError("Has no opp player name when guild fight");
                data.playerName2 = string.Empty;
            }

            foreach (Opp_heroes oppHero in down.opp_heroes)
            {
                // Base data comes from the template for hero_id; dynamicData is then replaced with
                // the opponent's owner, grade, star, level, hp, max hp and mp.
                HeroData heroData = HeroManager.instance.GetHeroDataClone(oppHero.hero_id);
                heroData.dynamicData = new HeroDynamicData()
                {
                    ownerID = oppHero.hero_player_id,
                    tplID = oppHero.hero_id,
                    grade = oppHero.hero_grade,
                    star = oppHero.hero_star,
                    level = oppHero.hero_lv,
                    other = new HeroDynamicData.OtherDotaData()
                    {
                        hp = oppHero.hero_hp,
                        maxHp = oppHero.hero_max_hp,
                        mp = oppHero.hero_mp,
                    },
                };

                // Skill positions are 1-based, hence the -1: position 1 writes skillLvs[0]. Each
                // slot receives the skill id.
                for (int i = 0; i < oppHero.hero_skills.Length; i++)
                {
                    heroData.dynamicData.skillLvs[oppHero.hero_skills[i].hero_skill_pos - 1] =
                        oppHero.hero_skills[i].hero_skill_id;
                }

                // At most six equips are read and only positions 1 to 6 are accepted; pos 3 writes
                // slot 2, while pos 0 or 7 is logged and skipped.
                for (int i = 0; i < Mathf.Min(oppHero.hero_equips.Length, 6); i++)
                {
                    if (oppHero.hero_equips[i].hero_equip_pos > 0 && oppHero.hero_equips[i].hero_equip_pos <= 6)
                    {
                        heroData.dynamicData.equipGrades[oppHero.hero_equips[i].hero_equip_pos - 1] =
                            oppHero.hero_equips[i].hero_equip_id;
                        heroData.dynamicData.equipEnchs[oppHero.hero_equips[i].hero_equip_pos - 1] =
                            oppHero.hero_equips[i].hero_ench_exp;
                        // Run after every accepted equip, so the equips entries reflect all slots
                        // written so far; each built entry goes to equips[positionIndex].
                        heroData.dynamicData.BuildEquipDynamicData(heroData).ForEach(de =>
                        {
                            heroData.equips[de.positionIndex].dynamicData = de;
                        });
                    }
                    else
                    {
                        Debug.LogError("[GuildProxy:_OnGuildFightComplete] equip pos error");
                    }
                  
                }

                data.dotaOppData[0].Add(heroData);
            }
            Debug.Log("data.dotaOppData[0].Count"+data.dotaOppData[0].Count);

            // Rewards are copied one to one into DotaReward entries with the same type, item id
            // and count.
            data.rewards = new List<MutualDotaData.DotaReward>();
            foreach (Expedition_reward reward in down.expedition_reward)
            {
                data.rewards.Add(new MutualDotaData.DotaReward()
                {
                    type = reward.type,
                    item_id = reward.item_id,
                    count = reward.count
                });
            }

            // DotaModule is added only in the callback, after LoadFlightHero finishes with this
            // data.
            VersionHelper.instance.LoadFlightHero(data, () =>
            {
                ModuleManager.instance.AddAdditionalModule(typeof (DotaModule), data);
            });
        }
        else
        {
            UICamera.ResetDisableTouch();
            TouchWatcher.ResetDisableTouch();
            Hint.Show(OTManager.instance.GetOT("enter_guild_dota_fail")+" : "+errCode);
        }

        _myTeam = null;
    }

    List<int> _myTeam = new List<int>();
    
    /// <summary>
    /// Step two. On success an Alert asks for confirmation: confirming sends GuildFight with
    /// enemyPlayerId and team 2's hero ids, cancelling sends GuildFightCancelLocking for the same
    /// player. Any non-zero code shows a Notify with guild_fight_check_fail instead.
    /// </summary>
    void _OnGuildFightOffenive(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            GameObject confirmPanel = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
            confirmPanel.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_fight_confirm_string"), () =>
            {
                ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildFight, new Guild_FightUp
                {
                    playerId = enemyPlayerId,
                    heroIds = HeroManager.instance.GetTeamHeroIDs(2).ToArray()
                });
            }, () =>
            {
                ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildFightCancelLocking, new Guild_fight_cancel_locking()
                {
                    playerId = enemyPlayerId
                });
            });
        }
        else
        {
            GameObject confirmPanel = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
            confirmPanel.GetComponent<Notify>().SetNotify(OTManager.Get("guild_fight_check_fail"), null);
        }
    }

    public void GuildOneselfInfo()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetGuildOneselfInfo, null);
    }

    public void GetGuildRank()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetGuildRank, null);
    }

    /// <summary>
    /// The rank array is forwarded unchanged as GUILD_RANK_DATA; failures send nothing.
    /// _OnGuildPlayerRank works the same way for player ranks.
    /// </summary>
    void _OnGuildRank(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            Guild_rankDown[] data = args[1] as Guild_rankDown[];
            SendNotification("GUILD_RANK_DATA", data);
        }
        else
        {
        }
    }

    public void GetGuildPlayerRank()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GetGuildPlayerRank, null);
    }

    void _OnGuildPlayerRank(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            Guild_player_rankDown[] data = args[1] as Guild_player_rankDown[];
            SendNotification("GUILD_PLAYER_RANK_DATA", data);
        }
        else
        {
        }
    }

    public void FightStatistics()
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildFightStatistics, null);
    }

    /// <summary>
    /// Each entry's video_time_stamp is logged before the whole array goes out as
    /// FIGHT_STATISTICS_DATA; non-zero codes send nothing.
    /// </summary>
    void OnFightStatistics(int errCode, Guild_fight_statistics[] args)
    {
        if (errCode == 0)
        {
            foreach (var t in args)
            {
                JZLog.Log("TimeStamp in proxy: "+t.video_time_stamp);
            }
            SendNotification("FIGHT_STATISTICS_DATA", args);
        }
        else
        {
            
        }
    }

    /// <summary>
    /// Requests the recording at timeStamp; a successful reply is played by _PlayGuildFightVideo.
    /// </summary>
    public void GuildFightVideo(long timeStamp)
    {
        ProtocolManager.instance.SendMessage((int)ProtocallCommandType.GuildFightVideo, new GuildFightVideoUp()
        {
            videoTimeStamp = timeStamp,
        });

    }

    void _OnGuildFightVideoUpdate(int errCode, GuildFightVideoDown down)
    {
        if (errCode == 0)
        {
            _PlayGuildFightVideo(down);
        }
    }

    /// <summary>
    /// Builds replay data with DotaProxy.BuildReplayMutualDotaData, then adds DotaModule in the
    /// LoadFlightHero callback. isWatchingVideo is set at once, before the load has finished.
    /// </summary>
    void _PlayGuildFightVideo(GuildFightVideoDown down)
    {
        var data = DotaProxy.BuildReplayMutualDotaData(down.video, true);

        VersionHelper.instance.LoadFlightHero(data, () =>
        {
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        });
        isWatchingVideo = true;
    }

    /// <summary>
    /// Static flag raised by _PlayGuildFightVideo when a replay starts.
    /// </summary>
    public static bool isWatchingVideo = false;
}
