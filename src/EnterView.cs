/*
 * Drives the start screen. _Init picks which buttons show for the current GameConfig.PLATFORM,
 * wires the click handlers, fills the version label and server line, and starts background music.
 * Every button hands off to the LoginProxy taken from the PureMVC facade, which owns the login
 * stages. UpdateServer is public so the server line can be redrawn whenever
 * AccountManager.instance.gameServer changes.
 */
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class EnterView : Panel {

    public UIButton btnEnter;
    public UIButton btnChangeAccount;
    public UILabel num;
    public UILabel server;
    public UIButton select;
    public GameObject GoLogo;

    protected override void _Init() {
        // The first group of platforms hides the change-account button, lj_haima shows it, and
        // lj_kuaiyong keeps the prefab state. Any other platform hides the enter button and logo;
        // LoginProxy._msgLoginSuccess turns both back on if a LoginForeignPanel was open.
        switch (GameConfig.PLATFORM) {
            case Platform.zalmerio_test:
            case Platform.zalmerio:
            case Platform.lj:
            case Platform.lj_appstore:
            case Platform.lj_xy:
            case Platform.ok:
            case Platform.uc:
                btnChangeAccount.gameObject.SetActive(false);
                break;
            case Platform.lj_haima:
                btnChangeAccount.gameObject.SetActive(true);
                break;
            case Platform.lj_kuaiyong:
                break;
            default:
                btnEnter.gameObject.SetActive(false);
                GoLogo.SetActive(false);
                break;
        }
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickBtnEnter;
        Pool.GetComponent<UIEventListener>(select).onClick += _OnClickBtnSelect;
        Pool.GetComponent<UIEventListener>(btnChangeAccount).onClick += _OnClickBtnChangeAccount;

        // The label is the localized version_no text followed by either the bundle version or the
        // plain version string.
        if (GameConfig.USE_BUNDLE_VERSION) {
            num.text = OTManager.Get("version_no") + GameConfig.BUNDLE_VERSION;
        }
        else {
            num.text = OTManager.Get("version_no") + GameConfig.VERSION;
        }
        UpdateServer();
        Audio.PlayBGM();
    }

    private void _OnClickBtnChangeAccount(GameObject go) {
        var proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        proxy.ChangePlatformAccout();
    }

    private void _OnCheckBoxChange() {

    }

    /// <summary>
    /// With a chosen server, the line is built from the server_number_name template with its number
    /// and name, and the select button shows. With none, the line is empty and the button is
    /// hidden, so no list can be opened.
    /// </summary>
    public void UpdateServer() {
        if (AccountManager.instance.gameServer != null) {
            server.text = OTManager.Get("server_number_name", AccountManager.instance.gameServer.serverNo.ToString(), AccountManager.instance.gameServer.serverName);
            select.gameObject.SetActive(true);
        }
        else {
            server.text = string.Empty;
            select.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The 4003 player-action log is sent before any check. The list opens only while
    /// LoginEnterGameCmd.firstEnterGame is set and LoginProxy already holds a server list. The
    /// select button hides first so a second click cannot open the panel again.
    /// </summary>
    private void _OnClickBtnSelect(GameObject go) {
        HttpHelper.HttpRequest(4003, "log_player_action");
        if (LoginEnterGameCmd.firstEnterGame) {
            var proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
            if (proxy.serverLists != null) {
                select.gameObject.SetActive(false);
                Facade.Instance.SendNotification("SHOW_SELECT_PANEL");
            }
        }
        else {
            Debug.Log("不允许重复点击服务器列表");
        }
    }

    private void _OnClickBtnEnter(GameObject go) {
        HttpHelper.HttpRequest(4004, "log_player_action");
        // PlatformLogin advances one stage per call, so repeated clicks move through version
        // check, SDK login and game-server connect. A click while isLogining is set does nothing.
        var proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
        if (!proxy.isLogining) {
            proxy.PlatformLogin();
        }
    }

    /// <summary>
    /// Removes the same three handlers that _Init added, so a pooled panel does not fire them twice
    /// when reused.
    /// </summary>
    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickBtnEnter;
        Pool.GetComponent<UIEventListener>(btnChangeAccount).onClick -= _OnClickBtnChangeAccount;
        Pool.GetComponent<UIEventListener>(select).onClick -= _OnClickBtnSelect;
    }
}
