/*
 * Chat module: on start it registers the chat mediator, proxy and SHARE_REWARD command with its
 * facade, and on dispose it removes each of them by name.
 */
using JZWLEngine.Managers.Helper;

public class ChatMoudule : BaseModule
{
    public ChatMoudule():base(null)
    {
    }

    protected override void _Start()
    {
		facade.RegisterMediator(new ChatMediator());
		facade.RegisterProxy(new ChatProxy());
        facade.RegisterCommand(ChatNotes.SHARE_REWARD, typeof(ChatCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(ChatMediator.NAME);
        facade.RemoveProxy(ChatProxy.NAME);
        facade.RemoveCommand(ChatNotes.SHARE_REWARD);
    }
}
