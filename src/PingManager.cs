/*
 * Keeps the connection alive and the clock in step: Init starts an endless coroutine that sends
 * protocol 10006 every 50 seconds while the socket is connected and the account is online, and
 * each reply's unixtime is handed to TimeManager. Init also handles the server's logout message,
 * which either closes the socket without a prompt or tells the player why they were removed and
 * then quits.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using System.Collections;

public class PingManager {
    public const int UPDATE_TPL_REASON = 1000014;
    public const float PING_INTERVAL = 50f;

    public PingManager() {
        if (_instance != null) {
            throw new UnityException("Error: Please use instance to get TimeManager.");
        }
        
    }

    private static PingManager _instance = new PingManager();

    public static PingManager instance {
        get { return _instance; }
    }

    public void Init() {
        ProtocolManager.AddListener<PtAction<LogOutData>>(10007, _OnLogout);
        ProtocolManager.AddListener<PtAction<PingResult>>(10006, _OnPingComplete);
        JZWLEngine.JZWLBaseEngine.instance.StartCoroutine(_Ping());
    }

    private void _OnLogout(int errCode, LogOutData down = null) {
        if (errCode == 0) {
            // Reason 1000014 resets SenderWatcher's count and closes the socket with no alert; any
            // other reason shows an alert whose text key is "hint_kick_off" followed by the
            // reason, e.g. reason 3 looks up "hint_kick_off3", and pressing OK quits the
            // application.
            if (down.reason == UPDATE_TPL_REASON) {
                SenderWatcher.instance.ResetSendCount();
            	SocketManager.instance.Close();
            } else {
		        GameObject panel = Pool.Get("GUI_Alert_BtnOK", Scene.Instance.uiLayer2D);
                panel.GetComponent<Alert>().content = OTManager.Get("hint_kick_off" + down.reason);
                panel.GetComponent<Alert>().RegisterOnOK(() => Application.Quit());
            }
        }
    }

    private void _OnPingComplete(int errCode, PingResult down = null) {
        if (errCode == 0) {
            TimeManager.instance.SetSystemTime(down.unixtime);
        }
    }

	private IEnumerator _Ping() {
		while(true) {
			// The wait comes before the check, so the first ping goes out 50 seconds after Init.
			yield return new WaitForSeconds(PING_INTERVAL);
			if (SocketManager.instance.socket.Connected && AccountManager.instance.isOnline) {
				ProtocolManager.instance.SendMessage(10006, null);
			}
		}
	}
}
