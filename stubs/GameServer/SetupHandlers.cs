// Stand-in for the game's server: binding a mail (11000), getting the password back by mail (11001),
// the invitation code (25000) and the exchange code (13106).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		void _RegistSetup()
		{
			_On<BindMailUp, BindMailDown>(11000, _BindMail);
			_On<InGameBackPsdByMailUp>(11001, up => { if (string.IsNullOrEmpty(up.mail) || up.mail != _account.mail) _errCode = 1; });
			_On<InvitationCodeUp>(25000, up => _UseCode(_account.invitationCodes, up.code));
			_On<SeedRewardCode>(13106, up => _UseCode(_account.exchangeCodes, up.rewardCode));
		}

		/// <summary>
		/// Binds a well-formed mail to an account that has none yet and answers the account's password.
		/// </summary>
		BindMailDown _BindMail(BindMailUp up)
		{
			if (!string.IsNullOrEmpty(_account.mail) || up.mail == null || !Regex.IsMatch(up.mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				return _Fail<BindMailDown>(1);
			_account.mail = up.mail;
			return new BindMailDown { userId = _account.platformId, mail = up.mail, psd = _account.mailPassword };
		}

		/// <summary>
		/// A known code not used yet gives its goods once; others answer error 1.
		/// </summary>
		void _UseCode(List<CodeRow> codes, string code)
		{
			CodeRow row = codes.Find(c => c.code == code);
			if (row == null || _account.usedCodes.Contains(code))
			{
				_errCode = 1;
				return;
			}
			_account.usedCodes.Add(code);
			_Give(row.good_id, row.num);
		}
	}
}
