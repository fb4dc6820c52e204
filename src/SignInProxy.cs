using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

/// <summary>
/// Gives the sign-in views the month's data held by SignInManager and the last claimed reward,
/// and turns their changes into notifications.
/// </summary>
public class SignInProxy : Proxy
{
	public static new string NAME = "SignInProxy";

	/// <summary>
	/// Reward of the last claim (64014), read by GetSignInRewardPanel.
	/// </summary>
	public Daily_sign_reward_tplDown daily_sign_reward_tplDown;

	public SignInProxy() : base(NAME)
	{
	}

	/// <summary>
	/// The month's sign-in data; null until the server has sent it.
	/// </summary>
	public Daily_sign_tplDown dailySignData
	{
		get { return SignInManager.instance.dailySignData; }
	}

	#region Override PureMVC.Patterns.Proxy methods

	public override void OnRegister()
	{
		ProtocolManager.AddListener<PtAction<Daily_sign_reward_tplDown>>(PackageType.DAILY_SIGN_REWARD, _OnGetSignInReward);
		EventManager.AddListener<Action>(SignInManager.instance, SignInManager.UPDATESIGNINSHOW, _OnSignInUpdate);
	}

	public override void OnRemove()
	{
		ProtocolManager.RemoveListener<PtAction<Daily_sign_reward_tplDown>>(PackageType.DAILY_SIGN_REWARD, _OnGetSignInReward);
		EventManager.RemoveListener<Action>(SignInManager.instance, SignInManager.UPDATESIGNINSHOW, _OnSignInUpdate);
	}

	#endregion

	#region Events Updates

	private void _OnSignInUpdate()
	{
		SendNotification(SignInNotes.UPDATE_SIGNIN_PANEL);
		SendNotification(TownNotes.UPDATE_SIGNINMONTH);
	}

	/// <summary>
	/// The reply comes before the 64018 change notice, so the reward panel still reads the state
	/// from before the claim.
	/// </summary>
	private void _OnGetSignInReward(int errCode, Daily_sign_reward_tplDown down = null)
	{
		if (errCode == 0)
		{
			daily_sign_reward_tplDown = down;
			SendNotification(SignInNotes.SHOW_GET_SIGNIN_REWARD_PANEL);
		}
		else
		{
			JZLog.LogError("Get sign in reward error.");
		}
	}

	#endregion

	#region Send Protocol Messages

	/// <summary>
	/// 领取签到奖励
	/// </summary>
	public void GetSignInReward()
	{
		ProtocolManager.Send(PackageType.DAILY_SIGN_REWARD);
	}

	#endregion
}
