/*
 * Notification names for the chat feature. Each value equals its constant's name, and the module,
 * mediator, proxy and panels send and match these strings.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class ChatNotes 
{
    #region Notifications
    public const string SHOW_CHAT_PANEL = "SHOW_CHAT_PANEL";
    public const string HIDE_CHAT_PANEL = "HIDE_CHAT_PANEL";
    public const string UPDATE_NEWS = "UPDATE_NEWS";
    public const string SHARE_REWARD = "SHARE_REWARD";
    public const string SHOW_WORLD_OR_GUILD = "SHOW_WORLD_OR_GUILD";
    public const string HIDE_WORLD_OR_GUILD = "HIDE_WORLD_OR_GUILD";
    public const string SHOW_REPLAY_END = "SHOW_REPLAY_END";
    public const string HIDE_REPLAY_END = "HIDE_REPLAY_END";
    #endregion//End Notifications
}
