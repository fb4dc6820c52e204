using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Runs on EXTERNAL_EXIT_DOTA next to GuildMediator, which takes a guild battle back to the guild
/// views. This handles the replay of a guild fight report: the fight panel stays open under the
/// replay, so its fight info is asked for again, and the panel then refreshes the player's own
/// info and clears GuildProxy.isWatchingVideo.
/// </summary>
public class ExitGuildFightCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        // The body is [MutualDotaData, bool].
        object[] args = notification.Body as object[];
        MutualDotaData data = args[0] as MutualDotaData;
        if (data.type == DotaType.Replay && GuildProxy.isWatchingVideo)
        {
            SendNotification(GuildNotes.GUILD_FIGHT_INFO);
        }
    }
}
