/*
 * Registers the login command, mediator and proxy with the facade when the module starts, and
 * removes the same three by their keys when it is disposed.
 */
using JZWLEngine.Managers.Helper;

public class LoginModule : BaseModule
{
    #region 构造函数

    public LoginModule() : base(null)
    {
    }

    protected override void _Start()
    {
        //向 Facade注册界面组件
        facade.RegisterCommand(LoginNotes.LOGIN_ENTER_GAME, typeof (LoginEnterGameCmd));
        facade.RegisterMediator(new LoginMediator());
        facade.RegisterProxy(new LoginProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LoginMediator.NAME);
        facade.RemoveProxy(LoginProxy.NAME);
        facade.RemoveCommand(LoginNotes.LOGIN_ENTER_GAME);
    }

    #endregion
}
