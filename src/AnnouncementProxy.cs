/*
 * Holds no data. Registering it sends request 17003 with no payload, so the announcement list is
 * requested as soon as the module registers the proxy.
 */
using PureMVC.Patterns;
using NetProtocol;
using Config;
using PureMVC.Interfaces;
using JZWLEngine.Managers;

public class AnnouncementProxy :Proxy{
	public static new string NAME = "AnnouncementProxy";
	public AnnouncementProxy():base(NAME)
	{
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
		GetAnnouncement();
	}
	
	public override void OnRemove()
	{
		base.OnRemove();
	}

	public void GetAnnouncement()
	{
		//获取公告列表
		ProtocolManager.instance.SendMessage(17003,null);
	}
}
