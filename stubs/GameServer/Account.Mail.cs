// Stand-in for the game's server: the account's mail (the list itself is Account.mails).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public List<Update_mail_content_down> mailContents = new List<Update_mail_content_down>();
	}
}
