/*
 * Holds the state of one multi-wave battle as a PureMVC proxy: heroes, waves, backgrounds and the
 * random byte table live in MutualDotaData, beside flags for mode, game over and quitting.
 * OnRegister prepares that data (random bytes, auto/manual rules, padded backgrounds, hero ids,
 * coin and item drops) and sends DOTA_INIT once LoadFlightHero calls back. NextOrder advances the
 * wave index that currentOppHeroes, currentBg, currentMusic and orderEnergy read, while GameOver
 * and TimeOut end the battle and schedule result notifications. OnRemove clears per-hero battle
 * state and drops the data reference. Static helpers serialize match records and rebuild replay
 * data from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Net.Sockets;
using JZWLEngine.Net.Protocol;

public class DotaProxy : Proxy
{
    public static string NAME = "DotaProxy";
    public event Action onDotaTimeOut;                      // 战斗超时事件
    public event Action onCurrentOrderOver;                 // 回合结束事件
    public event Action onQuit;

    //--------战斗回放BEGIN--------
    public string battleRecord = string.Empty;              // 战报
    public string battleRecordKey = string.Empty;           // 战报解密 KEY
    //--------战斗回放END--------

    //--------需要重置的数据BEGIN-------------------
    private int _order;
    private bool _isGameOver;
    private bool _isAuto;
    private bool _onlyManul;
    private bool _onlyAuto;
    private bool _isReplay;
    private bool _isWin;
    private bool _isTimeOut;                                // 战斗是否超时
    public bool isTurning;                                  // 是否换了一波

    private int _pickupedCoin;
    private bool _isHeroApproach;
    private int _pickupedItem;
    //--------需要重置的数据END-------------------
    private int _oppTeamID;
    private int _myTeamID;
    private bool _isCurrentOrderOver;
    public bool isTurnStart;
    private bool _isQuit;                                   // 退出了战斗界面

    private MutualDotaData _data;
    private IDictionary<short, HeroDotaDynamicData> _heroDotaDynamicData = new Dictionary<short, HeroDotaDynamicData>();     //动态添加的或修改了属性的HeroDynamicData(拾取或Boss，如果_heroDotaDynamicData有该元素则优先从heroDotaDynamicData获取HeroDynamicData
    public bool isSuperActionBeStoped;                      //技能流程被终止

    /// <summary>
    /// Starts at -1 and is set back to -1 on register and on removal; nothing in this class assigns
    /// any other value.
    /// </summary>
    public int currentFullEnergyHeroIndex = -1;
    public DotaProxy(MutualDotaData data)
        : base(NAME)
    {
        _data = data;
        // Replay mode is fixed at construction from the data type; the type property then reports
        // the recorded match's own type instead.
        _isReplay = _data.type == DotaType.Replay;
    }
    #region 属性   
    public int order
    {
        get { return _order; }
    }
    public int orderCount
    {
        get
        {
            return _data.dotaOppData.Count;
        }
    }
    public bool isGameOver
    {
        get { return _isGameOver; }
    }
    public bool isAuto
    {
        get { return _isAuto; }
        set { _isAuto = value; }
    }
    public bool onlyManul
    {
        get { return _onlyManul; }
    }
    public bool onlyAuto
    {
        get { return _onlyAuto; }
    }
    public bool isReplay
    {
        get { return _isReplay; }
    }
    public DotaType type
    {
        // In replays this returns the recorded match type, so the type switches below behave as
        // for that type rather than as Replay.
        get { return isReplay ? (DotaType)_data.replayData.type : _data.type; }
    }
    public List<HeroData> myHeroes
    {
        get { return _data.dotaMyData; }
    }
    public List<HeroData> currentOppHeroes
    {
        // Indexed by the current wave; valid only while _order is below orderCount, which
        // NextOrder maintains.
        get { return _data.dotaOppData[_order]; }
    }

    public string currentBg
    {
        get { return _data.bgs[_order];  }
    }

    public string currentMusic
    {
        // When no music is configured, OnRegister fills only three entries, while bgs is padded to
        // one entry per wave.
        get { return _data.musics[_order]; }
    }
    public bool isWin
    {
        get { return _isWin; }
    }
    public bool isTimeOut
    {
        get { return _isTimeOut; }
    }
    public IDictionary<short, HeroDotaDynamicData> heroDotaDynamicData
    {
        get { return _heroDotaDynamicData; }
    }
    public bool isHeroApproach
    {
        get { return _isHeroApproach; }
        set { _isHeroApproach = value; }
    }
    public int pickupedCoin
    {
        get { return _pickupedCoin; }
        set
        {
            _pickupedCoin = value;
            // Every assignment notifies, even when the value is unchanged; the payload tells
            // listeners which pickup counter changed.
            SendNotification("DOTA_UPDATE_PICKUP", PickUpType.Gold);
        }
    }
    public int pickupedItem
    {
        get { return _pickupedItem; }
        set
        {
            _pickupedItem = value;
            SendNotification("DOTA_UPDATE_PICKUP", PickUpType.Goods);
        }
    }
    public bool oppCanPauseMyTeam { get { return type == DotaType.PVP || type == DotaType.GuildDota || type == DotaType.Replay; } }
    
    public int oppTeamID
    {
        get { return _oppTeamID; }
    }
    public int myTeamID
    {
        get { return _myTeamID; }
    }

    public bool isCurrentOrderOver
    {
        get { return _isCurrentOrderOver; }
        set
        {
            _isCurrentOrderOver = value;

            // Only a true value has side effects: hiding the tutorial, disabling the energy and
            // blood controls, then raising onCurrentOrderOver. Setting false only stores the
            // value.
            if (value)
            {
                SendNotification("HIDE_TOTURIAL");
            }
            if (value) SendNotification("DOTA_SET_ENERGY_AND_BLOOD_DISABLE");
            if (value && onCurrentOrderOver != null) onCurrentOrderOver();
        }
    }

    public bool isQuit
    {
        get { return _isQuit; }
    }

    public MutualDotaData data
    {
        get { return _data; }
    }

    /// <summary>
    /// Filled with fresh bytes in OnRegister, or taken from the replay record when that record has
    /// a table.
    /// </summary>
    public byte[] randoms { get { return _data.random; } }

    public List<int> orderEnergy
    {
        get { return data.orderEnergy[_order]; }
    }

    #endregion

    #region PureMVC接口实现
    public override void OnRegister()
    {
        // Cleared on every registration so a previous battle's record never carries over into this
        // one.
        battleRecord = string.Empty;
        battleRecordKey = string.Empty;

        int guid = 0;
        // Fresh battles, and replays without a stored table, get 100 new bytes, each in 0..99
        // because the integer Range upper bound is exclusive.
        if (!isReplay || _data.random == null)
        {
            _data.random = new byte[100];
            for (guid = 0; guid < _data.random.Length; ++guid)
            {
                _data.random[guid] = (byte)UnityEngine.Random.Range(0, 100);
            }
        }

        _order = 0;
        currentFullEnergyHeroIndex = -1;
        // Normal and Elite are manual-only when there is no turn data or its star count is below
        // 3; GuildDota and PVP are auto-only; Expedition keeps whatever flags it already had;
        // other types clear both.
        switch (type)
        {
            case DotaType.Normal:
            case DotaType.Elite:
                {
                    NetProtocol.Turn_data turnData = BookManager.instance.GetTurnData(type, _data.id);
                    _onlyManul = (turnData == null) ? true : turnData.star < 3;
                }
                break;
            case DotaType.GuildDota:
            case DotaType.PVP:
                _onlyAuto = true;
                break;
            case DotaType.Expedition:
	            break;
	        default:
		_onlyAuto = false;
                _onlyManul = false;
		break;
        }

        // Forced modes override the saved choice: auto-only turns auto on, manual-only turns it
        // off, and otherwise the data's isAuto is used.
        if (onlyAuto)
        {
            _isAuto = true;
        }
        else if (onlyManul)
        {
            _isAuto = false;
        }
        else
        {
            _isAuto = _data.isAuto;
        }
        
        // Ensures one background per wave so currentBg stays in range: a null array gets one
        // random background per wave, and a short array is padded. For example, 3 waves with 1
        // background adds 2.
        if (_data.bgs == null)
        {
            JZLog.Log("_data.bgs == null");
            List<String> bgList = new List<String>();
            for (var i = 0; i < data.dotaOppData.Count; i++)
            {
                bgList.Add(HeroManager.instance.dotaBg.Random());
            }
            _data.bgs = bgList.ToArray();
        }
        else if (_data.bgs.Length < data.dotaOppData.Count)
        {
            Debug.LogWarning("背景没有配置足够，使用临时背景");
            List<String> bgList = new List<String>(_data.bgs);
            for (var i = 0; i < data.dotaOppData.Count - _data.bgs.Length; i++)
            {
                bgList.Add(HeroManager.instance.dotaBg.Random());
            }
            _data.bgs = bgList.ToArray();
        }
        
        // A null or empty music list is replaced by three empty names.
        if (_data.musics == null || _data.musics.Length <= 0)
        {
            Debug.LogWarning("环境音乐没配置，全部置空 ！！！！");
            _data.musics = new String[3];
            for (int i = 0; i < 3; i++)
            {
                _data.musics[i] = string.Empty;
            }
        }

        // Teams are +1 and -1; a replay viewed from the defender's side flips both, so that side
        // is still treated as mine.
        int teamID = 1;
        if (isReplay && !_data.useMyPerspective) teamID = -1;
        _myTeamID = teamID;
        _oppTeamID = -teamID;
        
  
        // Sorting by queue before numbering makes the ids follow queue order.
        _data.dotaMyData.Sort(_SortHero);
        foreach (List<HeroData> oppData in _data.dotaOppData)
        {
            oppData.Sort(_SortHero);
        }
        // My heroes get ids teamID * (index + 1), e.g. 1, 2, 3. The id is set before
        // _BuildHeroOther because replay lookups match on it.
        for (guid = 0; guid < _data.dotaMyData.Count; ++guid)
        {
            _data.dotaMyData[guid].dynamicData.id = (short)(teamID * (guid + 1));
            _BuildHeroOther(_data.dotaMyData[guid]);
            _data.dotaMyData[guid].dynamicData.other.teamID = _myTeamID;
        }
        for (guid = 0; guid < _data.dotaOppData.Count; ++guid)
        {
            for (int j = 0; j < _data.dotaOppData[guid].Count; ++j)
            {
                // Opponent ids encode wave and slot with the opposite sign: with teamID 1, wave 2,
                // slot 0 gives -(2 * 1000 + 0 + 1) = -2001.
                _data.dotaOppData[guid][j].dynamicData.id = (short)(-teamID * (guid * 1000 + j + 1));
                _BuildHeroOther(_data.dotaOppData[guid][j]);
                _data.dotaOppData[guid][j].dynamicData.other.teamID = _oppTeamID;
            }
        }
        
        // Only Normal, Elite and Activity battles spread rewards over opponents as drops, stored
        // in _heroDotaDynamicData by hero id.
        if (type == DotaType.Normal || type == DotaType.Elite || type == DotaType.Activity)
        {
            int itemCount = 0;
            // Every Ext_item reward count is summed; coin comes only from the first Gold reward
            // found.
            _data.rewards.FindAll(r => r.type == (int)RewardTypeEnum.Ext_item).ForEach(
                item =>
                {
                    itemCount += item.count;
                }
             );
            int coin = 0;
            MutualDotaData.DotaReward tempCoin = _data.rewards.Find(r => r.type == (int)RewardTypeEnum.Gold);
            if (tempCoin != null)
            {
                coin = tempCoin.count;
            }
            List<short> oppIDs = new List<short>();
            HeroData oppBoss = null;
            for (guid = 0; guid < _data.dotaOppData.Count; ++guid)
            {
                for (int j = 0; j < _data.dotaOppData[guid].Count; ++j)
                {
                    oppIDs.Add(_data.dotaOppData[guid][j].dynamicData.id);
                    // Each opponent gets its own drop entry; if several opponents are bosses, the
                    // last one found is kept.
                    _heroDotaDynamicData.Add(_data.dotaOppData[guid][j].dynamicData.id, new HeroDotaDynamicData());
                    if (_data.dotaOppData[guid][j].dynamicData.isBoss)
                    {
                        oppBoss = _data.dotaOppData[guid][j];
                    }
                }
            }
            // Coin is split evenly, and the remainder goes to the boss, or to a random opponent
            // when there is none. For example, 103 coins over 5 opponents gives 20 each and 23 to
            // the boss.
            int coinOne = coin / oppIDs.Count;
            int remain = coin % oppIDs.Count;
            if (oppBoss != null)
            {
                _heroDotaDynamicData[oppBoss.dynamicData.id].dropCoin += remain;
                // The boss takes one item before the random spread, so it drops something whenever
                // any item exists.
                if (itemCount > 0)
                {
                    _heroDotaDynamicData[oppBoss.dynamicData.id].dropCount++;
                    itemCount--;
                }
            }
            else
            {
                _heroDotaDynamicData[oppIDs[UnityEngine.Random.Range(0, oppIDs.Count)]].dropCoin += remain;
            }
            oppIDs.ForEach(id =>
            {
                _heroDotaDynamicData[id].dropCoin += coinOne;
            }
            );
            // The remaining items go one at a time to random opponents, so a single opponent can
            // collect several.
            for (int i = 0; i < itemCount; ++i)
            {
                short id = oppIDs[UnityEngine.Random.Range(0, oppIDs.Count)];
                _heroDotaDynamicData[id].dropCount++;
            }
        }
        // DOTA_INIT is sent only from the callback, so listeners start after LoadFlightHero
        // finishes.
        VersionHelper.instance.LoadFlightHero(data, () => { SendNotification("DOTA_INIT"); });
    }

    /// <summary>
    /// Gives each hero a fresh or restored battle state in dynamicData.other; it must run after the
    /// hero's id is set.
    /// </summary>
    private void _BuildHeroOther(HeroData heroData)
    {
        // Replays restore the hp, maxHp and mp recorded for the same id, or start blank when no
        // entry matches.
        if (isReplay)
        {
            MatchHeroOther matchOther = Array.Find(_data.replayData.other, other => other.id == heroData.dynamicData.id);
            if (matchOther != null)
            {
                heroData.dynamicData.other = new HeroDynamicData.OtherDotaData()
                {
                    hp = matchOther.hp,
                    maxHp = matchOther.maxHp,
                    mp = matchOther.mp
                };
            }
            else
            {
                heroData.dynamicData.other = new HeroDynamicData.OtherDotaData();
            }
        }
        //体验关和公会战也要保留动态数据，避免二次生成
        else if (heroData.dynamicData.other == null || ((type != DotaType.Expedition && type != DotaType.GuildDota && type != DotaType.Toturial)))
        {
            heroData.dynamicData.other = new HeroDynamicData.OtherDotaData();
        }
    }

    /// <summary>
    /// Sorts ascending by queue. Equal queues compare as 0, and List.Sort is not stable, so the
    /// order of such heroes may vary.
    /// </summary>
    private int _SortHero(HeroData h1, HeroData h2)
    {
        if (h1.queue > h2.queue) return 1;
        else if (h1.queue < h2.queue) return -1;
        return 0;
    }

    public void PreRemove()
    {
        // isQuit stays true for the rest of this proxy's life; nothing in this class resets it.
        _isQuit = true;
        if (onQuit != null) onQuit();
    }

    public override void OnRemove()
    {
        // Clearing other on every hero makes the next OnRegister build fresh battle state, even
        // for types that would otherwise keep it.
        _data.dotaMyData.ForEach(d => { d.dynamicData.other = null; });
        _data.dotaOppData.ForEach(ds =>
        {
            ds.ForEach(d => { d.dynamicData.other = null; });
        }
        );
        currentFullEnergyHeroIndex = -1;
        // After this, any property that reads _data throws a NullReferenceException.
        _data = null;
        battleRecord = string.Empty;
        battleRecordKey = string.Empty;
    }
    #endregion


    public void NextOrder()
    {
        // isTurning is set even when no next wave exists, and nothing in this class clears it.
        isTurning = true;
        _isHeroApproach = false;
        // Advances only while a later wave exists; at the last wave it logs an error and keeps
        // _order, so the wave indexers stay in range.
        if (_order < orderCount - 1)
        {
            ++_order;
            // Setting false only stores the value; the true-side notifications are not sent.
            isCurrentOrderOver = false;
            SendNotification("DOTA_NEXT_OPP");
        }
        else
        {
            JZLog.LogError("Error: NextOrder");
        }
    }

    public void TimeOut()
    {
        JZLog.Log("TimeOut" + type);
        // Set before the event and GameOver so that listeners can tell a timeout from a normal
        // end.
        _isTimeOut = true;
        if (onDotaTimeOut != null) onDotaTimeOut();
        // Expedition counts a timeout as a win and the other listed types as a loss; remaining
        // types such as Replay or Toturial are not ended here.
        switch (type)
        {
            case DotaType.Normal:
            case DotaType.Elite:
            case DotaType.Caverns:
            case DotaType.Practice:
                GameOver(false);
                break;

            case DotaType.Expedition:
                GameOver(true);
                break;

            case DotaType.GuildDota:
            case DotaType.PVP:
            case DotaType.Activity:
                GameOver(false);
                break;

            default:
                {
                    break;
                }
        }
    }

    public void GameOver(bool isWin)
    {
        // Only the first call takes effect; a later call, such as a TimeOut after a win, returns
        // at once.
        if (_isGameOver) return;
        _isGameOver = true;
        // This raises onCurrentOrderOver while isGameOver is already true but before _isWin is
        // assigned below, so handlers there see the old result value.
        isCurrentOrderOver = true;
        object[] array = new object[] { AppearTime.ThirdTurnEnd , 1};
        SendNotification("SHOW_DOTA_TOTURIAL", array);
        _isWin = isWin;
        
        if (_isWin)
        {
            Audio.StopMusic();
            Audio.Play("Cheer");
        }
        else
        {
            Audio.StopMusic();
            Audio.Play("Fail");
        }

        if (data.replayData != null && data.replayData.type == 99)
        {
            SendNotification("SHOW_TOTURIAL", ToturialType.Fight_End);
        }
        // Outside tutorials, DOTA_PICK_ALL is scheduled at delay 2 and result handling at delay 4,
        // so pickups are collected before the end notification.
        if (type != DotaType.Toturial)
        {
            JZWLEngine.JZWLBaseEngine.instance.DoAfter(2,
                () => { SendNotification("DOTA_PICK_ALL"); }
                );
            JZWLEngine.JZWLBaseEngine.instance.DoAfter(4, _ProcessGameOver);
        }
    }

    private void _ProcessGameOver()
    {
        // Replays end with one notification whatever the recorded type; Caverns and Practice send
        // nothing.
        if (isReplay)
        {
            SendNotification("DOTA_REPLAY_OVER");
        }
        else
        {
            switch (type)
            {
                case DotaType.Normal:
                case DotaType.Elite:
                    SendNotification("COPY_DOTA_OVER");
                    break;
                case DotaType.Caverns:
                    break;
                case DotaType.Practice:
                    break;
                case DotaType.Expedition:
                    SendNotification("EXPEDITION_DOTA_OVER");
                    break;
                case DotaType.PVP:
                    SendNotification("PVP_DOTA_OVER");
                    break;
                case DotaType.GuildDota:
                    SendNotification("GUILD_DOTA_OVER");
                    break;
                case DotaType.Activity:
                    SendNotification("ACTIVITY_DOTA_OVER");
                    break;
                default:
                    break;
            }
        }
    }


    public byte[] BuildDotaSaveData()
    {
        // Needs a registered DotaMediator with a live match, whose current state is what gets
        // serialized.
        DotaMediator dotaMedi = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
        MatchData matchData = dotaMedi.match.GetMatchData();
        return SerializeDotaSaveData(matchData);
    }

    public static byte[] SerializeDotaSaveData(MatchData data)
    {
        ByteBuffer buffer = new ByteBuffer();
        PackageConverter.ObjectToPackage(data, buffer);
        // Position goes back to 0 after writing, matching the rewind on the read path in
        // DeserializeDotaSaveData.
        buffer.position = 0;
        return buffer.ToByteArray();
    }

    public static MatchData DeserializeDotaSaveData(byte[] bytes)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The bytes are pushed and then rewound so that PackageToObject reads from the first byte.
        buffer.PushByteArray(bytes);
        buffer.position = 0;
        return PackageConverter.PackageToObject<MatchData>(buffer);
    }

    public static MutualDotaData BuildReplayMutualDotaData(byte[] bytes, bool relationWithMe = true)
    {
        MatchData matchData = DeserializeDotaSaveData(bytes);
        MutualDotaData data = new MutualDotaData();
        data.isSimulation = false;
        data.type = DotaType.Replay;
        data.bgs = matchData.bgs;
        data.random = matchData.random;
        data.isAuto = true;
        // Without relationWithMe, the attacker side is always treated as mine; with it, the
        // attacker side is mine only when the local player attacked.
        data.useMyPerspective = relationWithMe ? PlayerManager.me.playerId == matchData.atkerID : true;
        if (data.useMyPerspective)
        {
            data.isAttkerWin = matchData.isAtkerWin;
            data.playerName1 = matchData.atkerName;
            data.playerName2 = matchData.dfserName;
            data.playerIcon1 = matchData.atkerIcon;
            data.playerIcon2 = matchData.dfserIcon;
            data.playerlevel1 = matchData.atkerLevel;
            data.playerlevel2 = matchData.dfserLevel;

            // Each recorded hero becomes a template clone carrying the recorded dynamic data, with
            // each equipment dynamic entry placed at its positionIndex.
            data.dotaMyData = new List<HeroDynamicData>(matchData.dotaAtkData)
                .ConvertAll(d =>
                {
                    HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de => hd.equips[de.positionIndex].dynamicData = de);
                    d.ownerID = matchData.atkerID;
                    return hd;
                }
            );
            // A replay has a single opponent wave.
            data.dotaOppData = new List<List<HeroData>>();
            data.dotaOppData.Add(new List<HeroDynamicData>(matchData.dotaDfsData)
                  .ConvertAll(d =>
                  {
                      HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                      hd.dynamicData = d;
                      d.BuildEquipDynamicData(hd).ForEach(de => hd.equips[de.positionIndex].dynamicData = de);
                      return hd;
                  }
              )
            );
        }
        else
        {
            // From the defender's view the win flag, names, icons and levels are swapped, so slot
            // 1 always describes the side shown as mine.
            data.isAttkerWin = !matchData.isAtkerWin;
            data.playerName1 = matchData.dfserName;
            data.playerName2 = matchData.atkerName;
            data.playerIcon1 =matchData.dfserIcon;
            data.playerIcon2 = matchData.atkerIcon ;
            data.playerlevel1 = matchData.dfserLevel;
            data.playerlevel2 = matchData.atkerLevel;

            data.dotaMyData = new List<HeroDynamicData>(matchData.dotaDfsData)
                .ConvertAll(d =>
                {
                    HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(
                        de => hd.equips[de.positionIndex].dynamicData = de);
                    d.ownerID = matchData.atkerID;
                    return hd;
                }
            );
            data.dotaOppData = new List<List<HeroData>>();
            data.dotaOppData.Add(new List<HeroDynamicData>(matchData.dotaAtkData)
                  .ConvertAll(d =>
                  {
                      HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                      hd.dynamicData = d;
                      d.BuildEquipDynamicData(hd).ForEach(de => hd.equips[de.positionIndex].dynamicData = de);
                      return hd;
                  }
              )
            );
        }

        // The full match is kept so that type and _BuildHeroOther can read its recorded type and
        // per-hero hp and mp.
        data.replayData = matchData;
        return data;
    }
}
