using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	/// <summary>
	/// 系统公告：the server pushes it unasked; the horn shows it.
	/// </summary>
	[CmdAttribute(32001, typeof(System_noticeDown), "server push system notice to client", true)]
	public class System_noticeCmd : Command
	{
		public System_noticeCmd()
		{
		}
	}

	/// <summary>
	/// notice_id names a row of the notice table (HornList); notice_params fill its #1, #2 ...
	/// </summary>
	public class System_noticeDown
	{
		public int notice_id;

		public string[] notice_params;
	}
}
