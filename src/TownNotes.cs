/*
 * Notification names shared by TownMediator, DownGiftPanel and their senders. Each value equals
 * its field name, and a note reaches TownMediator only if it appears in its interest list.
 */
using UnityEngine;

public class TownNotes
{
    public const string PUSH_TOWNUI_STATE = "PUSH_TOWNUI_STATE";
    public const string POP_TOWNUI_STATE = "POP_TOWNUI_STATE";

    public const string SHOW_TOWNUI_RIGHT_BAR = "SHOW_TOWNUI_RIGHT_BAR";
    public const string HIDE_TOWNUI_RIGHT_BAR = "HIDE_TOWNUI_RIGHT_BAR";
    public const string UPDATE_ACTIVITY_TIME = "UPDATE_ACTIVITY_TIME";
    public const string UPDATE_SIGNINMONTH = "UPDATE_SIGNINMONTH";
    public const string UPDATE_TOWN_PLAYINFO = "UPDATE_TOWN_PLAYINFO";

	public const string SHOW_DOWN_GIFT_PANEL = "SHOW_DOWN_GIFT_PANEL";
	public const string HIDE_DOWN_GIFT_PANEL = "HIDE_DOWN_GIFT_PANEL";
}
