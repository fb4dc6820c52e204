using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using JZWLEngine.Managers;

namespace JZWLEngine.Net.Sockets
{
	/// <summary>
	/// TCP connection to the game server. Connecting and reading run on a background thread, which
	/// queues every received PackageIn and every state change (a SocketManager event name) in
	/// arrival order; the main thread takes them with TryReceive.
	/// </summary>
	public class ClientSocket
	{
		readonly object _lock = new object();
		readonly ConcurrentQueue<object> _inbox = new ConcurrentQueue<object>();
		Socket _socket;
		NetworkStream _stream;
		volatile bool _connected;

		public bool Connected { get { return _connected; } }

		/// <summary>
		/// Drops the current connection without an event and connects anew; SOCKET_CONNECT or
		/// SOCKET_ERROR follows.
		/// </summary>
		public void Connect(string ip, int port)
		{
			Close(false);
			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			lock (_lock)
			{
				_socket = s;
			}
			Thread t = new Thread(() => _Run(s, ip, port));
			t.IsBackground = true;
			t.Name = "ClientSocket";
			t.Start();
		}

		/// <summary>
		/// Closes the connection; with notify, a connection that was up sends SOCKET_CLOSE.
		/// </summary>
		public void Close(bool notify)
		{
			Socket s;
			bool wasConnected;
			lock (_lock)
			{
				s = _socket;
				wasConnected = _connected;
				_socket = null;
				_stream = null;
				_connected = false;
			}
			if (s == null) return;
			s.Close();
			if (notify && wasConnected) _inbox.Enqueue(SocketManager.SOCKET_CLOSE);
		}

		/// <summary>
		/// Writes the packet when connected; a failed write shows up as the connection closing.
		/// </summary>
		public void Send(PackageOut po)
		{
			lock (_lock)
			{
				if (!_connected) return;
				try
				{
					po.WriteTo(_stream);
				}
				catch (IOException) { }
				catch (ObjectDisposedException) { }
			}
		}

		/// <summary>
		/// Takes the next queued PackageIn or event name.
		/// </summary>
		public bool TryReceive(out object item)
		{
			return _inbox.TryDequeue(out item);
		}

		void _Run(Socket s, string ip, int port)
		{
			NetworkStream stream;
			try
			{
				s.Connect(ip, port);
				stream = new NetworkStream(s);
			}
			catch (Exception)
			{
				if (_IsCurrent(s)) _inbox.Enqueue(SocketManager.SOCKET_ERROR);
				return;
			}
			lock (_lock)
			{
				if (_socket != s) return;
				_stream = stream;
				_connected = true;
				// Queued inside the lock, so a Close right after cannot put its event before this one.
				_inbox.Enqueue(SocketManager.SOCKET_CONNECT);
			}
			try
			{
				PackageIn p;
				while ((p = Package.Read(stream)) != null)
				{
					_inbox.Enqueue(p);
				}
			}
			catch (Exception) { }
			if (_IsCurrent(s)) _inbox.Enqueue(SocketManager.SOCKET_CLOSE);
		}

		/// <summary>
		/// True when s is still this socket's connection, which then ends; false after Close or a new Connect.
		/// </summary>
		bool _IsCurrent(Socket s)
		{
			lock (_lock)
			{
				if (_socket != s) return false;
				_socket = null;
				_stream = null;
				_connected = false;
			}
			s.Close();
			return true;
		}
	}
}
