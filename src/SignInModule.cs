/*
 * Registers the sign-in mediator, proxy and reward command with the facade on start, and
 * unregisters the same three on dispose.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers.Helper;

public class SignInModule : BaseModule
{
	public SignInModule()
	{
	}

	protected override void _Start()
	{
		facade.RegisterMediator(new SignMediator());
		facade.RegisterProxy(new SignInProxy());

		facade.RegisterCommand(SignInNotes.GET_SIGNIN_REWARD, typeof(GetSignInRewardCmd));
	}

	protected override void _Dispose()
	{
		facade.RemoveProxy(SignInProxy.NAME);
		facade.RemoveMediator(SignMediator.NAME);

		// Removed under the same note key it was registered with in _Start.
		facade.RemoveCommand(SignInNotes.GET_SIGNIN_REWARD);
	}
}
