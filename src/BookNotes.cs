/// <summary>
/// Notification names for the book feature, each string spelled the same as its constant, so a
/// literal and a constant are interchangeable. BookModule maps several of them to commands, and
/// BookMediator lists others as interests and switches on them; being const is what lets them serve
/// as switch case labels. A sender and a receiver only connect when they use the same string, so
/// renaming a value means updating every place that registers, lists or sends it.
/// </summary>
public class BookNotes
{
    public const string BOOK_TOPAGE = "BOOK_TOPAGE";
    public const string BOOK_PAGING = "BOOK_PAGING";
    public const string BOOK_PAGED = "BOOK_PAGED";
    public const string BOOK_UPDATE = "BOOK_UPDATE";
    public const string BOOK_ACTIVITY_UPDATE = "BOOK_ACTIVITY_UPDATE";
    public const string BOOK_QUIT = "BOOK_QUIT";
	public const string BOOK_GOTO_CONTENT = "BOOK_GOTO_CONTENT";
	public const string BOOK_GOTO_CHAPTER_TURN = "BOOK_GOTO_CHAPTER_TURN";
	public const string BOOK_GOTO_CHAPTER_FIRST = "BOOK_GOTO_CHAPTER_FIRST";
    public const string BOOK_GOTO_CHAPTER_FIXED = "BOOK_GOTO_CHAPTER_FIXED";
    public const string BOOK_ENTER_COPY_FIGHT = "BOOK_ENTER_COPY_FIGHT";
    public const string BOOK_WIPE_COPY = "BOOK_WIPE_COPY";
    public const string BOOK_UPDATE_ELITE = "BOOK_UPDATE_ELITE";
    public const string BOOK_UPDATE_ORDINARY = "BOOK_UPDATE_ORDINARY";
    public const string SHOW_BOOK_AGAIN = "SHOW_BOOK_AGAIN";
    public const string SHOW_BATTLE_PANEL = "SHOW_BATTLE_PANEL";
    public const string HIDE_BATTLE_PANEL = "HIDE_BATTLE_PANEL";

    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3";
    public const string TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4 = "TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4";
	public const string SHOW_BATTLE_LEVEL_PANEL = "SHOW_BATTLE_LEVEL_PANEL";
    public const string HIDE_BATTLE_LEVEL_PANEL = "HIDE_BATTLE_LEVEL_PANEL";

    public const string GET_NEXT_CHAPTER = "GET_NEXT_CHAPTER";
    public const string GET_PRE_CHAPTER = "GET_PRE_CHAPTER";
    public const string SHOW_NEXT_CHAPTER = "SHOW_NEXT_CHAPTER";
    public const string SHOW_PRE_CHAPTER = "SHOW_PRE_CHAPTER";
    public const string GOTO_APPOINT_CHAPTER = "GOTO_APPOINT_CHAPTER";
    public const string GOTO_TURN = "GOTO_TURN";
    public const string UPDATE_CHAPTER = "UPDATE_CHAPTER";
    public const string STORE_BATTLE_PANEL_INFO = "STORE_BATTLE_PANEL_INFO";
}
