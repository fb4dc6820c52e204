using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Sent when a battle has been entered. In a guild battle the player's guild points and rob
/// (plunder) points are asked for again; the 30011 reply updates GuildManager.oneselfData without
/// an event, so the guild views are left as they are during the fight.
/// </summary>
public class GuildFightRewardCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (dotaProxy != null && dotaProxy.type == DotaType.GuildDota && GuildManager.instance.oneselfData != null)
        {
            GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
            proxy.GetGuildPlayerInfo();
        }
    }
}
