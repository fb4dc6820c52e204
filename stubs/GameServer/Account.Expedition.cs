// Stand-in for the game's server: the expedition's state of the account (seed keys expedition,
// expeditionLevels).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		// currentLevel: levels won; getRewardCount: chests claimed; remaindCount: resets left;
		// usedHeroList: the account's heroes hurt on this run.
		public GetExpeditionDateDown expedition = new GetExpeditionDateDown();
		// The teams the levels take in turn (heroCurrentHp -1: full).
		public List<CheckExpeditionHeroDateDown> expeditionLevels = new List<CheckExpeditionHeroDateDown>();
		// The 15 teams of this run, made from expeditionLevels on first use and on reset.
		public List<CheckExpeditionHeroDateDown> expeditionRun;
	}
}
