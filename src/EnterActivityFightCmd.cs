/*
 * Command run for ENTER_ACTIVITY_FIGHT with a BookTurn body. It closes the three activity panels,
 * picks the hero team for the turn's activity type and asks the server to start the fight on
 * protocol 27002. On success, the reply handler builds a MutualDotaData holding the player team,
 * the enemy waves with their stat bonuses and equipment, per-wave energy and the rewards, then
 * loads the battle module. On failure it re-enables touch input. _turn carries the turn from the
 * request to the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using JZWLEngine.Net.Protocol;
using Config;

public class EnterActivityFightCmd : SimpleCommand
{
    private BookTurn _turn;
    public override void Execute(INotification notification)
    {
        _turn = notification.Body as BookTurn;
        var heroIds = new List<int>();
        Facade.SendNotification(ActivityNotes.HIDE_ACTIVITY_LEVEL_PANEL);
        Facade.SendNotification(ActivityNotes.HIDE_ACTIVITY_DETAILS_PANEL);
        Facade.SendNotification(ActivityNotes.HIDE_ACTIVITY_BATTLE_PANEL);
        // Each activity type maps to a fixed team slot (Caverns 4, Ragnarok 5, Curse 7, Galaxyroad
        // 9, Valkyrie 10). The reply handler repeats this mapping, so the two must stay in step.
        // An unlisted type leaves heroIds empty, and no request is sent.
        switch (_turn.chapter.chapter.activityType)
        {
            case ActivityType.Caverns:
                heroIds=HeroManager.instance.GetTeamHeroIDs(4);
                break;
            case ActivityType.Ragnarok:
                heroIds = HeroManager.instance.GetTeamHeroIDs(5);
                break;
            case ActivityType.Curse:
                heroIds = HeroManager.instance.GetTeamHeroIDs(7);
                break;
            case ActivityType.Galaxyroad:
                heroIds = HeroManager.instance.GetTeamHeroIDs(9);
                break;
            case ActivityType.Valkyrie:
                heroIds = HeroManager.instance.GetTeamHeroIDs(10);
                break;
            default:
                break;
        }
        if (heroIds != null && heroIds.Count > 0 && _turn!=null)
        {
            // The listener is added just before the send so that the 27002 reply reaches this
            // command instance.
            ProtocolManager.AddListener<PtAction<Copy_active_fight_startDown[]>>(27002, _OnEnterTurnComplete);
            ProtocolManager.Send(27002, new Copy_active_fight_startUp() { copy_id = _turn.id, heros = heroIds.ToArray() });
        }
        else
        {
            JZLog.Log("Error: Enter copy error!");
        }        
    }

    private void _OnEnterTurnComplete(int errCode, Copy_active_fight_startDown[] down = null)
    {
        // The listener is removed first, so any later 27002 reply does not call this instance
        // again.
        ProtocolManager.RemoveListener<PtAction<Copy_active_fight_startDown[]>>(27002, _OnEnterTurnComplete);

        if (errCode == 0)
        {
            var data = new MutualDotaData();
            data.isSimulation = false;
            data.type = _turn.type;
            data.id = _turn.id;
            data.isAuto = false;
            data.bgs = _turn.turn.bgs;
            data.musics = _turn.turn.musics;
            switch (_turn.chapter.chapter.activityType)
            {
                case ActivityType.Caverns:
                    data.dotaMyData = HeroManager.instance.GetTeamHeroData(4);
                    break;
                case ActivityType.Ragnarok:
                    data.dotaMyData = HeroManager.instance.GetTeamHeroData(5);
                    break;
                case ActivityType.Curse:
                    data.dotaMyData = HeroManager.instance.GetTeamHeroData(7);
                    break;
                case ActivityType.Galaxyroad:
                    data.dotaMyData = HeroManager.instance.GetTeamHeroData(9);
                    break;
                case ActivityType.Valkyrie:
                    data.dotaMyData = HeroManager.instance.GetTeamHeroData(10);
                    break;
                default:
                    break;
            }

            
            // Player hero i starts with energy order0Energy[i], so order0Energy needs at least as
            // many entries as the team has heroes.
            for (int i = 0; i < data.dotaMyData.Count; i++)
            {
                data.dotaMyData[i].dynamicData.changeProperty = new HeroDynamicData.ChangeDotaData();
                data.dotaMyData[i].dynamicData.changeProperty.energy = _turn.turn.order0Energy[i];
            }
            // One energy list per enemy order (0, 1 and 2), each built as a new list from the
            // turn's arrays.
            data.orderEnergy = new List<List<int>>();
            data.orderEnergy.Add(new List<int>(_turn.turn.order0Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order1Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order2Energy));
            
            data.dotaOppData = new List<List<HeroData>>();
            // Each enemy is a clone of its template hero carrying the turn's dynamic data. The add
            // bonuses go onto the base stat entry at the enemy's gradeIndex; for example, base
            // attack 100 at that index plus addAttack 20 becomes 120. Equipment dynamic data is
            // placed by positionIndex.
            _turn.turn.orders.ForEach((o) =>
            {
                data.dotaOppData.Add(o.ConvertAll<HeroData>((h) => {
                    var hero = HeroManager.instance.GetHeroDataClone(h.tplID);
                    hero.dynamicData = h;
                    hero.baseAttack[h.gradeIndex] += h.addData.addAttack;
                    hero.baseDefense[h.gradeIndex] += h.addData.addDefense;
                    hero.baseAntiMagic[h.gradeIndex] += h.addData.addAntiMagic;
                    hero.baseAttackSpeed[h.gradeIndex] += h.addData.addAttackSpeed;
                    hero.baseMagic[h.gradeIndex] += h.addData.addMagic;
                    hero.baseMaxHealth[h.gradeIndex] += h.addData.addMaxHealth;
                    h.BuildEquipDynamicData(hero).ForEach(e =>
                    {
                        hero.equips[e.positionIndex].dynamicData = e;
                    });
                    
                    return hero;
                }));
            });            
            data.rewards = new List<MutualDotaData.DotaReward>();
            foreach (var r in down)
            {
                // Type 3 rewards are split into reward_num entries of count 1, so reward_num 3
                // gives three entries. Every other type stays as one entry with the full count.
                if(r.reward_type==3){
                    for (int i = 0; i < r.reward_num; i++) {
                        data.rewards.Add(new MutualDotaData.DotaReward() { type = r.reward_type, item_id = r.reward_id, count = 1 });
                    }
                }
                else{
                data.rewards.Add(new MutualDotaData.DotaReward() { type = r.reward_type, item_id = r.reward_id, count = r.reward_num });
                }
            }

            // The battle module is added only after LoadFlightHero calls back.
            VersionHelper.instance.LoadFlightHero(data, () =>
            {
                ModuleManager.instance
               .AddAdditionalModule(typeof(DotaModule), data);
            });
           
        }
        else
        {
            // On a non-zero error code, the touch-disable state is reset on both input systems.
            UICamera.ResetDisableTouch();
            TouchWatcher.ResetDisableTouch();
        }
    }
}
