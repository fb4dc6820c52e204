// Stand-in for the PureMVC library: the three registers behind the facade (proxies, mediators and
// their interests, commands).
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
	/// <summary>
	/// Proxies by name.
	/// </summary>
	internal class Model
	{
		private readonly Dictionary<string, Proxy> _proxies = new Dictionary<string, Proxy>();

		public void RegisterProxy(Proxy proxy)
		{
			_proxies[proxy.ProxyName] = proxy;
			proxy.OnRegister();
		}

		public Proxy RetrieveProxy(string proxyName)
		{
			Proxy proxy;
			// A null name gives null here and in HasProxy, and none of these registers takes a
			// lock; the PureMVC C# classes guard each register with a lock and look the name up
			// straight in their dictionary, which throws on a null key.
			return proxyName != null && _proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
		}

		public bool HasProxy(string proxyName)
		{
			return proxyName != null && _proxies.ContainsKey(proxyName);
		}

		public Proxy RemoveProxy(string proxyName)
		{
			Proxy proxy = RetrieveProxy(proxyName);
			if (proxy == null)
				return null;
			_proxies.Remove(proxyName);
			proxy.OnRemove();
			return proxy;
		}
	}

	/// <summary>
	/// Mediators by name, and the handlers listening to each notification name in registration order.
	/// </summary>
	internal class View
	{
		private class Observer
		{
			public object context;
			public Action<INotification> notify;
		}

		private readonly Dictionary<string, Mediator> _mediators = new Dictionary<string, Mediator>();
		private readonly Dictionary<string, List<Observer>> _observers = new Dictionary<string, List<Observer>>();

		public void RegisterObserver(string notificationName, object context, Action<INotification> notify)
		{
			List<Observer> list;
			if (!_observers.TryGetValue(notificationName, out list))
				_observers[notificationName] = list = new List<Observer>();
			list.Add(new Observer { context = context, notify = notify });
		}

		public void RemoveObserver(string notificationName, object context)
		{
			List<Observer> list;
			if (!_observers.TryGetValue(notificationName, out list))
				return;
			list.RemoveAll(o => o.context == context);
			if (list.Count == 0)
				_observers.Remove(notificationName);
		}

		public void NotifyObservers(INotification notification)
		{
			List<Observer> list;
			if (notification.Name == null || !_observers.TryGetValue(notification.Name, out list))
				return;
			// A copy, so handlers may register or remove mediators while this runs.
			foreach (Observer observer in list.ToArray())
				observer.notify(notification);
		}

		public void RegisterMediator(Mediator mediator)
		{
			if (_mediators.ContainsKey(mediator.MediatorName))
				return;
			_mediators[mediator.MediatorName] = mediator;
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null)
			{
				foreach (string name in interests)
					RegisterObserver(name, mediator, mediator.HandleNotification);
			}
			mediator.OnRegister();
		}

		public Mediator RetrieveMediator(string mediatorName)
		{
			Mediator mediator;
			return mediatorName != null && _mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
		}

		public bool HasMediator(string mediatorName)
		{
			return mediatorName != null && _mediators.ContainsKey(mediatorName);
		}

		public Mediator RemoveMediator(string mediatorName)
		{
			Mediator mediator = RetrieveMediator(mediatorName);
			if (mediator == null)
				return null;
			// Every name it listens to, even if its interest list has changed since it was registered.
			foreach (string name in new List<string>(_observers.Keys))
				RemoveObserver(name, mediator);
			_mediators.Remove(mediatorName);
			mediator.OnRemove();
			return mediator;
		}
	}

	/// <summary>
	/// Command types by notification name; each notification runs a new instance of the command.
	/// </summary>
	internal class Controller
	{
		private readonly View _view;
		private readonly Dictionary<string, Type> _commands = new Dictionary<string, Type>();

		public Controller(View view)
		{
			_view = view;
		}

		public void RegisterCommand(string notificationName, Type commandType)
		{
			if (!_commands.ContainsKey(notificationName))
				_view.RegisterObserver(notificationName, this, ExecuteCommand);
			_commands[notificationName] = commandType;
		}

		public bool HasCommand(string notificationName)
		{
			return notificationName != null && _commands.ContainsKey(notificationName);
		}

		public void RemoveCommand(string notificationName)
		{
			if (!HasCommand(notificationName))
				return;
			_view.RemoveObserver(notificationName, this);
			_commands.Remove(notificationName);
		}

		private void ExecuteCommand(INotification notification)
		{
			Type commandType;
			if (!_commands.TryGetValue(notification.Name, out commandType))
				return;
			SimpleCommand command = (SimpleCommand)Activator.CreateInstance(commandType);
			command.Execute(notification);
		}
	}
}
