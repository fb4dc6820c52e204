/// <summary>
/// Notification names that the guide mediator listens for.
/// </summary>
public class GuideNotes
{
    public const string SHOW_TOTURIAL = "SHOW_TOTURIAL";

    public const string HIDE_TOTURIAL = "HIDE_TOTURIAL";

    public const string OVER_TOTURIAL = "OVER_TOTURIAL";
}
