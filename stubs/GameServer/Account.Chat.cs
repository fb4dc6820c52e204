// Stand-in for the game's server: the fight records shared in chat and the horn notices (the
// chat lists themselves are Account.chats and Account.chatTimes).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public List<FightRecord> fightRecords = new List<FightRecord>();
		public List<System_noticeDown> hornNotices = new List<System_noticeDown>();
	}

	public class FightRecord
	{
		public long fightId;
		public MatchData match = new MatchData();
	}
}
