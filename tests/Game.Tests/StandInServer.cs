using System;
using System.IO;
using System.Reflection;

namespace Game.Tests
{
	/// <summary>
	/// The server stand-in with the seeded account, its handlers called in-process: a rule test
	/// calls a handler by name and reads the account and the error code it answered.
	/// </summary>
	class StandInServer
	{
		public readonly GameServer.Account account = GameServer.Account.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
		readonly GameServer.Server _server;

		public StandInServer()
		{
			_server = new GameServer.Server(account);
		}

		public object Call(string handler, params object[] args)
		{
			typeof(GameServer.Server).GetField("_errCode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_server, 0);
			return typeof(GameServer.Server).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_server, args);
		}

		public int errCode
		{
			get { return (int)typeof(GameServer.Server).GetField("_errCode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_server); }
		}
	}
}
