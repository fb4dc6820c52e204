/// <summary>
/// Notification names handled by UIMediator; each value matches its constant's name.
/// </summary>
public class UINotes
{
    public const string SHOW_OFFLINE = "SHOW_OFFLINE";
    public const string SHOW_PSD_SEND = "SHOW_PSD_SEND";
    public const string SHOW_ALERT = "SHOW_ALERT";


    public UINotes ()
    {
    }
}
