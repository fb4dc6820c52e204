// Stand-in for the PureMVC library: notification, and the base classes of the game's proxies,
// mediators and commands.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Notification : INotification
	{
		public Notification(string name, object body, string type)
		{
			Name = name;
			Body = body;
			Type = type;
		}

		public string Name { get; private set; }
		public object Body { get; private set; }
		public string Type { get; private set; }
	}

	/// <summary>
	/// Gives proxies, mediators and commands the facade and SendNotification.
	/// </summary>
	public class Notifier
	{
		protected IFacade Facade
		{
			get { return global::PureMVC.Patterns.Facade.Instance; }
		}

		public void SendNotification(string notificationName)
		{
			Facade.SendNotification(notificationName);
		}

		public void SendNotification(string notificationName, object body)
		{
			Facade.SendNotification(notificationName, body);
		}

		public void SendNotification(string notificationName, object body, string type)
		{
			Facade.SendNotification(notificationName, body, type);
		}
	}

	/// <summary>
	/// Holds data under a name; the facade calls OnRegister and OnRemove.
	/// </summary>
	public class Proxy : Notifier
	{
		public const string NAME = "Proxy";

		public Proxy() : this(NAME) { }

		public Proxy(string proxyName)
		{
			ProxyName = proxyName ?? NAME;
		}

		public string ProxyName { get; private set; }

		public virtual void OnRegister() { }
		public virtual void OnRemove() { }
	}

	/// <summary>
	/// Handles the notifications it lists while registered under its name.
	/// </summary>
	public class Mediator : Notifier
	{
		public const string NAME = "Mediator";

		public Mediator() : this(NAME) { }

		public Mediator(string mediatorName)
		{
			MediatorName = mediatorName ?? NAME;
		}

		public string MediatorName { get; private set; }

		public virtual IList<string> ListNotificationInterests()
		{
			return new List<string>();
		}

		public virtual void HandleNotification(INotification notification) { }
		public virtual void OnRegister() { }
		public virtual void OnRemove() { }
	}

	/// <summary>
	/// A new instance runs Execute for each notification it is registered for.
	/// </summary>
	public class SimpleCommand : Notifier
	{
		public virtual void Execute(INotification notification) { }
	}
}
