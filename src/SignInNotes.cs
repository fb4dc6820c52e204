using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// Note names of the sign-in screens; each constant equals its own name, so literals such as
/// "SHOW_SIGNIN_PANEL" sent elsewhere still match.
/// </summary>
public class SignInNotes
{
	public const string SHOW_SIGNIN_PANEL = "SHOW_SIGNIN_PANEL";
	public const string HIDE_SIGNIN_PANEL = "HIDE_SIGNIN_PANEL";
	public const string UPDATE_SIGNIN_PANEL = "UPDATE_SIGNIN_PANEL";

	public const string SHOW_SIGNINREWARD_PANEL = "SHOW_SIGNINREWARD_PANEL";
	public const string HIDE_SIGNINREWARD_PANEL = "HIDE_SIGNINREWARD_PANEL";

	/// <summary>
	/// Body is the 1-based day as a boxed int.
	/// </summary>
	public const string SHOW_SIGNIN_ITEM_INFO = "SHOW_SIGNIN_ITEM_INFO";
	public const string HIDE_SIGNIN_ITEM_INFO = "HIDE_SIGNIN_ITEM_INFO";

	/// <summary>
	/// 领取签到奖励
	/// </summary>
	public const string GET_SIGNIN_REWARD = "GET_SIGNIN_REWARD";

	public const string SHOW_GET_SIGNIN_REWARD_PANEL = "SHOW_GET_SIGNIN_REWARD_PANEL";
	public const string HIDE_GET_SIGNIN_REWARD_PANEL = "HIDE_GET_SIGNIN_REWARD_PANEL";
}
