/*
 * Reports an activity fight's result to the server. On a successful reply it clears the battle UI
 * and shows either a reward or a failure popup. The listener is added before the request is sent
 * and removes itself on the first reply.
 */
using UnityEngine;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using JZWLEngine;

public class ActivityFightDotaOverCmd : PureMVC.Patterns.SimpleCommand 
{
	public override void Execute (INotification notification)
	{
	DotaProxy dotaProxy = Facade.RetrieveProxy (
			DotaProxy.NAME) as DotaProxy;

	ProtocolManager.AddListener<PtAction>(
		27003, _OnGetCopyReward);
	ProtocolManager.Send(27003, new NetProtocol.Copy_active_fight_overUp(){
			fight_result = (byte)(dotaProxy.isWin ? 1 : 0)});
	}
	
	void _OnGetCopyReward (int errCode)
	{
		ProtocolManager.RemoveListener<PtAction>(
			27003, _OnGetCopyReward);
		if(errCode == 0)
		{
			SendNotification("DOTA_CLEAR_UI");
			DotaProxy dotaProxy = Facade.RetrieveProxy (
				DotaProxy.NAME) as DotaProxy;
			if(dotaProxy.isWin)
			{
				Debug.Log("收到战斗结束奖励");
				int credit_gain= dotaProxy.data.rewards.Find(item=>item.type == 12).count;

				CopyDotaReward pop= Pool.Get("GUI_CopyReward",Scene.Instance.uiLayer2D,null).GetComponent<CopyDotaReward>();
				// Shows zero stars; the gain passed is the count of the first reward entry whose
				// type is 12.
				pop.UpdateContent(0, dotaProxy.data,credit_gain);
			}else
			{
				Pool.Get("GUI_CopyFail",Scene.Instance.uiLayer2D,null);
			}
		}
	}
}
