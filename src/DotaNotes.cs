/// <summary>
/// Dota 模块的 Notification
/// </summary>
public class DotaNotes
{
    /// <summary>
    /// Each value equals its constant's name; the facade routes notifications by this string.
    /// </summary>
    public const string EXTERNAL_ENTER_DOTA = "EXTERNAL_ENTER_DOTA";
    public const string EXTERNAL_ENTER_DOTA_SUCCESS = "EXTERNAL_ENTER_DOTA_SUCCESS";
    public const string EXTERNAL_EXIT_DOTA = "EXTERNAL_EXIT_DOTA";
    public const string DOTA_OPERATION = "DOTA_OPERATION";
    public const string DOTA_REPLAY = "DOTA_REPLAY";
    public const string DOTA_EXIT = "DOTA_EXIT";
    public const string DOTA_SOMEONE_DIE = "DOTA_SOMEONE_DIE";
    /// <summary>
    /// DotaMediator builds the match, UI, heroes and background on this note.
    /// </summary>
    public const string DOTA_INIT = "DOTA_INIT";
    public const string DOTA_GOON = "DOTA_GOON";
    public const string DOTA_GOON_TIP = "DOTA_GOON_TIP";
    public const string DOTA_UPDATE_PICKUP = "DOTA_UPDATE_PICKUP";
    public const string DOTA_CLEAR_UI = "DOTA_CLEAR_UI";
    public const string DOTA_SET_ENERGY_AND_BLOOD_DISABLE = "DOTA_SET_ENERGY_AND_BLOOD_DISABLE";
    public const string DOTA_PICK_ALL = "DOTA_PICK_ALL";
    public const string DOTA_NEXT = "DOTA_NEXT";
    /// <summary>
    /// DotaMediator fades out, swaps the background and spawns the next opponents on this note.
    /// </summary>
    public const string DOTA_NEXT_OPP = "DOTA_NEXT_OPP";
    /// <summary>
    /// For replay type 99 the battle is left; other replays show a summary.
    /// </summary>
    public const string DOTA_REPLAY_OVER = "DOTA_REPLAY_OVER";
    public const string DOTA_SUPER_SKILL = "DOTA_SUPER_SKILL";
    /// <summary>
    /// DotaModule maps each of the five *_OVER notes to its own command.
    /// </summary>
    public const string COPY_DOTA_OVER = "COPY_DOTA_OVER";
    public const string EXPEDITION_DOTA_OVER = "EXPEDITION_DOTA_OVER";
    public const string PVP_DOTA_OVER = "PVP_DOTA_OVER";
    public const string GUILD_DOTA_OVER = "GUILD_DOTA_OVER";
    public const string ACTIVITY_DOTA_OVER = "ACTIVITY_DOTA_OVER";

    public const string DOTA_HIDE_NO_NEED_COMPONENT = "DOTA_HIDE_NO_NEED_COMPONENT";

    public const string DOTA_HIDE_HERO_PHOTO = "DOTA_HIDE_HERO_PHOTO";
    public const string DOTA_SHOW_HERO_PHOTO = "DOTA_SHOW_HERO_PHOTO";

    /// <summary>
    /// Body is object[] {AppearTime, int}.
    /// </summary>
    public const string SHOW_DOTA_TOTURIAL = "SHOW_DOTA_TOTURIAL";
    public const string HIDE_DOTA_TOTURIAL = "HIDE_DOTA_TOTURIAL";
    /// <summary>
    /// Marks the current tutorial as finished and stores the updated record on the proxy.
    /// </summary>
    public const string OVER_DOTA_TOTURIAL = "OVER_DOTA_TOTURIAL";
}
