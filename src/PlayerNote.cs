/// <summary>
/// Names every notification of the player feature, both show and hide pairs for each panel and the
/// two requests that change the player's name or icon. PlayerMediator listens for these names,
/// PlayerModule maps the two MOTIFY names to PlayerCmd, and the panels send them, so a name changed
/// here must match on every side.
/// </summary>
public class PlayerNote
{
    //显示玩家属性面板
    public const string SHOW_PLAYER_PANEL = "SHOW_PLAYER_PANEL";

    //隐藏玩家属性面板
    public const string HIDE_PLAYER_PANEL = "HIDE_PLAYER_PANEL";

    //更新玩家属性面板
    public const string UPDATE_PLAYER_PANEL = "UPDATE_PLAYER_PANEL";

    //显示玩家修改昵称面板
    public const string SHOW_MOTIFY_PLAYERNAME_PANEL = "SHOW_MOTIFY_PLAYERNAME_PANEL";

    //隐藏玩家修改昵称面板
    public const string HIDE_MOTIFY_PLAYERNAME_PANEL = "HIDE_MOTIFY_PLAYERNAME_PANEL";

    //显示玩家修改头像面板
    public const string SHOW_MOTIFY_PLAYERICON_PANEL = "SHOW_MOTIFY_PLAYERICON_PANEL";

    //隐藏玩家修改头像面板
    public const string HIDE_MOTIFY_PLAYERICON_PANEL = "HIDE_MOTIFY_PLAYERICON_PANEL";

    //显示玩家修改昵称钻石支付面板
    public const string SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL = "SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL";

    //隐藏玩家修改昵称钻石支付面板
    public const string HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL = "HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL";

    
    //修改玩家名称
    public const string MOTIFY_PLAYERNAME = "MOTIFY_PLAYERNAME";

    //修改玩家头像
    public const string MOTIFY_PLAYERICON = "MOTIFY_PLAYERICON";

}
