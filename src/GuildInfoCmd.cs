using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Guild notes that only ask for data (guild list, guild info, ranks, fight info, statistics) and
/// the apply mode; each one is passed on to GuildProxy.
/// </summary>
public class GuildInfoCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        switch (notification.Name)
        {
            case GuildNotes.GET_ALL_GUILD_LIST:
                proxy.GetAllGuildList();
                break;
            case GuildNotes.GUILD_FIGHT_INFO:
                proxy.GuildFightInfo();
                break;
            case GuildNotes.GET_GUILD_INFO:
                // The body is the guild id as a boxed long.
                proxy.GetGuildInfo((long)notification.Body);
                break;
            case GuildNotes.GUILD_RANK:
                proxy.GetGuildRank();
                break;
            case GuildNotes.GUILD_PLAYER_RANK:
                proxy.GetGuildPlayerRank();
                break;
            case GuildNotes.FIGHT_STATISTICS:
                proxy.FightStatistics();
                break;
            case GuildNotes.SET_GUILD_APPLY_MODE:
                // The body is the mode as a boxed byte, 1 for auto agree.
                proxy.SetGuildApplyMode((byte)notification.Body);
                break;
        }
    }
}
