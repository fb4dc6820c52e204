/*
 * Sends a PVP battle request for the player's chosen hero team and, when the server answers on
 * protocol 22002, builds the battle data and opens the battle module. Execute keeps the team in
 * _myTeam and registers the reply handler before sending. _OnEnterFightComplete unregisters
 * itself, then reads that stored team together with the opponent's heroes, names, icons, levels
 * and the experience reward from the reply. It clears _myTeam at the end on both the success and
 * the error path.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using NetProtocol;
using JZWLEngine.Managers;

using JZWLEngine.Net.Protocol;

public class EnterPVPFightCmd : SimpleCommand {
	/// <summary>
	/// Used as item_id of the single experience reward entry built from the reply's addExp.
	/// </summary>
	private const int ExpId = 12;
	private List<int> _myTeam;

	public EnterPVPFightCmd() {
	}

	public override void Execute(INotification notification)
	{
		JZLog.Log ("EnterPVPFightCmd");
		// The body must be an object array: slot 0 holds the list of hero pet ids and slot 1 a
		// boxed long opponent id; any other boxed type in slot 1 makes the (long) unbox throw.
		object[] arrObj = notification.Body as object[];
		_myTeam = arrObj[0] as List<int>;
		if (_myTeam != null && _myTeam.Count>0) {
			// The listener is added before sending so a reply cannot arrive with no handler
			// registered.
			ProtocolManager.AddListener(22002, new PtAction<Request_pvp_battleDown>(_OnEnterFightComplete));
			ProtocolManager.Send(22002, new Request_pvp_battleUp() {
				opp_player_id = (long)arrObj[1],
				fightHeroList = _myTeam.ToArray(),
			});
		} else {
			JZLog.Log ("Error: Enter expedition error!");
		}
	}	

	private void _OnEnterFightComplete(int errCode, Request_pvp_battleDown request_pvp_battleDown)
	{	
		// A new delegate is enough to remove the handler, because C# delegates compare equal when
		// target and method match.
		ProtocolManager.RemoveListener (22002, new PtAction<Request_pvp_battleDown>(_OnEnterFightComplete));
		if(errCode==0)
		{
			Facade.SendNotification ("HIDE_PVP_PANEL");

			MutualDotaData data = new MutualDotaData ();
			data.isSimulation = false;
			data.type = DotaType.PVP;
			data.id = 0;
			data.bgs = new string[] {"3005"};
			// Each of the player's pet ids is mapped to its HeroData through HeroManager, in team
			// order.
			data.dotaMyData = _myTeam.ConvertAll<HeroData>((int id) => {return HeroManager.instance.GetHeroByPetid(id);});
		
			data.playerName1 = request_pvp_battleDown.playerName1;
			data.playerName2 = request_pvp_battleDown.playerName2;
			data.playerIcon1 = request_pvp_battleDown.playerIcon1;
			data.playerIcon2 = request_pvp_battleDown.playerIcon2;
			data.playerlevel1 = request_pvp_battleDown.playerLevel1;
			data.playerlevel2 = request_pvp_battleDown.playerLevel2;

			// Opponent data is a list of teams; only team 0 is filled, with one entry per hero in
			// opp_heroes.
			data.dotaOppData = new List<List<HeroData>>();
			data.dotaOppData.Add(new List<HeroData>());
			foreach (var oppHero in request_pvp_battleDown.opp_heroes) {
				HeroData heroData = HeroManager.instance.GetHeroDataClone(oppHero.hero_id);
				heroData.dynamicData = new HeroDynamicData {
					ownerID = request_pvp_battleDown.opp_player_id,
					tplID = oppHero.hero_id,
					grade = oppHero.hero_grade,
					star = oppHero.hero_star,
					level = oppHero.hero_lv,
				};

				for (int i = 0; i < oppHero.hero_skills.Length; ++i) {
					// Skill positions are 1-based, so hero_skill_pos 3 is written to index 2.
					heroData.dynamicData.skillLvs[oppHero.hero_skills[i].hero_skill_pos - 1] = oppHero.hero_skills[i].hero_skill_id;
				}

				// At most the first six equip entries are read, and only positions 1 to 6 are
				// stored; any other position is logged and skipped.
				for (int i = 0; i < UnityEngine.Mathf.Min(oppHero.hero_equips.Length, 6); ++i) {
					if (oppHero.hero_equips[i].hero_equip_pos > 0 && oppHero.hero_equips[i].hero_equip_pos <= 6) {
						heroData.dynamicData.equipGrades[oppHero.hero_equips[i].hero_equip_pos - 1] = oppHero.hero_equips[i].hero_equip_id;
						heroData.dynamicData.equipEnchs[oppHero.hero_equips[i].hero_equip_pos - 1] = oppHero.hero_equips[i].hero_ench_lv;

						// Equip dynamic data is rebuilt from the whole hero after each stored slot
						// and copied onto heroData.equips by positionIndex.
						heroData.dynamicData.BuildEquipDynamicData(heroData).ForEach(de => {
							heroData.equips[de.positionIndex].dynamicData = de;
						});
					} else {
						JZLog.LogError("[EnterPVPFightCmd:_OnEnterFightComplete] equip pos error");
					}
				}

				data.dotaOppData[0].Add (heroData);
			}

			data.rewards = new List<MutualDotaData.DotaReward> ();
			data.rewards.Add (new MutualDotaData.DotaReward {
				count = request_pvp_battleDown.addExp,
				type = (int)RewardTypeEnum.Exp,
				item_id = ExpId,
			});

			// The battle module is added only once LoadFlightHero invokes its completion callback.
			VersionHelper.instance.LoadFlightHero (data,
				() => {
					ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
				}
			);
		}
		else
		{
			// On a nonzero error code no battle opens; the touch-disable state of both UICamera
			// and TouchWatcher is reset.
			UICamera.ResetDisableTouch();
			TouchWatcher.ResetDisableTouch();
		}
		_myTeam = null;
	}
}
