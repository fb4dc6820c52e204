// Stand-in for the game's server: the tutorial's progress, kept for each role.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public List<short> guideActions = new List<short>();	// the guide steps the client recorded (66001)
	}

	public partial class Server
	{
		void _RegistGuide()
		{
			_On<Get_toturial_processDown>(33001, () => new Get_toturial_processDown { process = _Role().tutorial.ToArray() });
			_On<Complete_toturialUp>(33002, up => { if (!_Role().tutorial.Contains(up.process)) _Role().tutorial.Add(up.process); });
			_On<Cover_toturialUp>(33003, up => _Role().tutorial = new List<int>(up.process));
			_On<Record_guide_actionUp>(66001, up => _account.guideActions.Add(up.step));
		}

		RoleRow _Role()
		{
			return _account.roles.Find(r => r.id == _account.currentPlayerId);
		}
	}
}
