/*
 * One row in the server list. UpdateItem stores a ServerList entry and shows its number, name and
 * status text, and clicking the row makes that entry the chosen game server.
 */
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class ServerItem : MonoBehaviour {

    public UILabel servers;
    public UILabel state;
    private ServerList _item;
    /// <summary>
    /// Retrieved when the component is created, so LoginProxy has to be registered by then.
    /// </summary>
    private LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;

    void Awake() {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += OnClickSelect;
    }

    /// <summary>
    /// The refresh is throttled by LoginProxy. The chosen server is set and broadcast before the
    /// list panel hides.
    /// </summary>
    private void OnClickSelect(GameObject go) {
        // 刷新平台数据
        proxy.ReflushServerList();
        AccountManager.instance.gameServer = _item;
        Facade.Instance.SendNotification("UPDATE_SERVER");
        Facade.Instance.SendNotification("HIDE_SELECT_PANEL");
    }

    public void UpdateItem(ServerList item) {
        _item = item;
        servers.text = OTManager.Get("server_number_name", item.serverNo.ToString(), item.serverName);
        // Status text comes from a per-status key; for example, status 1 looks up server_state_1.
        state.text = OTManager.Get("server_state_" + item.status);
    }

    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= OnClickSelect;
    }
}
