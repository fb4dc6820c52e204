using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Guild notes any player may send: join or cancel, members, quit, player info, attack, own
/// info, fight replay and fight time; each one is passed on to GuildProxy.
/// </summary>
public class GuildUserCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        switch (notification.Name)
        {
            // The join, cancel and member notes carry the guild id as a boxed long.
            case GuildNotes.JOIN_GUILD:
                proxy.JoinGuild((long)notification.Body);
                break;
            case GuildNotes.CANEL_JOIN_GUILD:
                proxy.CancelJoinGuild((long)notification.Body);
                break;
            case GuildNotes.GUILD_MEMEBERS:
                proxy.GuildMembers((long)notification.Body);
                break;
            case GuildNotes.QUIT_GUILD:
                proxy.QuitGuild();
                break;
            case GuildNotes.GUILD_PLAYER_INFO:
                {
                    // The body is { player id, GuildMemberInfoType }.
                    long[] args = notification.Body as long[];
                    proxy.GuildPlayerInfo(args[0], (byte)args[1]);
                }
                break;
            case GuildNotes.GUILD_FIGHT_OFFENIVE:
                {
                    // The body is { enemy player id, enemy icon }.
                    long[] args = notification.Body as long[];
                    proxy.GuildFightOffenive(args[0], (short)args[1]);
                }
                break;
            case GuildNotes.GUILD_ONESELF_INFO:
                proxy.GuildOneselfInfo();
                break;
            case GuildNotes.GET_GUILD_FIGHT_VIDEO:
                // The body is the report's video time stamp.
                proxy.GuildFightVideo((long)notification.Body);
                break;
            case GuildNotes.GET_GUILD_FIGHT_TIME:
                proxy.GetGuildFightTime();
                break;
        }
    }
}
