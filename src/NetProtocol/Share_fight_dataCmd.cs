using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	/// <summary>
	/// This command reuses Request_fight_dataDown as its reply, so chat and PVP replays share one
	/// payload shape. Changing that type affects both 24001 and 28003.
	/// </summary>
	[CmdAttribute(28003, typeof(Request_fight_dataDown), "聊天请求战报", true)]
	public class Share_fight_dataCmd : Command
	{
		public Share_fight_dataCmd()
		{
		}
	}
}
