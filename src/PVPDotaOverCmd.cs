/*
 * Sends a PVP fight's outcome and saved replay data to the server. On a successful reply it clears
 * the battle UI and shows either the reward popup with zero stars or the failure popup. The
 * listener is added before sending and removed on the first reply.
 */
using JZWLEngine;
using JZWLEngine.Managers;
using JZWLEngine.Net;
using JZWLEngine.Net.Protocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PVPDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
	JZLog.Log("PVPDotaOverCmd");
	DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

		ProtocolManager.AddListener<PtAction>(22003, _OnPVPFightResult);
		ProtocolManager.Send(22003, new NetProtocol.Pvp_fight_resultUp()
		{
			fight_data = dotaProxy.BuildDotaSaveData(),
			is_win = (byte)(dotaProxy.isWin ? 1 : 0)
		});
    }

    void _OnPVPFightResult(int errCode)
    {
        ProtocolManager.RemoveListener<PtAction>(22003, _OnPVPFightResult);
        if (errCode == 0) {
            SendNotification("DOTA_CLEAR_UI");
            DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		if (dotaProxy.isWin) {


                // The gain shown is the count of the first reward entry whose type is 2.
                int coin = dotaProxy.data.rewards.Find(item => item.type == 2).count;
                CopyDotaReward pop = Pool.Get("GUI_CopyReward", Scene.Instance.uiLayer2D, null).GetComponent<CopyDotaReward>();
                pop.UpdateContent(0, dotaProxy.data, coin);

		} else {
			Pool.Get("GUI_CopyFail", Scene.Instance.uiLayer2D, null);
		}
        }
    }
}
