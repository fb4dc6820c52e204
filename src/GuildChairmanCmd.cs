using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Guild notes for the owner and managers: create, notice, appliers, members' offices and the
/// owner transfer; each one is passed on to GuildProxy.
/// </summary>
public class GuildChairmanCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        switch (notification.Name)
        {
            case GuildNotes.CREAT_GUILD:
                proxy.CreatGuild(notification.Body as string);
                break;
            case GuildNotes.PUBLIC_NOTICE:
                proxy.PulibshNotice(notification.Body as string);
                break;
            case GuildNotes.GET_APPLIED_MEMBER:
                proxy.GetAppliedMember();
                break;
            // The notes below carry the target player id as a boxed long.
            case GuildNotes.ADD_GUILD_MEMBERS:
                proxy.AddGuildMember((long)notification.Body);
                break;
            case GuildNotes.REFUSAL_GUILD_MEMBER:
                // An id of 0 refuses every applier.
                proxy.RefusalGuildMember((long)notification.Body);
                break;
            case GuildNotes.DELETE_GUILD_MEMBERS:
                proxy.DeleteGuildMember((long)notification.Body);
                break;
            case GuildNotes.SET_GUILD_MANAGER:
                proxy.SetGuildManager((long)notification.Body);
                break;
            case GuildNotes.CANCEL_GUILD_MANAGER:
                proxy.CancelGuildManager((long)notification.Body);
                break;
            case GuildNotes.TRANSFER_GUILD:
                proxy.TransferOwer((long)notification.Body);
                break;
        }
    }
}
