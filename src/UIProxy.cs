using PureMVC.Patterns;

public class UIProxy : Proxy
{
    public new static string NAME = "UIProxy";


    public bool isAchieve = false;

    public UIProxy () : base (NAME)
    {
        
    }

    /// <summary>
    /// OnRegister adds no listeners, so the two socket handlers below are not wired up here.
    /// </summary>
    public override void OnRegister ()
    {
    }

	/// <summary>
	/// Socket errors and socket closes show the same offline alert.
	/// </summary>
	void _OnSocketError ()
    {
		this.SendNotification (UINotes.SHOW_OFFLINE);
    }

	void _OnSocketClosed () {
		this.SendNotification (UINotes.SHOW_OFFLINE);
	}
   
    public override void OnRemove ()
	{
	}
}
