// Stand-in for the game's server: the account's bound mail and the invitation and exchange codes.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Account
	{
		public string mail = string.Empty;			// bound by 11000
		public string mailPassword = string.Empty;	// sent back with the binding and by 11001
		public List<CodeRow> invitationCodes = new List<CodeRow>();
		public List<CodeRow> exchangeCodes = new List<CodeRow>();
		public List<string> usedCodes = new List<string>();
	}

	/// <summary>
	/// A code and the goods it gives.
	/// </summary>
	public class CodeRow
	{
		public string code = string.Empty;
		public int good_id;
		public int num;
	}
}
