/*
 * Starts a multi-hero instance battle. It sends the chosen turn and team 1's hero IDs to the
 * server on protocol 12902. On the reply it builds a MutualDotaData with both sides and the
 * rewards, loads the hero models, then opens DotaModule. The turn is kept in _turn between Execute
 * and the reply handler, so Execute must run before the response arrives.
 */
using System.Collections.Generic;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

///<summary>
///进入多角副本
///</summary>
public class EntreCopyFight:SimpleCommand
{
    /// <summary>
    /// Holds the turn from Execute until the server reply is handled; the reply handler reads it
    /// and then clears it to null in both the success and the error branch.
    /// </summary>
    private Config.BookTurn _turn;

    public override void Execute(INotification notification)
    {
        _turn = notification.Body as Config.BookTurn;

        var heroIDs = HeroManager.instance.GetTeamHeroIDs(1);
        if (heroIDs != null && heroIDs.Count > 0 && _turn != null)
        {
            // The handler is registered before sending so it is in place for the reply. It removes
            // itself on the first reply, so each Execute handles one response.
            ProtocolManager.AddListener<PtAction<Enter_copy_dataDown[]>>(12902,
                                                                         _OnEnterTurnComplete);
            ProtocolManager.Send(12902, new Enter_copy_dataUp()
                {
                    turn_id = _turn.id,
                    type = (byte)_turn.type,
                    heroes = heroIDs.ToArray()
                });
        } else
        {
            JZLog.Log("Error: Enter copy error!");
        }
    }

    private void _OnEnterTurnComplete(int errCode, Enter_copy_dataDown[] down = null)
    {
        ProtocolManager.RemoveListener<PtAction<Enter_copy_dataDown[]>>(12902,
                                                                        _OnEnterTurnComplete);
        if (errCode == 0)
        {
            MutualDotaData dotaData = new MutualDotaData();
            dotaData.isSimulation = false;
            dotaData.type = _turn.type;
            dotaData.id = _turn.id;
            dotaData.isAuto = false;
            dotaData.bgs = _turn.turn.bgs;
            dotaData.musics = _turn.turn.musics;
            dotaData.dotaMyData = HeroManager.instance.GetTeamHeroData(1);
            dotaData.dotaOppData = new List<List<HeroData>>();
            // Each inner list in orders becomes one list of opponent HeroData. Each entry is a
            // clone of the template hero with the server's dynamic data attached, and each equip's
            // dynamic data is placed at its positionIndex slot.
            _turn.turn.orders.ForEach((List<HeroDynamicData> o) =>
            {
                dotaData.dotaOppData.Add(o.ConvertAll((HeroDynamicData h) =>
                        {
                            var hero = HeroManager.instance.GetHeroDataClone(h.tplID);
                            hero.dynamicData = h;
                            h.BuildEquipDynamicData(hero).ForEach((EquipDynamicData e) =>
                            {
                                hero.equips[e.positionIndex].dynamicData = e;
                            });
                            return hero;
                        }));
            });
            dotaData.rewards = new List<MutualDotaData.DotaReward>();
            // Each reward entry is expanded into single-count rewards: an entry with count 3 gives
            // three DotaReward items of count 1, and an entry with count 0 gives none.
            foreach (var d in down)
            {
                for (int i = 0; i < d.count; i++)
                {
                    dotaData.rewards.Add(new MutualDotaData.DotaReward()
                        {
                            type = d.type,
                            item_id = d.item_id,
                            count = 1
                        });
                }
            }

            //开始下载模型资源
            VersionHelper.instance.LoadFlightHero(dotaData, () =>
            {
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), dotaData);
            });
        } else
        {
            SendNotification("SHOW_ALERT", "进入副本失败：" + errCode);
        }
        _turn = null;
    }
}
