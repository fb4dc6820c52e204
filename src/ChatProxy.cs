/*
 * Shared chat state and the server traffic behind it. The panel reads type (2 world, 1 guild) and
 * iLastSpeakTime from here, so both persist while the panel is closed. GetWorldData and
 * GetGuildData set type before requesting messages, and SendNews stamps each outgoing message with
 * it. Listeners added in OnRegister and removed in OnRemove turn a ChatManager GET_MSG event into
 * UPDATE_NEWS, a send reply into a new ChatManager.ChatTimes, and a fight-data reply into
 * SHOW_WORLD_OR_GUILD.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class ChatProxy : Proxy
{   

	public static string NAME = "ChatProxy";

    public Get_msgDown playerData;
    public MutualDotaData dotaData;
    public int iLastSpeakTime;
    public int type = 2;
    
    public ChatProxy()
        : base(NAME)
    {
    }

    override public void OnRegister()
    {
        EventManager.AddListener<System.Action>(ChatManager.instance, ChatManager.GET_MSG, _OnNewsUpdates);
        ProtocolManager.AddListener<PtAction<Send_msg_down>>(28001, _OnSendMsgUpdate);
        ProtocolManager.AddListener<PtAction<Request_fight_dataDown>>(28003, _OnRequestFightDataCompelent);
    }

    private void _OnSendMsgUpdate(int errCode, Send_msg_down down = null)
    {
        if (errCode == 0)
        {         
            ChatManager.instance.ChatTimes = down.chatTimes;           
        }
    }

    /// <summary>
    /// Builds a MutualDotaData from the fight record, keeps it in dotaData and sends it as the body
    /// of SHOW_WORLD_OR_GUILD, which opens AgainPanel. An error code or an empty reply shows
    /// nothing.
    /// </summary>
    private void _OnRequestFightDataCompelent(int errCode, Request_fight_dataDown down = null)
    {
        if (errCode == 0 && down != null)
        {
            dotaData = DotaProxy.BuildReplayMutualDotaData(down.fight_data, false);
            SendNotification(ChatNotes.SHOW_WORLD_OR_GUILD, dotaData);
        }
    }
		
    public void _OnNewsUpdates()
    {
        SendNotification(ChatNotes.UPDATE_NEWS);
    }

    public void GetWorldData()
    {
        type = 2;
        ProtocolManager.instance.SendMessage(28002, new Get_msgUp { type = 2 });
    }

    public void GetGuildData()
    {
        type = 1;
        ProtocolManager.instance.SendMessage(28002, new Get_msgUp { type = 1 });
    }

    public void SendNews(int subtype, string content)
    {
        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp { type = (byte)type, subtype = (byte)subtype, content = content ,name = string.Empty});
    }
	
    public void ShareReward(Get_msgDown data)
    {
        playerData = data;
        ProtocolManager.instance.SendMessage(28003, new Request_fight_dataUp { fight_data_id = data.fightId });
    }

    override public void OnRemove()
    {
        EventManager.RemoveListener<System.Action>(ChatManager.instance, ChatManager.GET_MSG, _OnNewsUpdates);
        ProtocolManager.RemoveListener<PtAction<Send_msg_down>>(28001, _OnSendMsgUpdate);
        ProtocolManager.RemoveListener<PtAction<Request_fight_dataDown>>(28003, _OnRequestFightDataCompelent);
    }	
}
