/*
 * Loads the town scene with a one-second black fade, reporting loading while the fade runs. On
 * start it logs a player action, unloads unused assets and registers TownMediator, which dispose
 * removes again.
 */
using UnityEngine;
using JZWLEngine.Loader;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using JZWLEngine.Managers;


public class TownModule : BaseModule
{
    private bool _isLocalGame = true;

	public TownModule()
		:base(null)
	{
	}

    public override float prepareTime
    {
        get { return 0.9f; }
    }

    public override bool isLoading
    {
        get { return AutoFade.Fading; }
    }

    protected override void _LoadLevel()
    {
        AutoFade.LoadLevel(_scene, 1.0f, 1.0f, Color.black);
    }

    protected override void _Start()
    {
		HttpHelper.HttpRequest(4005, "log_player_action");
        Resources.UnloadUnusedAssets();
        facade.RegisterMediator(new TownMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(TownMediator.NAME);
    }
}
