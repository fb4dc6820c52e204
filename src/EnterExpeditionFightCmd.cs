/*
 * Sends the chosen hero ids to the server on protocol 26004 and, once the reply comes back, builds
 * a MutualDotaData battle setup and opens DotaModule with it. Execute keeps the team in _myTeam,
 * registers a listener, and only then sends the request. _OnEnterFightComplete removes that
 * listener, combines _myTeam with the opponents and rewards from the reply, and clears _myTeam. On
 * a nonzero error code it only resets the disabled touch state on UICamera and TouchWatcher.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using UnityEngine;

public class EnterExpeditionFightCmd : SimpleCommand {
	private List<int>               _myTeam;

	public EnterExpeditionFightCmd() {
	}
	
	public override void Execute(INotification notification) {
		// The body must be a List<int> of hero pet ids. Any other type casts to null and takes the
		// error-log branch, so nothing is sent.
		_myTeam = notification.Body as List<int>;
		if(_myTeam != null && _myTeam.Count > 0) {
			// The listener is added before Send so the reply cannot arrive unheard. The handler
			// removes it, so each Execute handles exactly one 26004 reply.
			ProtocolManager.AddListener<PtAction<Expedition_FightDown>>(26004, _OnEnterFightComplete);
			ProtocolManager.Send(26004, new Expedition_FightUp{ fightHeroList = _myTeam.ToArray() });
		}
		else
			JZLog.Log("Error: Enter expedition error!");
	}

	private void _OnEnterFightComplete(int errCode, Expedition_FightDown down = null) {
		ProtocolManager.RemoveListener<PtAction<Expedition_FightDown>>(26004, _OnEnterFightComplete);
		// byte.MinValue is 0, so only error code 0 counts as success.
		if(errCode == byte.MinValue) {
			Facade.SendNotification("HIDE_EXPEDITION_PANEL");
			Facade.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
			MutualDotaData data = new MutualDotaData();
			data.isSimulation = false;
			data.type = DotaType.Expedition;
			data.id = 0;
			data.bgs = new string[0];
			data.isAuto = false;
			// Each pet id in _myTeam becomes the HeroManager hero for that id, keeping the
			// player's team order.
			data.dotaMyData = _myTeam.ConvertAll(delegate(int id){
				return HeroManager.instance.GetHeroByPetid(id);
			});
			for(int i = 0; i < data.dotaMyData.Count; i++) {
				// A hero whose tplID is a key in usedHeroData carries its stored heroHp and heroMp
				// into the fight. Any other hero gets a fresh OtherDotaData.
				if(HeroManager.instance.usedHeroData.ContainsKey(data.dotaMyData[i].tplID))
					data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData() {
						hp = HeroManager.instance.usedHeroData[data.dotaMyData[i].tplID].heroHp, 
						mp = HeroManager.instance.usedHeroData[data.dotaMyData[i].tplID].heroMp
					};
				else
					data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData();
			}
			// All opponents go into a single group at index 0.
			data.dotaOppData = new List<List<HeroData>>();
			data.dotaOppData.Add(new List<HeroData>());
			foreach(Opp_heroes ofe in down.opp_heroes) {
				HeroData hero = HeroManager.instance.GetHeroDataClone(ofe.hero_id);
				hero.dynamicData = new HeroDynamicData {
					ownerID = ofe.hero_player_id,
					tplID = ofe.hero_id,
					grade = ofe.hero_grade,
					star = ofe.hero_star,
					level = ofe.hero_lv,
					other = new HeroDynamicData.OtherDotaData {
						hp = ofe.hero_hp,
						maxHp = ofe.hero_max_hp,
						mp = ofe.hero_mp
					}
				};
				for(int i = 0; i < ofe.hero_skills.Length; i++)
					hero.dynamicData.skillLvs[ofe.hero_skills[i].hero_skill_pos - 1] = ofe.hero_skills[i].hero_skill_id;
				const int MAX_EQUIP_POS = 6;
				// At most six equip entries are applied; with 8 entries only the first 6 are used.
				// Positions start at 1, as with skills.
				for(int i = 0; i < Mathf.Min(ofe.hero_equips.Length, MAX_EQUIP_POS); i++) {
					hero.dynamicData.equipGrades[ofe.hero_equips[i].hero_equip_pos - 1] = ofe.hero_equips[i].hero_equip_id;
					hero.dynamicData.equipEnchs[ofe.hero_equips[i].hero_equip_pos - 1] = ofe.hero_equips[i].hero_ench_exp;
					// Equipment dynamic data is rebuilt after every equip write, and each result
					// is stored on hero.equips at its positionIndex.
					hero.dynamicData.BuildEquipDynamicData(hero).ForEach(delegate(EquipDynamicData de){
						hero.equips[de.positionIndex].dynamicData = de;
					});
				}
				data.dotaOppData[0].Add(hero);
			}
			data.rewards = new List<MutualDotaData.DotaReward>();
			foreach(Expedition_reward er in down.expedition_reward)
				data.rewards.Add(new MutualDotaData.DotaReward {
					type = er.type,
					item_id = er.item_id,
					count = er.count
				});
			// DotaModule is added only inside the LoadFlightHero callback, after that load
			// finishes.
			VersionHelper.instance.LoadFlightHero(data, delegate {
				ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
			});
		}
		else {
			UICamera.ResetDisableTouch();
			TouchWatcher.ResetDisableTouch();
		}
		// Cleared on both the success and the error path, so a later Execute starts with no
		// leftover team.
		_myTeam = null;
	}
}
