/*
 * Binds command 15514 to RequestMysteryShopTime, whose single int field holds the mystery shop's
 * start time.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    #region 获取神秘商店时间
    [CmdAttribute(15514, typeof(RequestMysteryShopTime), "获取神秘商店时间", true)]
    public class RequestMysteryShopTimeCmd : Command
    {
        public RequestMysteryShopTimeCmd()
            : base() { }
    }
    public class RequestMysteryShopTime
    {
        public int mysteryShopStartTime;
    }
    #endregion
}
