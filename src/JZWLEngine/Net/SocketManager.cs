using JZWLEngine.Net.Sockets;

namespace JZWLEngine.Managers
{
	/// <summary>
	/// Holds the connection to the game server. Its events (SOCKET_CONNECT, SOCKET_CLOSE,
	/// SOCKET_ERROR) go out through EventManager with this instance as target, on the main thread,
	/// from ProtocolManager.Update.
	/// </summary>
	public class SocketManager
	{
		public const string SOCKET_CONNECT = "SOCKET_CONNECT";
		public const string SOCKET_CLOSE = "SOCKET_CLOSE";
		public const string SOCKET_ERROR = "SOCKET_ERROR";

		#region 单例
		static SocketManager _instance;
		public static SocketManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SocketManager();
				}
				return _instance;
			}
		}
		#endregion

		ClientSocket _socket = new ClientSocket();
		string _ip;
		int _port;

		public ClientSocket socket { get { return _socket; } }

		/// <summary>
		/// Starts with a fresh, unconnected socket.
		/// </summary>
		public void Init()
		{
			_socket.Close(false);
			_socket = new ClientSocket();
		}

		public void Connect(string ip, int port)
		{
			_ip = ip;
			_port = port;
			_socket.Connect(ip, port);
		}

		/// <summary>
		/// Connects again to the last address given to Connect.
		/// </summary>
		public void Reconnect()
		{
			_socket.Connect(_ip, _port);
		}

		public void Close()
		{
			_socket.Close(true);
		}
	}
}
