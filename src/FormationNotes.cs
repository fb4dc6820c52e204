/*
 * These are the notification names FormationMediator subscribes to and handles.
 */
using UnityEngine;

public class FormationNotes {
	
	public const string TEAM_FULL = "TEAM_FULL";
	
	public const string TEAM_UPDATE = "TEAM_UPDATE";
	
	public const string SHOW_TEAMER = "SHOW_TEAMER";
}
