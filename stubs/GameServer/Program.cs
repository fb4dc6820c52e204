// Stand-in for the game's server: a console program on 127.0.0.1. It reads the ports from the
// settings GameConfig reads (Resources/GameConfig.xml: PORT for the game protocol, BINDPORT for
// HTTP), keeps one account from seed.json beside it in memory, and runs until killed.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			XmlDocument settings = new XmlDocument();
			settings.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "GameConfig.xml"));
			int port = int.Parse(settings.SelectSingleNode("GameConfig/PORT").InnerText);
			int bindPort = int.Parse(settings.SelectSingleNode("GameConfig/BINDPORT").InnerText);

			Server server = new Server(Account.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
			server.Start(IPAddress.Loopback, port);
			new HttpStandIn().Start("127.0.0.1", bindPort);
			Console.WriteLine("GameServer: listening on 127.0.0.1:" + port + ", http on " + bindPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
