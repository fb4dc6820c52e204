/*
 * Notification name constants shared by the activity proxy, the mediator, the commands and the
 * battle items. Each value equals its constant's name, and senders and listeners match on these
 * exact strings.
 */
using UnityEngine;

public class ActivityNotes
{
    //Mediator
    public const string SHOW_ACTIVITY_BATTLE_PANEL = "SHOW_ACTIVITY_BATTLE_PANEL";
    public const string HIDE_ACTIVITY_BATTLE_PANEL = "HIDE_ACTIVITY_BATTLE_PANEL";
    public const string UPDATE_ACTIVITY_BATTLE_PANEL = "UPDATE_ACTIVITY_BATTLE_PANEL";

    public const string SHOW_ACTIVITY_LEVEL_NOTICE = "SHOW_ACTIVITY_LEVEL_NOTICE";

    public const string SHOW_ACTIVITY_DETAILS_PANEL = "SHOW_ACTIVITY_DETAILS_PANEL";
    public const string HIDE_ACTIVITY_DETAILS_PANEL = "HIDE_ACTIVITY_DETAILS_PANEL";
    public const string UPDATE_ACTIVITY_DETAILS_PANEL = "UPDATE_ACTIVITY_DETAILS_PANEL";

    public const string SHOW_ACTIVITY_LEVEL_PANEL= "SHOW_ACTIVITY_LEVEL_PANEL";
    public const string HIDE_ACTIVITY_LEVEL_PANEL = "HIDE_ACTIVITY_LEVEL_PANEL";
    public const string UPDATE_ACTIVITY_LEVEL_PANEL = "UPDATE_ACTIVITY_LEVEL_PANEL";    
    
    //Commond
    public const string ENTER_ACTIVITY_FIGHT = "ENTER_ACTIVITY_FIGHT";
    public const string EXIT_ACTIVITY_FIGHT = "EXIT_ACTIVITY_FIGHT";

    //Mediator
    public const string UPDATE_ACTIVITY_TIME = "UPDATE_ACTIVITY_TIME";

    /// <summary>
    /// ActivityProxy listens for this event on BookManager and turns it into UPDATE_ACTIVITY_TIME
    /// for the mediator.
    /// </summary>
    public const string UPDATE_ACTIVITY_TIME_DATA = "UPDATE_ACTIVITY_TIME_DATA";
}
