/*
 * Binds command 18001 to Gm_Up, whose only field is a free-form order string.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    #region GM
    [CmdAttribute(18001, typeof(Gm_Up), "Gm命令", true)]
    public class Gm_UpCmd : Command
    {
        public Gm_UpCmd() : base() { }
    }
    public class Gm_Up
    {
        public string GmOrder;
    }

    #endregion
}
