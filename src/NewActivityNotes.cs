/*
 * Names of the activity notifications. Each value is the same as its constant's name.
 */
using UnityEngine;

public class NewActivityNotes 
{
    public const string SHOW_NEW_ACTIVITY_PANEL = "SHOW_NEW_ACTIVITY_PANEL";
    public const string HIDE_NEW_ACTIVITY_PANEL = "HIDE_NEW_ACTIVITY_PANEL";

    public const string GET_NEW_ACTIVITY_LIST   = "GET_NEW_ACTIVITY_LIST";
    public const string CLAIM_REWARDS           = "CLAIM_REWARDS";
}
