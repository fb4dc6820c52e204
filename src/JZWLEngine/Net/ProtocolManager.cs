using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using JZWLEngine.Interfaces;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net.Sockets;

namespace JZWLEngine.Managers
{
	/// <summary>
	/// Sends requests by message id and hands each reply, decoded into the type its CmdAttribute
	/// names, to the listeners of that id. Replies and socket events reach listeners in Update,
	/// which JZWLBaseEngine.onUpdate calls each frame on the main thread.
	/// </summary>
	public class ProtocolManager
	{
		#region 单例
		static ProtocolManager _instance;
		public static ProtocolManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ProtocolManager();
				}
				return _instance;
			}
		}
		#endregion

		readonly Dictionary<int, CmdAttribute> _cmds = new Dictionary<int, CmdAttribute>();
		readonly Dictionary<int, List<Delegate>> _listeners = new Dictionary<int, List<Delegate>>();
		Action<int> _sendHandler;
		Action<int> _receiveHandler;
		Action<int> _errorHandler;

		/// <summary>
		/// When set, SendMessage hands requests to it (it queues them while offline) instead of the socket.
		/// </summary>
		public IOfflineSender offlineSender;

		/// <summary>
		/// Reads the CmdAttribute of every class in the assembly.
		/// </summary>
		public void Init(Assembly assembly)
		{
			foreach (Type t in assembly.GetTypes())
			{
				CmdAttribute cmd = (CmdAttribute)Attribute.GetCustomAttribute(t, typeof(CmdAttribute), false);
				if (cmd != null)
				{
					_cmds[cmd.id] = cmd;
				}
			}
			NetManager.sendFunction = _SendPackage;
			JZWLBaseEngine.onUpdate -= Update;
			JZWLBaseEngine.onUpdate += Update;
		}

		/// <summary>
		/// The CmdAttribute bound to the id, or null.
		/// </summary>
		public CmdAttribute GetCmd(int id)
		{
			CmdAttribute cmd;
			_cmds.TryGetValue(id, out cmd);
			return cmd;
		}

		#region 监听
		public static void AddListener(int id, EventListener listener)
		{
			instance._Add(id, listener);
		}

		public static void RemoveListener(int id, EventListener listener)
		{
			instance._Remove(id, listener);
		}

		public static void AddListener<T>(int id, T listener) where T : Delegate
		{
			instance._Add(id, listener);
		}

		public static void RemoveListener<T>(int id, T listener) where T : Delegate
		{
			instance._Remove(id, listener);
		}

		public void AddProtocolListent<T>(int id, T listener) where T : Delegate
		{
			_Add(id, listener);
		}

		public void RemoveProtocolListent<T>(int id, T listener) where T : Delegate
		{
			_Remove(id, listener);
		}

		/// <summary>
		/// send is told the id of each request as it goes out, receive the id of each reply before its listeners.
		/// </summary>
		public void RegistHandler(Action<int> send, Action<int> receive)
		{
			if (send != null)
			{
				_sendHandler -= send;
				_sendHandler += send;
			}
			if (receive != null)
			{
				_receiveHandler -= receive;
				_receiveHandler += receive;
			}
		}

		/// <summary>
		/// handler is told the error code of each reply that has one, before its listeners.
		/// </summary>
		public void RegistErrorHandler(Action<int> handler)
		{
			_errorHandler -= handler;
			_errorHandler += handler;
		}

		void _Add(int id, Delegate listener)
		{
			List<Delegate> list;
			if (!_listeners.TryGetValue(id, out list))
			{
				list = new List<Delegate>();
				_listeners[id] = list;
			}
			list.Add(listener);
		}

		void _Remove(int id, Delegate listener)
		{
			List<Delegate> list;
			if (_listeners.TryGetValue(id, out list))
			{
				list.Remove(listener);
			}
		}
		#endregion

		#region 发送
		public static void Send(int id, object data = null)
		{
			instance.SendMessage(id, data);
		}

		public void SendMessage(int id, object data = null)
		{
			if (offlineSender != null)
			{
				offlineSender.Send(id, data);
				return;
			}
			PackageOut po = new PackageOut(id);
			if (data != null)
			{
				PackageConverter.ObjectToPackage(data, po);
			}
			_SendPackage(po);
		}

		void _SendPackage(PackageOut po)
		{
			if (_sendHandler != null) _sendHandler(po.code);
			SocketManager.instance.socket.Send(po);
		}
		#endregion

		#region 接收
		/// <summary>
		/// The per-frame pump: dispatches what the socket received since the last frame, in order.
		/// </summary>
		public void Update()
		{
			object item;
			while (SocketManager.instance.socket.TryReceive(out item))
			{
				PackageIn p = item as PackageIn;
				if (p != null)
				{
					_Dispatch(p);
				}
				else
				{
					EventManager.Dispatch(SocketManager.instance, (string)item);
				}
			}
		}

		void _Dispatch(PackageIn p)
		{
			object down = null;
			CmdAttribute cmd = GetCmd(p.code);
			if (cmd != null && cmd.type != null && p.length > 0)
			{
				down = PackageConverter.PackageToObject(cmd.type, p);
			}
			if (_receiveHandler != null) _receiveHandler(p.code);
			if (p.errCode != 0 && _errorHandler != null) _errorHandler(p.errCode);

			List<Delegate> list;
			if (!_listeners.TryGetValue(p.code, out list)) return;
			foreach (Delegate d in list.ToArray())
			{
				if (d is PtAction)
				{
					((PtAction)d)(p.errCode);
				}
				else if (d is EventListener)
				{
					((EventListener)d)(p.errCode, down);
				}
				else
				{
					try
					{
						d.DynamicInvoke(p.errCode, down);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
		}
		#endregion
	}
}
