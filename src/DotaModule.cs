/*
 * Sets up the battle module: it loads the game scene when battle is the main module, registers
 * battle commands, the DotaMediator and a DotaProxy built from _data, and removes them all on
 * dispose before playing the normal BGM again. IsToturialPassed reaches the mediator through the
 * facade and reports true when no mediator is registered.
 */
using PureMVC.Patterns;
using UnityEngine;

using JZWLEngine.Managers.Helper;
using JZWLEngine.Managers;

/// <summary>
/// 战斗模块
/// </summary>
public class DotaModule : BaseModule
{
    public override float prepareTime
    {
        get { return 0.8f; }
    }

    public override bool isLoading
    {
        // The module counts as loading for as long as AutoFade is fading.
        get { return AutoFade.Fading; }
    }

    private DotaProxy _dotaProxy;
    public DotaModule() : base(null) { }

    protected override void _Init()
    {
        // Only the main module sets the game scene name. As an added module, _scene keeps whatever
        // the base sets, and _LoadLevel loads nothing when it is empty.
        if (ModuleManager.instance.currentModule == this)
        {
            _scene = ResConfig.SceneName.Game.ToString();
            base._Init();
        }
        else
        {
            base._Init();
        }
    }

    protected override void _LoadLevel()
    {
        if (!string.IsNullOrEmpty(_scene))
        {
            AutoFade.LoadLevel(_scene, 1f, 1f, Color.black);
        }
    }

    protected override void _Start()
    {
        Resources.UnloadUnusedAssets();

        UICamera.disableTouch = false;
        TouchWatcher.disableTouch = false;

        // An added formation module is removed before battle starts.
        if (ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)))
        {
            FormationProxy formationProxy = Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy;

            ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
        }

        facade.RegisterCommand(DotaNotes.COPY_DOTA_OVER, typeof(CopyDotaOverCmd));
        facade.RegisterCommand(DotaNotes.EXPEDITION_DOTA_OVER, typeof(ExpeditionDotaOverCmd));
        facade.RegisterCommand(DotaNotes.PVP_DOTA_OVER, typeof(PVPDotaOverCmd));
        facade.RegisterCommand(DotaNotes.GUILD_DOTA_OVER, typeof(GuildFightDotaOverCmd));
        facade.RegisterCommand(DotaNotes.ACTIVITY_DOTA_OVER, typeof(ActivityFightDotaOverCmd));
        facade.RegisterCommand(DotaNotes.DOTA_SOMEONE_DIE, typeof(SomeOneDieCmd));
        facade.RegisterCommand(DotaNotes.DOTA_GOON, typeof(GoOnCmd));
        facade.RegisterCommand(DotaNotes.DOTA_NEXT, typeof(NextOrderCmd));
        facade.RegisterCommand(DotaNotes.DOTA_SUPER_SKILL, typeof(SuperSkillCmd));
        // Registered before the proxy; the mediator looks the proxy up lazily, so this order
        // works.
        facade.RegisterMediator(new DotaMediator());
        // If _data is not MutualDotaData, the proxy receives null.
        _dotaProxy = new DotaProxy(_data as MutualDotaData);
        facade.RegisterProxy(_dotaProxy);
    }

    protected override void _Dispose()
    {
        // The proxy's PreRemove runs before the proxy is dropped and removed.
        _dotaProxy.PreRemove();
        _dotaProxy = null;
        facade.RemoveCommand(DotaNotes.COPY_DOTA_OVER);
        facade.RemoveCommand(DotaNotes.EXPEDITION_DOTA_OVER);
        facade.RemoveCommand(DotaNotes.PVP_DOTA_OVER);
        facade.RemoveCommand(DotaNotes.GUILD_DOTA_OVER);
        facade.RemoveCommand(DotaNotes.ACTIVITY_DOTA_OVER);
        facade.RemoveCommand(DotaNotes.DOTA_SOMEONE_DIE);
        facade.RemoveCommand(DotaNotes.DOTA_GOON);
        facade.RemoveCommand(DotaNotes.DOTA_NEXT);
        facade.RemoveCommand(DotaNotes.DOTA_SUPER_SKILL);
        // Removing the mediator triggers its OnRemove, which restores the hidden panels.
        facade.RemoveMediator(DotaMediator.NAME);
        facade.RemoveProxy(DotaProxy.NAME);
        Resources.UnloadUnusedAssets();
        Audio.PlayBGM();
    }

    public static bool IsToturialPassed(int turnId, AppearTime appearTime)
    {
        DotaMediator dotaMediator = facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;

        if (dotaMediator != null)
        {
            return dotaMediator.IsToturialPassed(turnId, appearTime);
        }
        // With no mediator registered, every tutorial counts as passed.
        return true;
    }
}
