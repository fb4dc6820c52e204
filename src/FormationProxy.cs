/*
 * Holds the state of one formation session: the candidate heroes for the current mode and the
 * chosen team of up to MAX_TEAMER heroes. It is built from a MutualFormation that supplies the
 * mode byte and the confirm and cancel callbacks. OnRegister loads the saved team for that mode
 * from PlayerPrefs and builds the candidate list. Views then call JoinTeam and QuitTeam, which
 * keep the team ordered by queue and send TEAM_UPDATE. SaveAndQuit writes the team back and, for
 * Arena and BloodyHunter, also sends it to the server before onConfirm. Quit runs onCancel and
 * removes the module. OnRemove nulls the lists, so no member that touches them may run after
 * removal.
 */
using System.Collections.Generic;
using Config;
using JZWLEngine.Managers;
using UnityEngine;

public class FormationProxy : PureMVC.Patterns.Proxy
{
    /// <summary>
    /// 远征波次默认限制的等级
    /// </summary>
    public const int EXPEDITION_HERO_LEVEL_LIMIT = 20;

    /// <summary>
    /// Team size cap, checked by JoinTeam and by FormationItem before it tries to join.
    /// </summary>
    public const int MAX_TEAMER = 5;
    
    public enum FilterType
    {
        All,
        Front,
        Middle,
        Back
    }
    
    /// <summary>
    /// Hides the base Proxy NAME; the views use it as the key to retrieve this proxy from the
    /// Facade.
    /// </summary>
    public static new string NAME = "FormationProxy";

    private MutualFormation _mutual;

    public bool removeFormationModuleFinish = true;

    public FormationProxy(MutualFormation mutual) : base(NAME)
    {
        _mutual = mutual;
        // Overwrites the Pve default, since the field initializer runs before this constructor
        // body.
        _type = _mutual.type;
    }

    private byte _type = (byte)FormationModule.Type.Pve;

    public byte type
    {
        get { return _type; }
    }
    
    private List<HeroData> _team = new List<HeroData>();

    public List<HeroData> team
    {
        get { return _team; }
    }

    private List<HeroData> _heroes = new List<HeroData>();

    public List<HeroData> heroes
    {
        get { return _heroes; }
    }

    public override void OnRegister()
    {
        // Rebuilds the team from the IDs saved for this mode, then sorts it by queue so that
        // JoinTeam's ordered insert stays correct.
        _team = HeroManager.instance
                           .GetTeamIDsFromPlayerPrefs(_type)
                           .ConvertAll(id => HeroManager.instance.GetHeroByPetid(id));
        
        if (_team != null && _team.Count > 1)
        {
            _team.Sort((a,b) => a.queue.CompareTo(b.queue));
        }
        _heroes = _AdjustHeroes();
    }

    private List<HeroData> _AdjustHeroes()
    {
        // GetRange over the whole list yields a copy, so the sort and filters below leave
        // HeroManager's mercenaries order untouched.
        List<HeroData> heroes = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
        heroes = HeroManager.instance.SubHeroByToturial(heroes);
        // Higher level comes first, with ties broken by ascending tplID. For example, levels 30
        // (tpl 5), 30 (tpl 2) and 25 sort as tpl 2, tpl 5, then the level 25 hero.
        heroes.Sort((a, b) =>
                    {
                        return a.dynamicData.level == b.dynamicData.level
                                   ? a.tplID.CompareTo(b.tplID)
                                   : b.dynamicData.level.CompareTo(a.dynamicData.level);
                    });

        List<HeroData> results;
        switch (type)
        {
            case (byte)FormationModule.Type.Pve:
            case (byte)FormationModule.Type.Arena:
            case (byte)FormationModule.Type.BloodyHunter:
            case (byte)FormationModule.Type.RollCall:
            {
                results = heroes;
                break;
            }
            case (byte)FormationModule.Type.Expedition:
            {
                results = heroes.FindAll(h => h.dynamicData.level >= EXPEDITION_HERO_LEVEL_LIMIT);
                break;
            }
            // Each activity mode finds the chapter of its activity type, takes that chapter's
            // first turn and keeps only heroes that pass the turn's limits.
            case (byte)FormationModule.Type.CavernDare:
            {
                ActivityTurn turn = BookManager.instance.chapter.Find(c => c.chapter.activityType == ActivityType.Caverns)
                                               .turns[0]
                                               .turn as ActivityTurn;
                results = heroes.FindAll(h => _IsLegalHeroInActivityTurn(h, turn));
                break;
            }
            case (byte)FormationModule.Type.WorldBattle:
            {
                ActivityTurn turn = BookManager.instance.chapter.Find(c => c.chapter.activityType ==ActivityType.Ragnarok)
                                               .turns[0]
                                               .turn as ActivityTurn;
                results = heroes.FindAll(h => _IsLegalHeroInActivityTurn(h, turn));
                break;
            }
            case (byte)FormationModule.Type.Curse:
            {
                ActivityTurn turn = BookManager.instance.chapter.Find(c => c.chapter.activityType == ActivityType.Curse)
                                               .turns[0]
                                               .turn as ActivityTurn;
                results = heroes.FindAll(h => _IsLegalHeroInActivityTurn(h, turn));
                break;
            }
            case (byte)FormationModule.Type.GalaxyroadBattle:
            {
                ActivityTurn turn = BookManager.instance.chapter.Find(c => c.chapter.activityType == ActivityType.Galaxyroad)
                                               .turns[0]
                                               .turn as ActivityTurn;
                results = heroes.FindAll(h => _IsLegalHeroInActivityTurn(h, turn));
                break;
            }
            case (byte)FormationModule.Type.Valkery:
            {
                ActivityTurn turn = BookManager.instance.chapter.Find(c => c.chapter.activityType == ActivityType.Valkyrie)
                                               .turns[0]
                                               .turn as ActivityTurn;
                results = heroes.FindAll(h => _IsLegalHeroInActivityTurn(h, turn));
                break;
            }
            // An unlisted mode offers no heroes.
            default:
            {
                results = new List<HeroData>();
                break;
            }
        }
        return results;
    }

    public void QuitTeam(HeroData hero)
    {
        // Removing a hero not in the team does nothing and sends no notification.
        if (!_team.Contains(hero))
        {
            return;
        }
        _team.Remove(hero);
        SendNotification("TEAM_UPDATE");
    }

    public void JoinTeam(HeroData hero)
    {
        // A full team or a duplicate is ignored silently, with no TEAM_UPDATE.
        if (_team.Count >= MAX_TEAMER || _team.Contains(hero))
        {
            return;
        }

        // Inserts before the first member with a larger queue so the team stays sorted. With
        // queues 10001 and 30002, a hero at 20003 goes to index 1; a hero with an equal queue
        // lands after the existing ones.
        int index = _team.FindIndex(h => h.queue > hero.queue);
        if (index >= 0)
        {
            _team.Insert(index, hero);
        }
        else
        {
            _team.Add(hero);
        }
        
        SendNotification("TEAM_UPDATE");
    }

    public bool IsInTeam(HeroData hero)
    {
        return _team.Contains(hero);
    }

    private bool _IsLegalHeroInActivityTurn(HeroData hero, ActivityTurn turn)
    {
        // The hero's type must be in heroTypeLimit. heroLimit narrows further by tplID only when
        // it is non-empty. So an empty heroLimit means no template limit, while an empty
        // heroTypeLimit admits no hero.
        return turn.heroTypeLimit.Exists(item => item == hero.type)
               && (turn.heroLimit.Count > 0
                       ? turn.heroLimit.Exists(item => item == hero.tplID)
                       : true);
    }

    public List<HeroData> GetFilterHeroes(FilterType filterType)
    {
        if (filterType == FilterType.All)
        {
            // Returns the shared list itself, not a copy.
            return heroes;
        }

        // Integer division picks the group from the queue: 20105 / 10000 = 2, which matches
        // Middle. Front is 1 and Back is 3.
        return heroes.FindAll(h => h.queue / 10000 == (int) filterType);
    }

    public int teamPower
    {
        get
        {
            int count = 0;
            foreach (var hero in _team)
            {
                count += hero.power;
            }

            return count;
        }
    }

    public override void OnRemove()
    {
        _heroes = null;
        _team = null;
        _mutual = null;
    }

    public void SaveAndQuit()
    {
        // Both the saved IDs and the server packet use the heroes' tplIDs in team order.
        List<int> teamIDs = _team.ConvertAll(h => h.dynamicData.tplID);
        HeroManager.instance.SaveTeamIDsFromPlayerPrefs(_type, teamIDs);

        // 转存
        if (_type == (byte) FormationModule.Type.Arena)
        {
            ProtocolManager.Send((ushort) NetProtocol.PackageType.UPDATE_TEAM,
                                 new NetProtocol.Update_teamUp()
                                 {
                                     hero_id = teamIDs.ToArray(),
                                     team_power = teamPower,
                                 });
        }
        else if (_type == (byte) FormationModule.Type.BloodyHunter)
        {
            ProtocolManager.Send((ushort) NetProtocol.PackageType.UPDATE_TEAM,
                                 new NetProtocol.Update_teamUp()
                                 {
                                     hero_id = teamIDs.ToArray(),
                                     team_power = teamPower,
                                 });
        }

        // onConfirm runs after the save and any send, in every mode.
        if (_mutual.onConfirm != null)
            _mutual.onConfirm();
    }

    public void Quit()
    {
        // When quitWithoutTeamSetting is set, an empty team blocks the quit with a hint, and
        // neither onCancel nor module removal happens.
        if (_mutual.quitWithoutTeamSetting)
        {
            List<int> teamIDs = _team.ConvertAll(h => h.dynamicData.tplID);

            Debug.Log(teamIDs.Count);
            if (teamIDs.Count == 0)
            {
                Hint.Show(OTManager.Get("no_pvp_defend_team"));
                return;
            }
        }

        if (_mutual.onCancel != null)
            _mutual.onCancel();
        ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
    }
}
