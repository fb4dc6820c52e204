/*
 * Plain data holder for an enemy guild's summary, read field by field by
 * GuildEnemyGuildInfoPanel.UpdateContent.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildEnemyGuildInfo
{
    public long guildId;
    public string guildName;
    public string guildOwnerName;
    public int guildMemberNum;
    public int guildPower;
    public int guildRank;
    public int guildRate;
}
