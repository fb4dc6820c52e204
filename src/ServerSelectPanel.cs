/*
 * Builds the server-selection list. _Init sizes the PhalanxTeam to one row per server held by
 * LoginProxy, fills each ServerItem in the proxy's sorted order, and shows the currently chosen
 * server with its status. The button refreshes the list and closes the panel through
 * HIDE_SELECT_PANEL, keeping the current server.
 */
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ServerSelectPanel : Panel {
	public UIButton btntext;
	public UILabel server;
	public UILabel state;
	public PhalanxTeam ph;
    private int id = 0;
    /// <summary>
    /// Read at construction, so LoginProxy has to be registered before this panel is created.
    /// </summary>
    private LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
	
	protected override void _Init(){
        Debug.Log("_Init__ServerSelectPanel");
        Pool.GetComponent<UIEventListener>(btntext).onClick += _OnClickBtnChangeText;
        if (proxy.serverLists.Length>0)
        {
            // After Reset with the list length, ph.items is indexed in step with serverLists, so
            // row i shows server i.
            ph.Reset(proxy.serverLists.Length,1,proxy.serverLists.Length);
            for (int i = 0; i < proxy.serverLists.Length; i++)
            {
                ph.items[i].GetComponent<ServerItem>().UpdateItem(proxy.serverLists[i]);
            }
        }
        if (AccountManager.instance.gameServer != null)
        {
            server.text = OTManager.Get("server_number_name", AccountManager.instance.gameServer.serverNo.ToString(), AccountManager.instance.gameServer.serverName);
            state.text = OTManager.Get("server_state_" + AccountManager.instance.gameServer.status);
        }
        // If the game was already entered before, the panel asks to be hidden right after it is
        // built.
        if (!LoginEnterGameCmd.firstEnterGame)
        {
            Facade.Instance.SendNotification("HIDE_SELECT_PANEL");
		}
    }

    private void _OnClickBtnChangeText(GameObject go)
    {
        // 刷新平台数据
        proxy.ReflushServerList();
        Facade.Instance.SendNotification("UPDATE_SERVER");
        Facade.Instance.SendNotification("HIDE_SELECT_PANEL");
    }

	protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btntext).onClick -= _OnClickBtnChangeText;
    }
	
}
