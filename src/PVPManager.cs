/*
 * Registers a listener for protocol 21008 and sets the public isOperate flag to true when that
 * notice's first argument is zero; nothing in this class sets it back to false.
 */
using NetProtocol;
using JZWLEngine.Managers;

public class PVPManager {

    public PVPManager() {
    }

    private static PVPManager _instance = new PVPManager();

    public static PVPManager instance {
        get { return _instance; }
    }

    public bool isOperate = false;

    public void Init() {
        ProtocolManager.AddListener(21008, _OnPVPNotice);
    }

    private void _OnPVPNotice(params object[] args) {
        int code = (int)args[0];
        if (code == 0) {
            isOperate = true;
        }
    }
}
