/*
 * Declares command 24000, whose attribute names an array of Get_Fight_RecordDown. Each entry is
 * one flat class of a record id, a result byte, a rank change and opponent fields.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(24000, typeof(Get_Fight_RecordDown[]), "获取PVP战斗录像", true)]
	public class Get_Fight_RecordCmd : Command
	{
		public Get_Fight_RecordCmd()
		{
		}
	}

	public class Get_Fight_RecordDown
	{
		public long fightRecordId;

		public byte win_or_lose;

		public int rank_change;

		public string player_name;

		public int player_level;

		public int fight_time;

		public int player_icon;
	}
}
