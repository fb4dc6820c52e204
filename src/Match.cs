/*
 * Records and replays a battle as frame-stamped hero actions. In a live match, PushAction,
 * PushEffects and PushConfirmTarget are called as heroes act, and each record gets the next free
 * frame. GetMatchData bundles these records with the heroes' starting data, hp overrides and
 * attached properties into a MatchData. In replay, Init loads a MatchData instead, and FixedUpdate
 * counts physics frames and executes each record once its frame is reached. A coroutine checks
 * once per second whether a side has been wiped out and then ends the wave or the game through
 * DotaProxy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class Match : MonoBehaviour
{
    /// <summary>
    /// In PVP these values are attached to all heroes (OWNER_ALL) as MaxHealthRate and CureRate.
    /// </summary>
    public const int PVP_HP_ATTACHMENT = 3000;
    public const int PVP_CURE_ATTACHMENT = 2000;
    /// <summary>
    /// Owner codes for MatchAttachProperty: 0 means all heroes, 1 means the OWNER_ATKER side and 2
    /// means the OWNER_DFSER side.
    /// </summary>
    public const byte OWNER_ALL = 0;
    public const byte OWNER_ATKER = 1;
    public const byte OWNER_DFSER = 2;

    /// <summary>
    /// _frame counts FixedUpdate calls; _index is the next record to execute.
    /// </summary>
    private int _frame = 0;
    private int _index = 0;
    private float _checkInterval = 1f;

    /// <summary>
    /// Records are kept in ascending frame order, because FixedUpdate only ever looks at the record
    /// at _index.
    /// </summary>
    private List<DotaRecordItem> _records = new List<DotaRecordItem>();
    /// <summary>
    /// A queue of target ids per attacker id, consumed front-first by PopConfirmTarget.
    /// </summary>
    private Dictionary<short, List<short>> _confirms = new Dictionary<short, List<short>>();
    private List<MatchAttachProperty> _properties = new List<MatchAttachProperty>();
    private List<MatchHeroOther> _others = new List<MatchHeroOther>();

    public List<DotaRecordItem> records { get { return _records; } }

    public List<MatchAttachProperty> properties { get { return _properties; } }

    private DotaProxy proxy
    {
        // Fetched from the PureMVC facade on every access rather than cached.
        get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; }
    }

    public void Init()
    {
        // A replay takes its records, confirms and properties from the saved MatchData and skips
        // building them from the live heroes.
        if (proxy.isReplay)
        {
            _PushMatchData(proxy.data.replayData);
            return;
        }

        proxy.myHeroes.ForEach(h => _BuildMatchOther(h));
        proxy.currentOppHeroes.ForEach(h => _BuildMatchOther(h));

        if (proxy.type == DotaType.PVP)
        {
            _BuildProperty(OWNER_ALL, HeroProperty.MaxHealthRate, PVP_HP_ATTACHMENT);
            _BuildProperty(OWNER_ALL, HeroProperty.CureRate, PVP_CURE_ATTACHMENT);
        }
        else if (proxy.type == DotaType.GuildDota)
        {
            // buffAdd is narrowed to short, because MatchAttachProperty.value stores a short.
            _BuildProperty(OWNER_ATKER, HeroProperty.StrengthRate, (short)(GuildManager.instance.oneselfData.buffAdd));
            _BuildProperty(OWNER_ATKER, HeroProperty.AgilityRate, (short)(GuildManager.instance.oneselfData.buffAdd));
            _BuildProperty(OWNER_ATKER, HeroProperty.IntelligenceRate, (short)(GuildManager.instance.oneselfData.buffAdd));
        }
    }

    private void _BuildMatchOther(HeroData hero)
    {
        // Heroes whose hp, maxHp and mp are all zero or below get no override entry.
        if (hero.dynamicData.other.hp <= 0 && hero.dynamicData.other.maxHp <= 0 && hero.dynamicData.other.mp <= 0)
        {
            return;
        }
        _others.Add(new MatchHeroOther() { id = hero.dynamicData.id, hp = hero.dynamicData.other.hp, maxHp = hero.dynamicData.other.maxHp, mp = hero.dynamicData.other.mp });
    }

    private void _BuildProperty(byte owner, HeroProperty type, short value)
    {
        _properties.Add(new MatchAttachProperty() { owner = owner, type = (byte)type, value = value });
    }

    /// <summary>
    /// Loops forever with a one-second wait between checks, and skips a check while any HeroAction
    /// is paused.
    /// </summary>
    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(_checkInterval);
            if (HeroAction.isAnyPausing)
                continue;

            _CheckOrderOver();
        }
    }

    private void _CheckOrderOver()
    {
        // There is nothing to decide while the wave is already marked over, a turn is in progress,
        // or any action is still running.
        if (proxy.isCurrentOrderOver)
            return;

        if (proxy.isTurning)
            return;

        if (HeroAction.isAnyRunning)
        {
            return;
        }

        // A dead hero still counts while isFuneraling is set, so defeat waits until that ends. No
        // remaining real-mine hero means the game is lost.
        if (!Hero.allHeros.Exists(h => h.isRealMine && (h.state != Hero.State.Dead || h.isFuneraling)))
        {
            proxy.GameOver(false);
            return;
        }

        if (!Hero.allHeros.Exists(h => !h.isRealMine && (h.state != Hero.State.Dead || h.isFuneraling)))
        {
            // order is zero-based. For example, with orderCount 3, order 1 goes on to the next
            // wave, while order 2 wins the game.
            if (proxy.order < proxy.orderCount - 1)
            {
                proxy.isCurrentOrderOver = true;

				if (proxy.isReplay || proxy.isAuto)
				{
                    // The delay is computed before PickUpAll runs. It is 0.2 s per pickup plus 0.8
                    // s, so 5 items give 1.8 s.
                    float delay = ItemRewardDroper.GetPickUpNum() * 0.2f + 0.8f;
				    ItemRewardDroper.PickUpAll();
                    JZWLEngine.JZWLBaseEngine.instance.DoAfter(delay, () => 
				    {
                        Facade.Instance.SendNotification("DOTA_HIDE_NO_NEED_COMPONENT");
					    Facade.Instance.SendNotification("DOTA_GOON");
                    });
				}
				else
				{
					Facade.Instance.SendNotification("DOTA_GOON_TIP");
				}
            }
            else
            {
                proxy.GameOver(true);
                Hero.allHeros.ForEach(h =>
                {
                    if (h.isRealMine && h.state != Hero.State.Dead)
                    {
						// In Expedition, surviving heroes get health and energy added before their
						// state becomes Victory.
						if(proxy.type == DotaType.Expedition)
						{
							h.GetComponent<HeroAI>().AddHealthAndEnergy();
						}
                        h.state = Hero.State.Victory;
						h.mAnimation.timeScale = 1f;
                    }
                });
            }
        }
    }

    private void FixedUpdate()
    {
        _frame++;
        // At most one record runs per physics frame, so records due on the same frame play on
        // successive frames.
        if (_records.Count > _index && _records[_index].frame <= _frame)
        {
            _ExcuteMatchItem(_records[_index]);
            _index++;
        }
    }

    private void _ExcuteMatchItem(DotaRecordItem item)
    {
        Hero atker = Hero.allHeros.Find(h => h.dynamicData.id == item.atkerID);
        // Ids with no matching hero become null entries in targets.
        List<Hero> targets = new List<short>(item.targets).ConvertAll(id => Hero.allHeros.Find(h => h.dynamicData.id == id));
        HeroAction heroAction = atker.actions[item.actionIndex];
        // The recorded randomIndex is restored before Do or ApplyEffect runs, so the replayed
        // action uses the same value.
        heroAction.mHero.randomIndex = item.randomIndex;
        // A MatchAction replays the whole action. Any other record is cast to MatchEffects and
        // applies only its effect with magnify.
        if (item as MatchAction != null)
        {
            heroAction.Do(targets);
            return;
        }
        heroAction.ApplyEffect(targets, (item as MatchEffects).magnify);
    }

    public bool ExistUnExcuteAction
    {
        // True while the last record's frame is still ahead of the frame counter.
        get { return _records.Count > 0 && _records[_records.Count - 1].frame > _frame; }
    }

    private int _CalcActionFrame()
    {
        // Picks a frame after both the current frame and the last record's frame, which keeps
        // records in increasing order. For example, _frame 10 with the last record at 14 gives 15,
        // and with the last record at 8 gives 11.
        int frame = _frame + 1;
        if (_records.Count > 0 && _records[_records.Count - 1].frame > _frame)
        {
            frame = _records[_records.Count - 1].frame + 1;
        }
        return frame;
    }

    private void _PushMatchData(MatchData data)
    {
        // Actions and effects are merged and then sorted by frame. List.Sort is not stable, so
        // their order within the same frame is not preserved.
        _records = new List<DotaRecordItem>(data.actions);
        _records.AddRange(data.effects);
        _records.Sort((r1, r2) =>
        {
            if (r1.frame > r2.frame) return 1;
            return r1.frame < r2.frame ? -1 : 0;
        });

        _properties.AddRange(data.properties);

        foreach (var item in data.confirm)
        {
            // Dictionary.Add throws if two confirm entries share an attacker id.
            _confirms.Add(item.atker, new List<short>(item.targets));
        }
    }

    /// <summary>
    /// 将本地发送给服务端的回合动作数据推送给对战录像表现
    /// </summary>
    public void PushItems(List<DotaRecordItem> items)
    {
        // Takes the caller's list itself and sorts it in place, replacing all existing records.
        // _index and _frame are not reset.
        _records = items;

        _records.Sort((r1, r2) =>
        {
            if (r1.frame > r2.frame) return 1;
            return r1.frame < r2.frame ? -1 : 0;
        });
    }
    public void PushAction(HeroAction heroAction, List<Hero> targets, int randomIndex)
    {
        // actionIndex is the action's position in the hero's actions list; _ExcuteMatchItem uses
        // it to find the same action again.
        _records.Add(new MatchAction()
        {
            frame = _CalcActionFrame(),
            atkerID = heroAction.mHero.dynamicData.id,
            actionIndex = (byte)heroAction.mHero.actions.IndexOf(heroAction),
            targets = targets.ConvertAll(h => h.dynamicData.id).ToArray(),
            randomIndex = (byte)randomIndex
        });
    }

    public void PushEffects(HeroAction heroAction, List<Hero> targets, int magnify, int randomIndex)
    {
        _records.Add(new MatchEffects()
        {
            frame = _CalcActionFrame(),
            atkerID = heroAction.mHero.dynamicData.id,
            actionIndex = (byte)heroAction.mHero.actions.IndexOf(heroAction),
            targets = targets.ConvertAll(h => h.dynamicData.id).ToArray(),
            magnify = magnify,
            randomIndex = (byte)randomIndex
        });
    }

    public void PushConfirmTarget(Hero attacker, Hero target)
    {
        if (!_confirms.ContainsKey(attacker.dynamicData.id))
        {
            _confirms.Add(attacker.dynamicData.id, new List<short>());
        }
        // A null target is stored as id 0.
        _confirms[attacker.dynamicData.id].Add(target != null ? target.dynamicData.id : (short)0);
    }

    public Hero PopConfirmTarget(Hero attacker)
    {
        Hero h = null;
        if (_confirms.ContainsKey(attacker.dynamicData.id) && _confirms[attacker.dynamicData.id].Count > 0)
        {
            // Returns the oldest queued target for this attacker. It returns null when the queue
            // is empty or missing, or when no hero has the queued id.
            h = Hero.allHeros.Find(p => p.dynamicData.id == _confirms[attacker.dynamicData.id][0]);
            _confirms[attacker.dynamicData.id].RemoveAt(0);
        }
        return h;
    }

    private MatchAction[] _GetMatchActions()
    {
        // Splits _records by runtime type back into the two arrays that MatchData keeps.
        return _records.FindAll(item => item as MatchAction != null).ConvertAll(item => item as MatchAction).ToArray();
    }

    private MatchEffects[] _GetMatchEffects()
    {
        return _records.FindAll(item => item as MatchEffects != null).ConvertAll(item => item as MatchEffects).ToArray();
    }

    private MatchConfirm[] _GetMatchConfirm()
    {
        List<MatchConfirm> list = new List<MatchConfirm>();
        foreach(var item in _confirms)
        {
            list.Add(new MatchConfirm()
            {
                atker = item.Key,
                targets = item.Value.ToArray()
            });
        }
        return list.ToArray();
    }

    /// <summary>
    /// Snapshots the records, confirms, hp overrides and properties gathered so far. The defender
    /// data comes only from the first entry of dotaOppData.
    /// </summary>
    public MatchData GetMatchData()
    {
        return new MatchData()
        {
            type = (byte)proxy.type,
            atkerID = PlayerManager.me.playerId,
            bgs = proxy.data.bgs,
            random = proxy.randoms,
            atkerName = proxy.data.playerName1,
            dfserName = proxy.data.playerName2,
            atkerIcon = proxy.data.playerIcon1,
            dfserIcon = proxy.data.playerIcon2,
            atkerLevel = proxy.data.playerlevel1,
            dfserLevel = proxy.data.playerlevel2,
            isAtkerWin = proxy.isWin,
            dotaAtkData = proxy.data.dotaMyData.ConvertAll(d => d.dynamicData).ToArray(),
            dotaDfsData = proxy.data.dotaOppData[0].ConvertAll(d=>d.dynamicData).ToArray(),
            other = _others.ToArray(),
            properties = _properties.ToArray(),
            actions = _GetMatchActions(),
            effects = _GetMatchEffects(),
            confirm = _GetMatchConfirm()
        };
    }
}

/// <summary>
/// Base replay record: the frame it runs at, the acting hero id, the action's index in that hero's
/// list, the target ids and randomIndex.
/// </summary>
public class DotaRecordItem
{
    public int frame;
    public short atkerID;
    public byte actionIndex;
    public short[] targets;
    public byte randomIndex;
}
public class MatchAction : DotaRecordItem
{

}

/// <summary>
/// Effect-only record; on replay, magnify is passed to ApplyEffect.
/// </summary>
public class MatchEffects : DotaRecordItem
{
    public int magnify;
}

/// <summary>
/// The queued confirmed target ids for one attacker id.
/// </summary>
public class MatchConfirm
{
    public short atker;
    public short[] targets;
}

/// <summary>
/// hp, maxHp and mp override for one hero id, built only when at least one of them is positive.
/// </summary>
public class MatchHeroOther
{
    public short id;
    public int hp;
    public int maxHp;
    public int mp;
}

/// <summary>
/// owner uses the OWNER_* codes, and type holds a HeroProperty value cast to byte.
/// </summary>
public class MatchAttachProperty
{
    public byte owner;
    public byte type;
    public short value;
}

/// <summary>
/// A full saved match: GetMatchData produces it, and Init reads it back during replay.
/// </summary>
public class MatchData
{
	public byte type;
	public string[] bgs;
    public byte[] random;
	public long atkerID;
	public string atkerName;
	public string dfserName;
	public short atkerIcon;
	public short dfserIcon;
	public byte atkerLevel;
	public byte dfserLevel;
    public bool isAtkerWin;
    public HeroDynamicData[] dotaAtkData;
    public HeroDynamicData[] dotaDfsData;
    public MatchHeroOther[] other;
    public MatchAttachProperty[] properties;
    public MatchAction[] actions;
    public MatchEffects[] effects;
    public MatchConfirm[] confirm;
}
