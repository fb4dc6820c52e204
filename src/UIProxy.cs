/*
 * Turns socket error and socket close events into SHOW_OFFLINE notifications. It listens from
 * registration until removal, so UIMediator can show the offline alert.
 */
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class UIProxy : Proxy
{
    public new static string NAME = "UIProxy";


    public bool isAchieve = false;

    public UIProxy () : base (NAME)
    {
        
    }

    public override void OnRegister ()
    {
        // Both listeners are tied to the SocketManager instance that exists when the proxy is
        // registered.
        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketClosed);
    }

	void _OnSocketError ()
    {
		this.SendNotification (UINotes.SHOW_OFFLINE);
    }

	void _OnSocketClosed () {
		this.SendNotification (UINotes.SHOW_OFFLINE);
	}
   
    public override void OnRemove ()
	{
        // Method-group delegates for the same method on the same object compare equal, so these
        // calls match the listeners added in OnRegister.
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketClosed);
	}
}
