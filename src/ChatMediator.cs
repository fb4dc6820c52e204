/*
 * Opens and closes the chat panels in response to chat notifications. Each panel is taken from
 * Pool on its SHOW note and recycled on its HIDE note, and the stored reference doubles as the
 * open flag: a second SHOW while open is ignored, and a HIDE while closed does nothing. The
 * fight-result panel and the replay-end panel are the same prefab with the same AgainPanel
 * component, held in separate fields and filled in two modes. EXTERNAL_EXIT_DOTA carries an object
 * array whose first entry is the fight's MutualDotaData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers.Helper;


public class ChatMediator : Mediator
{
    /// <summary>
    /// _panel and _webChatPanel are static, so every ChatMediator instance shares them.
    /// </summary>
    public static ChatPanel _panel;
    public static WebChatPanel _webChatPanel;
    private AgainPanel _againPanel;
    
    private AgainPanel _replayEndPanel;

    private static Dictionary<string, int> xt;
    public static string NAME = "ChatMediator";

    public ChatMediator()
        : base(NAME)
    {
        
    }

    override public void OnRegister()
    {
        base.OnRegister();
        
    }

    override public void OnRemove()
    {
        base.OnRemove();
    }

    override public IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(ChatNotes.SHOW_CHAT_PANEL);
        notifications.Add(ChatNotes.HIDE_CHAT_PANEL);
        notifications.Add(ChatNotes.UPDATE_NEWS);
        notifications.Add(ChatNotes.SHOW_WORLD_OR_GUILD);
        notifications.Add(ChatNotes.HIDE_WORLD_OR_GUILD);
        notifications.Add("EXTERNAL_EXIT_DOTA");
        notifications.Add(ChatNotes.SHOW_REPLAY_END);
        notifications.Add(ChatNotes.HIDE_REPLAY_END);
        return notifications;
    }

    override public void HandleNotification(INotification notification)
    {
        var newsProxy = Facade.RetrieveProxy(HornProxy.NAME) as HornProxy;
        switch (notification.Name)
        {
            case ChatNotes.SHOW_CHAT_PANEL:
                if (_panel == null)
                {
                    _panel = Pool.Get("GUI_ChatPanel", Scene.Instance.uiLayer2D).GetComponentInChildren<ChatPanel>();
                    if (notification.Body != null)
                    {
                        // When present, the body is a callback that ChatPanel runs at the end of
                        // its _Dispose.
                        _panel.RegistOnClose(notification.Body as System.Action);
                    }
                }
                break;          
            case ChatNotes.HIDE_CHAT_PANEL:
                if (_panel != null)
                {
                    // Clearing the reference after recycling lets the next SHOW_CHAT_PANEL take a
                    // panel from the pool again.
                    Pool.Recycle(_panel.gameObject);
                    _panel = null;
                }
                break;
            case ChatNotes.UPDATE_NEWS:
                if (_panel != null)
                {
                    
                    _panel.UpdateNews();
                }
                break;
            case ChatNotes.SHOW_WORLD_OR_GUILD:
                if (_againPanel == null)
                {
                   GameObject obj=Pool.Get("GUI_ChatGuildPanel", Scene.Instance.uiLayer2D);
                   _againPanel=obj.GetComponent<AgainPanel>();
                   // isFightEnd is left at its default of false, so the result view's first button
                   // group shows; the replay-end case below passes true.
                   _againPanel.GetRewardFightData(notification.Body as MutualDotaData);//再来一局界面
                }
                break;
            case ChatNotes.HIDE_WORLD_OR_GUILD:
                if (_againPanel != null)
                {
                    Pool.Recycle(_againPanel.gameObject);
                    _againPanel = null;
                }
                break;
            case ChatNotes.SHOW_REPLAY_END:
                if (_replayEndPanel == null)
                {
                    _replayEndPanel = Pool.Get("GUI_ChatGuildPanel", Scene.Instance.uiLayer2D).GetComponent<AgainPanel>();
                    _replayEndPanel.GetRewardFightData(notification.Body as MutualDotaData, true);  
                }
                break;
            case ChatNotes.HIDE_REPLAY_END:
                if (_replayEndPanel != null)
                {
                    Pool.Recycle(_replayEndPanel.gameObject);
                    _replayEndPanel = null;
                }
                break;
            case "EXTERNAL_EXIT_DOTA": //复盘状态回到城镇要切换摄像机
                object[] ob = notification.Body as object[];
                // ob[0] must be the MutualDotaData, as AgainPanel sends it; other fight types pass
                // through without any action here.
                MutualDotaData data = ob[0] as MutualDotaData;
                if (data.type == DotaType.Replay)
                {
                     CameraControl.instance.Change(CameraData.Type.Town); 
                }
                break;
            default:
                if (_webChatPanel != null)
                {
                    _webChatPanel.UpdateNews();
                }
                break;
        }
    }   

}
