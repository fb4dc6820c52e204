/*
 * Connects the expedition feature to the PureMVC facade. _Start registers the mediator, the proxy
 * and the command mappings, and _Dispose removes them again using the same keys. Most names run
 * ExpeditionCmd; entering the expedition battle runs EnterExpeditionFightCmd.
 */
using JZWLEngine.Managers.Helper;

public class ExpeditionModule : BaseModule
{

    public ExpeditionModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterMediator(new ExpeditionMediator()); //远程讨伐
        facade.RegisterProxy(new ExpeditionProxy()); //远程讨伐
        // Each of these names runs the same ExpeditionCmd class. PureMVC passes the triggering
        // notification to its Execute, so the notification name is what tells the cases apart.
        facade.RegisterCommand(ExpeditionNote.RESET_EXPEDITION_DATA, typeof(ExpeditionCmd)); //重置远征系统
        facade.RegisterCommand(ExpeditionNote.GET_EXPEDITION_DATA, typeof(ExpeditionCmd)); //获取远征数据
        facade.RegisterCommand(ExpeditionNote.GET_EXPEDITION_HERODATA, typeof(ExpeditionCmd)); //获取远征英雄
        facade.RegisterCommand(ExpeditionNote.GET_EXPEDITION_RESULT, typeof(ExpeditionCmd)); //获取战斗结果
        facade.RegisterCommand(ExpeditionNote.GET_EXPEDITION_REWARD, typeof(ExpeditionCmd)); //获取远征奖励
        facade.RegisterCommand(ExpeditionNote.EXPEDITIONFIGHT, typeof(ExpeditionCmd)); //远征战斗
        facade.RegisterCommand(ExpeditionNote.SAVE_EXPEDITIONPANEL_POS, typeof(ExpeditionCmd));
        // ENGER_EXPEDITION_DOTA is the only name here mapped to a different command class.
        facade.RegisterCommand(ExpeditionNote.ENGER_EXPEDITION_DOTA, typeof(EnterExpeditionFightCmd));
    }

    protected override void _Dispose()
    {
        // The mediator and proxy are removed through their static NAME fields, which must equal
        // the names they registered with.
        facade.RemoveMediator(ExpeditionMediator.NAME);
        facade.RemoveProxy(ExpeditionProxy.NAME);
        facade.RemoveCommand(ExpeditionNote.RESET_EXPEDITION_DATA);
        facade.RemoveCommand(ExpeditionNote.RESET_EXPEDITION_DATA);
        facade.RemoveCommand(ExpeditionNote.GET_EXPEDITION_DATA);
        facade.RemoveCommand(ExpeditionNote.GET_EXPEDITION_HERODATA);
        facade.RemoveCommand(ExpeditionNote.GET_EXPEDITION_RESULT);
        facade.RemoveCommand(ExpeditionNote.GET_EXPEDITION_REWARD);
        facade.RemoveCommand(ExpeditionNote.EXPEDITIONFIGHT);
        facade.RemoveCommand(ExpeditionNote.ENGER_EXPEDITION_DOTA);
        facade.RemoveCommand(ExpeditionNote.SAVE_EXPEDITIONPANEL_POS);
    }
}
