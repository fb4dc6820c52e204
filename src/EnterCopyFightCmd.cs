/*
 * Command that starts a campaign battle. It sends the selected turn and team 1's hero ids to the
 * server on protocol 12902. When the reply succeeds, it builds a MutualDotaData from the turn's
 * configuration and the returned rewards, loads the needed hero assets and opens DotaModule with
 * that data. The turn is held in a field between Execute and the reply callback and is cleared
 * afterwards.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using System.Collections.Generic;

/// <summary>
/// Main command.
/// </summary>
public class EnterCopyFightCmd : SimpleCommand
{
    private Config.BookTurn _turn;
    public override void Execute (INotification notification)
    {
        _turn = notification.Body as Config.BookTurn;
		var ids = HeroManager.instance.GetTeamHeroIDs(1);
        // Nothing is sent without a team or a turn; the listener is added just before sending so
        // the reply is caught.
        if(ids != null && ids.Count > 0 && _turn != null){
			ProtocolManager.AddListener<PtAction<Enter_copy_dataDown[]>>(12902, _OnEnterTurnComplete);
            ProtocolManager.Send(12902, new Enter_copy_dataUp
                {
                    turn_id = _turn.id,
                    type = (byte)_turn.type,
                    heroes = ids.ToArray(),
                });
        }else{
            JZLog.Log("Error: Enter copy error!" + _turn);
        }
    }

    void _OnEnterTurnComplete(int errCode, Enter_copy_dataDown[] down = null){
        // The listener is removed first so each request's reply is handled once.
        ProtocolManager.RemoveListener<PtAction<Enter_copy_dataDown[]>>(12902, _OnEnterTurnComplete);
        if(errCode == 0){
            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.type = _turn.type;
            data.id = _turn.id;
            data.isAuto = false;
            data.bgs = _turn.turn.bgs;
            data.musics = _turn.turn.musics;

			data.dotaMyData = HeroManager.instance.GetTeamHeroData(1);
            // Each team hero's starting energy comes from order0Energy at the same index, so that
            // list needs at least as many entries as the team.
            for(int i = 0; i < data.dotaMyData.Count; i ++){
                data.dotaMyData[i].dynamicData.changeProperty = new HeroDynamicData.ChangeDotaData();
                data.dotaMyData[i].dynamicData.changeProperty.energy = _turn.turn.order0Energy[i];
            }
            // The energy lists are copied into new lists rather than shared with the turn
            // configuration.
            data.orderEnergy = new List<List<int>>();
            data.orderEnergy.Add(new List<int>(_turn.turn.order0Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order1Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order2Energy));

            data.dotaOppData = new List<List<HeroData>>();
            // Each enemy wave in orders becomes a list of HeroData from GetHeroDataClone, with the
            // turn's stat bonuses added at the hero's gradeIndex and equipment dynamic data placed
            // by positionIndex.
            _turn.turn.orders.ForEach((List<HeroDynamicData> o) => {
                data.dotaOppData.Add(
                    o.ConvertAll<HeroData>((HeroDynamicData h) => {
                    HeroData hero = HeroManager.instance.GetHeroDataClone(h.tplID);
                    hero.baseAttack[h.gradeIndex] += h.addData.addAttack;
                    hero.baseDefense[h.gradeIndex] += h.addData.addDefense;
                    hero.baseAntiMagic[h.gradeIndex] += h.addData.addAntiMagic;
                    hero.baseAttackSpeed[h.gradeIndex] += h.addData.addAttackSpeed;
                    hero.baseMagic[h.gradeIndex] += h.addData.addMagic;
                    hero.baseMaxHealth[h.gradeIndex] += h.addData.addMaxHealth;
                    hero.dynamicData = h;
                    h.BuildEquipDynamicData(hero).ForEach((EquipDynamicData e) => {
                        hero.equips[e.positionIndex].dynamicData = e;
                    });
                    return hero;
                }));
            });

            data.rewards = new List<MutualDotaData.DotaReward>();
            // Rewards of type 3 are split into single-count entries, so type 3 with count 3
            // becomes three entries of count 1; other types keep their count.
            foreach (var reward in down)
            {
                if (reward.type == 3)
                {
                    for (int i = 0; i < reward.count; i++)
                        data.rewards.Add(new MutualDotaData.DotaReward { type = reward.type, item_id = reward.item_id, count = 1 });
                }
                else
                {
                    data.rewards.Add(new MutualDotaData.DotaReward { type = reward.type, item_id = reward.item_id, count = reward.count });
                }
            }
            
            // The module is opened only in the load callback, after the hero assets are ready.
            VersionHelper.instance.LoadFlightHero(data, delegate{
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
            });
        }else{
            // On failure, the disabled-touch state of UICamera and TouchWatcher is reset so the
            // screen accepts input again.
            UICamera.ResetDisableTouch();
			TouchWatcher.ResetDisableTouch();
        }
        _turn = null;
    }

}
