/*
 * Module that registers the guide mediator when it starts, removes it when disposed, and gives
 * other code a static query for passed guides.
 */
using JZWLEngine.Managers.Helper;
using JZWLEngine.Net;

public class GuideModule : BaseModule
{
    public GuideModule() : base()
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new GuideMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(GuideMediator.NAME);
    }

    #region 提供给外面的方法

    /// <summary>是否已经完成了某个向导</summary>
    public static bool IsToturialPassed(ToturialType type)
    {
        var mediator = facade.RetrieveMediator(GuideMediator.NAME) as GuideMediator;
        if (mediator != null)
        {
            return mediator.IsToturialPassed(type);
        }

        // With no registered mediator, every guide counts as passed.
        return true;
    }

    #endregion
}
