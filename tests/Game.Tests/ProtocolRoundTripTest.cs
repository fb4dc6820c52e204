using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using Xunit;

public class ProtocolRoundTripTest
{
	/// <summary>
	/// 65000 goes out through ProtocolManager and SocketManager to the server stand-in on loopback
	/// and comes back decoded into the listener's type, built from the seeded account.
	/// </summary>
	[Fact]
	public void ServerListComesBackDecoded()
	{
		GameServer.Server server = new GameServer.Server(GameServer.Account.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
		int port = server.Start(IPAddress.Loopback, 0);
		try
		{
			ProtocolManager.instance.Init(typeof(Get_server_listCmd).Assembly);
			SocketManager.instance.Init();
			int errCode = -1;
			Get_server_listDown reply = null;
			PtAction<Get_server_listDown> listener = (code, down) => { errCode = code; reply = down; };
			ProtocolManager.AddListener(65000, listener);

			SocketManager.instance.Connect("127.0.0.1", port);
			bool sent = false;
			Stopwatch watch = Stopwatch.StartNew();
			while (reply == null && watch.ElapsedMilliseconds < 5000)
			{
				ProtocolManager.instance.Update();
				if (!sent && SocketManager.instance.socket.Connected)
				{
					ProtocolManager.Send(65000, new Get_server_listUp { accName = "player-1", accId = 7 });
					sent = true;
				}
				Thread.Sleep(5);
			}
			ProtocolManager.RemoveListener(65000, listener);
			SocketManager.instance.Close();

			Assert.Equal(0, errCode);
			Assert.Equal("player-1", reply.userId);
			Assert.Equal(7, reply.platformId);
			Assert.Equal(3, reply.serverList.Length);
			Assert.Equal("Stand-in 2", reply.serverList[1].serverName);
			Assert.Equal(port, reply.serverList[0].serverPort);
		}
		finally
		{
			server.Stop();
		}
	}
}
