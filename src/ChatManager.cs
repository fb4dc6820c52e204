/*
 * Holds the guild and world chat histories, each newest first, fed by two server messages. Message
 * 28002 replaces one channel's history wholesale and sets the remaining chat count. Message 28004
 * inserts new entries at the front of each channel, capped at MAX_CHAT_COUNT. Both then dispatch
 * GET_MSG so views can read newsGuild and newsWorld again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using Config;

public class ChatManager
{
    /// <summary>
    /// Compared with Get_msgDown.type; any value other than GUILD_CHAT goes to the world list.
    /// </summary>
    public const int GUILD_CHAT = 1;
    public const int WORLD_CHAT = 2;

    /// <summary>
    /// The cap applies only to incremental updates; a full list from 28002 is stored at its own
    /// length.
    /// </summary>
    public const int MAX_CHAT_COUNT = 30;

    public const string GET_MSG = "GET_MSG";
        
    private List<Get_msgDown> _newsGuild = new List<Get_msgDown>();
    private List<Get_msgDown> _newsWorld = new List<Get_msgDown>();

    private int _iChatTimes;

    public List<Get_msgDown> newsGuild { get { return _newsGuild; } }
    public List<Get_msgDown> newsWorld { get { return _newsWorld; } }
    
    
    public ChatManager()
    {
        // The static initializer makes the only instance; further construction throws.
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get ChatManager.");
        }
    }

    private static ChatManager _instance = new ChatManager();
    public static ChatManager instance
    {
        get { return _instance; }
    }

    public int ChatTimes
    {
        get { return _iChatTimes; }
        set { _iChatTimes = value; }
    }

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<Get_msg_list>>(28002, _OnGetNews);
        ProtocolManager.AddListener<PtAction<Get_msgDown[]>>(28004, _UpdateNews);
    }

    private void _OnGetNews(int errCode, Get_msg_list down = null)
    {
        if (errCode == 0)
        {
            _iChatTimes = down.chatTimes;
            if (down.chatList.Length > 0)
            {
                // Sorted by descending time, so index 0 is the newest message.
                Array.Sort(down.chatList, (d1, d2) =>
                {
                    if (d1.time < d2.time) return 1;
                    else if (d1.time > d2.time) return -1;
                    else return 0;
                });

                // The channel comes from the first entry alone, so the whole batch is expected to
                // belong to one channel. An empty list changes neither list but still dispatches
                // GET_MSG.
                if (down.chatList[0].type == GUILD_CHAT)
                {
                    _newsGuild.Clear();
                    _newsGuild.AddRange(down.chatList);
                }
                else
                {
                    _newsWorld.Clear();
                    _newsWorld.AddRange(down.chatList);
                }
            }

            //消息获取完成
            EventManager.instance.DispatchEvent(instance, ChatManager.GET_MSG);
        }
    }
    private void _UpdateNews(int errCode, Get_msgDown[] down = null)
    {
        if (errCode == 0)
        {
            if (down != null)
            {
                // Sorted oldest first, then each is inserted at the front, so the newest of the
                // batch ends up on top.
                Array.Sort(down, (d1, d2) =>
                {
                    if (d1.time < d2.time)
                        return -1;
                    else if (d1.time > d2.time) return 1;
                    else return 0;
                });

                for (int i = 0; i < down.Length; i ++ )
                {
                    // The channel is taken from each entry's own type, so mixed batches go
                    // into their own lists.
                    if (down[i].type == ChatManager.GUILD_CHAT)
                    {
                        // The oldest entry sits at the end, so it is dropped before the insert,
                        // which keeps the count at 30 once it is reached.
                        if (_newsGuild.Count >= ChatManager.MAX_CHAT_COUNT)
                        {
                            _newsGuild.RemoveAt(_newsGuild.Count - 1);
                        }
                        _newsGuild.Insert(0, down[i]);
                    }
                    else
                    {
                        if (_newsWorld.Count >= ChatManager.MAX_CHAT_COUNT)
                        {
                            _newsWorld.RemoveAt(_newsWorld.Count - 1);
                        }
                        _newsWorld.Insert(0, down[i]);
                    }
                }
            }


            //消息获取完成
            EventManager.instance.DispatchEvent(instance, ChatManager.GET_MSG);
        }
    }

}
