/// <summary>
/// Notification names for the login flow, each string equal to its constant's own name. LoginModule
/// maps LOGIN_ENTER_GAME to LoginEnterGameCmd, and LoginMediator listens for the rest, which come
/// in SHOW and HIDE pairs plus UPDATE_SERVER.
/// </summary>
public class LoginNotes
{
    public const string LOGIN_ENTER_GAME = "LOGIN_ENTER_GAME";
    public const string SHOW_SELECT_PANEL = "SHOW_SELECT_PANEL";
    public const string HIDE_SELECT_PANEL = "HIDE_SELECT_PANEL";
    public const string UPDATE_SERVER = "UPDATE_SERVER";
    public const string SHOW_LOGIN_NOTICE = "SHOW_LOGIN_NOTICE";
    public const string HIDE_LOGIN_NOTICE = "HIDE_LOGIN_NOTICE";
    public const string SHOW_LOGIN_LOGO = "SHOW_LOGIN_LOGO";
    public const string HIDE_LOGIN_LOGO = "HIDE_LOGIN_LOGO";
    public const string SHOW_LOGIN_ASSET_PANEL = "SHOW_LOGIN_ASSET_PANEL";
    public const string HIDE_LOGIN_ASSET_PANEL = "HIDE_LOGIN_ASSET_PANEL";
    public const string SHOW_CONNECT_GAMECENTER = "SHOW_CONNECT_GAMECENTER";
    public const string HIDE_CONNECT_GAMECENTER = "HIDE_CONNECT_GAMECENTER";
    public const string SHOW_CONNECT_FACEBOOK = "SHOW_CONNECT_FACEBOOK";
    public const string HIDE_CONNECT_FACEBOOK = "HIDE_CONNECT_FACEBOOK";
}
