/*
 * Command that wipes a turn count times through protocol 12904. Execute reads [turn, count, wipe
 * type] from the body. It checks stamina, the free wipes left for the VIP level and, for Elite
 * turns, the daily limit. It then either sends the request or shows an alert: a diamond-cost
 * confirmation, a paid Elite reset through ShowResetEliteLevel, or a not-enough message. The reply
 * handler updates the shared wipe counter, shows the rewards in a panel and sends UPDATE_CHAPTER.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using UnityEngine;

/// <summary>
/// Main command.
/// </summary>
public class WipeCopyCmd : SimpleCommand
{
	/// <summary>
	/// Set in Execute and read by _OnWipeCopyComplete to pick which series data to update, so this
	/// instance must live until the reply arrives.
	/// </summary>
	private DotaType _type;
	/// <summary>
	/// Reward panel, created on the first successful reply and reused by this instance afterwards.
	/// </summary>
	private WipeCopyDotaReward _panel;
	
    public override void Execute (INotification notification)
    {
        object[] args = notification.Body as object[];
        Config.BookTurn turn = args[0] as Config.BookTurn;
        int count = (int)args[1];
        // A count of 0 is treated as 1.
        count = count == 0 ? 1 : count;
		int wipeType = (int)args[2];
		_type = turn.type;
        JZLog.Log("count" + count +"turn.lose"+ turn.turn.lose_vit);
        // Stamina must cover every wipe: 3 wipes of a turn costing 6 need at least 18.
        if (PlayerManager.me.playerPhysicalStrength < count * turn.turn.vit)
        {
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowPsNotEnough(string.Empty);
            return;            
        }
        // Free wipes remaining are the VIP level's free_wipe_times minus left_wipe_times; with 10
        // and 8 that is 2, so a request for 3 takes the paid paths below.
        if (TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].free_wipe_times - BookManager.instance.GetSeriesData(turn.type).left_wipe_times < count)
        {
            // Normal turns ask for confirmation and, if the player has at least count diamonds,
            // send the wipe with type 2 instead of the requested type.
            if (turn.type == DotaType.Normal)
            {
               
                    Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().
                        SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()), () =>
                        {
                            if (PlayerManager.me.playerDiamond < count)
                            {
                                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(string.Empty);
                                return;
                            }
                            SendWipe(turn, count, 2);
                        }, null);
                    return;
            }
            else if (turn.type == DotaType.Elite)
            {
                // For Elite turns, reaching maxTimes today leads to a paid reset, unless today's
                // resets already reached the VIP level's reset_elite_times.
                NetProtocol.Turn_data turnData = BookManager.instance.GetTurnData(turn);
                //进入次数已满
                if (turnData.wipe_times_today >= turn.turn.maxTimes)
                {
                    //突破次数也已满
                    if (turnData.break_times_today >= TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].reset_elite_times)
                    {
                        Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("copy_get_more_reset_level"));
                        return;
                    }
                    ShowResetEliteLevel(turn, turnData);
                    return;
                }//进入次数未满
                else
                {
                    JZLog.Log("进入次数未超过可打次数");
                    // Below the daily limit, Elite turns follow the same diamond confirmation as
                    // Normal turns.
                    Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().
                        SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()), () =>
                        {
                            if (PlayerManager.me.playerDiamond < count)
                            {
                                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(string.Empty);
                                return;
                            }
                            SendWipe(turn, count, 2);
                        }, null);
                    return;
                }
            }
        }
        else if (turn.type == DotaType.Elite && BookManager.instance.GetTurnData(turn).wipe_times_today >= turn.turn.maxTimes)
        {
            NetProtocol.Turn_data turnData = BookManager.instance.GetTurnData(turn);
            if (turnData.break_times_today >= TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].reset_elite_times)
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("copy_get_more_reset_level"));
                return;
            }                                
            JZLog.Log("turnData.break_times_today" + turnData.break_times_today);
            ShowResetEliteLevel(turn,turnData);
            return;
        }
        JZLog.Log(count);
        SendWipe(turn, count, wipeType);
	}

    /// <summary>
    /// Prices the next reset (break_times_today + 1) for the message and checks the same price
    /// again when the player confirms; the 12905 reply is not handled here.
    /// </summary>
    void ShowResetEliteLevel(Config.BookTurn turn, NetProtocol.Turn_data turnData)
    {
        
        Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().
        SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips", BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1).ToString(), turnData.break_times_today.ToString()), () =>
        {
            if (PlayerManager.me.playerDiamond >= BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1))
            {
                ProtocolManager.Send(12905, new Reset_Elite_Wipe_TimeUp { turn_id = turn.id, type = (byte)turn.type });//发送突破消息
            }
            else
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().
                ShowDiamondNotEnough(string.Empty);
            }
        }, null);
        return;
    }

    /// <summary>
    /// A null turn sends nothing; the listener is registered before sending, and count is narrowed
    /// to short for the protocol.
    /// </summary>
    void SendWipe(Config.BookTurn turn, int count, int wipeType)
    {
        if (turn != null)
        {
			ProtocolManager.AddListener<PtAction<Wipe_copyDown[]>>(12904, _OnWipeCopyComplete);
            var proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            ProtocolManager.Send(12904, 
                new Wipe_copyUp 
                { 
                    turn_id = turn.id, 
                    type = (byte)turn.type, 
                    wipe_times = (short)count, 
                    wipe_type = (byte)wipeType 
                });
        }
    }

    void _OnWipeCopyComplete(int errCode, Wipe_copyDown[] down = null)
    {
        // Removed first so each request's reply is handled once.
        ProtocolManager.RemoveListener<PtAction<Wipe_copyDown[]>>(12904, _OnWipeCopyComplete);
        if(errCode == 0){
			// left_wipe_times grows by the number of entries in down and is capped at
			// free_wipe_times, so 8 + 3 = 11 becomes 10 with a cap of 10.
			BookManager.instance.GetSeriesData(_type).left_wipe_times += down.Length;
            BookManager.instance.GetSeriesData(_type).left_wipe_times = Mathf.Min(TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].free_wipe_times, BookManager.instance.GetSeriesData(_type).left_wipe_times);

            int leftWipeTimes = BookManager.instance.GetSeriesData(_type).left_wipe_times;

            // The resulting value is copied to every series entry, so all copy types share one
            // counter.
            BookManager.instance.seriesData.ForEach((item) =>
            {
                item.left_wipe_times = leftWipeTimes;
            });

			if(_panel == null){
				var obj = Pool.Get("GUI_CopyWipeReward", Scene.Instance.uiLayer2D);
				_panel = obj.GetComponent<WipeCopyDotaReward>();
			}
			_panel.UpdateContent(down);
            this.SendNotification("UPDATE_CHAPTER");
        }else{
            // A failure only logs the error code; no alert is shown.
            JZLog.Log("扫荡失败" + errCode);
        }
    }

}
