// Stand-in for the game's server: a TCP listener speaking the client's wire format
// (JZWLEngine.Net.Sockets.Package and PackageConverter). Each request id has one handler that
// decodes the request, changes the account and returns the reply type the id's CmdAttribute names.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net.Sockets;

namespace GameServer
{
	public partial class Server
	{
		readonly Account _account;
		readonly Dictionary<int, Type> _replyTypes = new Dictionary<int, Type>();
		readonly Dictionary<int, Func<PackageIn, object>> _handlers = new Dictionary<int, Func<PackageIn, object>>();
		readonly List<PackageOut> _pushes = new List<PackageOut>();
		TcpListener _listener;
		int _errCode;	// the error code of the reply being built, set by _Fail
		int _port;

		public Server(Account account)
		{
			_account = account;
			foreach (Type t in typeof(Command).Assembly.GetTypes())
			{
				CmdAttribute cmd = t.GetCustomAttribute<CmdAttribute>(false);
				if (cmd != null) _replyTypes[cmd.id] = cmd.type;
			}
			// Each part's handlers are added by its own _Regist... method, in a *Handlers.cs file.
			foreach (MethodInfo regist in typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if (regist.Name.StartsWith("_Regist") && regist.GetParameters().Length == 0) regist.Invoke(this, null);
			}
		}

		public int port { get { return _port; } }

		/// <summary>
		/// Starts listening (port 0 picks a free one) and returns the port.
		/// </summary>
		public int Start(IPAddress ip, int port)
		{
			_listener = new TcpListener(ip, port);
			_listener.Start();
			_port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			Thread t = new Thread(_Accept);
			t.IsBackground = true;
			t.Start();
			return _port;
		}

		public void Stop()
		{
			_listener.Stop();
		}

		#region 处理注册
		/// <summary>
		/// Adds the handler of a request with a body of type TUp.
		/// </summary>
		void _On<TUp, TDown>(int id, Func<TUp, TDown> handler)
		{
			_CheckReply(id, typeof(TDown));
			_handlers[id] = p => handler(_Body<TUp>(p));
		}

		/// <summary>
		/// Adds the handler of a request without a body.
		/// </summary>
		void _On<TDown>(int id, Func<TDown> handler)
		{
			_CheckReply(id, typeof(TDown));
			_handlers[id] = p => handler();
		}

		/// <summary>
		/// Adds the handler of a request whose reply has no body.
		/// </summary>
		void _On<TUp>(int id, Action<TUp> handler)
		{
			_CheckReply(id, null);
			_handlers[id] = p => { handler(_Body<TUp>(p)); return null; };
		}

		// A request sent without a body reads as one with every field at its default.
		static TUp _Body<TUp>(PackageIn p)
		{
			return p.length > 0 ? PackageConverter.PackageToObject<TUp>(p) : System.Activator.CreateInstance<TUp>();
		}

		/// <summary>
		/// Queues a message the server sends on its own after the reply being built.
		/// </summary>
		void _Push(int id, object down)
		{
			PackageOut po = new PackageOut(id);
			if (down != null) PackageConverter.ObjectToPackage(down, po);
			_pushes.Add(po);
		}

		/// <summary>
		/// Makes the reply being built carry an error code (0 leaves it a success).
		/// </summary>
		void _Fail(int errCode)
		{
			_errCode = errCode;
		}

		void _CheckReply(int id, Type type)
		{
			Type named;
			if (!_replyTypes.TryGetValue(id, out named) || named != type)
			{
				throw new InvalidOperationException("GameServer: " + id + " replies " + named + ", not " + type);
			}
		}
		#endregion

		void _Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Thread t = new Thread(() => _Serve(client));
				t.IsBackground = true;
				t.Start();
			}
		}

		void _Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				try
				{
					PackageIn p;
					while ((p = Package.Read(stream)) != null)
					{
						Func<PackageIn, object> handler;
						if (!_handlers.TryGetValue(p.code, out handler))
						{
							Console.WriteLine("GameServer: no handler for " + p.code);
							continue;
						}
						PackageOut po = new PackageOut(p.code);
						lock (_account)
						{
							_errCode = 0;
							object down = handler(p);
							po.errCode = _errCode;
							if (down != null) PackageConverter.ObjectToPackage(down, po);
							po.WriteTo(stream);
							foreach (PackageOut push in _pushes) push.WriteTo(stream);
							_pushes.Clear();
						}
						Console.WriteLine("GameServer: answered " + p.code);
					}
				}
				catch (System.IO.IOException) { }
			}
		}

		static int _Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}
