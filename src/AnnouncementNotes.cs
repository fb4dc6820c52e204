/*
 * Constant names for the announcement notifications. Each value equals its name and matches the
 * string literals the other announcement classes send and listen for.
 */
using UnityEngine;

public class AnnouncementNotes {

	public const string ACTION_CLICK="ACTION_CLICK";// 点击select项

	public const string CREATE_DESC = "CREATE_DESC";

	public const string SHOW_ANNOUNCEMENT_PANEL="SHOW_ANNOUNCEMENT_PANEL";

	public const string HIDE_ANNOUNCEMENT_PANEL="HIDE_ANNOUNCEMENT_PANEL";

	public const string SHOW_DESCVIEW_PANEL="SHOW_DESCVIEW_PANEL";

}
