// Stand-in for the game's server: the HTTP side HttpHelper calls at GameConfig.IP:BINDPORT
// (player action records). Every call gets 200 OK with an empty body; the caller does not read it.
using System;
using System.Net;
using System.Threading;

namespace GameServer
{
	public class HttpStandIn
	{
		HttpListener _listener;

		public void Start(string ip, int port)
		{
			_listener = new HttpListener();
			_listener.Prefixes.Add("http://" + ip + ":" + port + "/");
			_listener.Start();
			Thread t = new Thread(_Serve);
			t.IsBackground = true;
			t.Start();
		}

		void _Serve()
		{
			while (true)
			{
				HttpListenerContext context = _listener.GetContext();
				Console.WriteLine("GameServer: http " + context.Request.Url.AbsolutePath);
				context.Response.StatusCode = 200;
				context.Response.Close();
			}
		}
	}
}
