/*
 * FormationModule's proxy is built from this data; ExpeditionOtherHeroTeamPanel sets type 3 and
 * onConfirm.
 */
using System;

public class MutualFormation
{
	public byte type;
	public Action onConfirm;
	public Action onCancel;
	public bool quitWithoutTeamSetting;

}
