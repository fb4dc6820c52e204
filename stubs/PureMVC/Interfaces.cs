// Stand-in for the PureMVC library: the interfaces the game reads notifications and the facade through.
using System;

namespace PureMVC.Interfaces
{
	/// <summary>
	/// A named message with an optional body and type string.
	/// </summary>
	public interface INotification
	{
		string Name { get; }
		object Body { get; }
		string Type { get; }
	}

	/// <summary>
	/// Single entry point: keeps proxies, mediators and commands by name and sends notifications to them.
	/// </summary>
	public interface IFacade
	{
		void RegisterProxy(Patterns.Proxy proxy);
		Patterns.Proxy RetrieveProxy(string proxyName);
		Patterns.Proxy RemoveProxy(string proxyName);
		bool HasProxy(string proxyName);

		void RegisterMediator(Patterns.Mediator mediator);
		Patterns.Mediator RetrieveMediator(string mediatorName);
		Patterns.Mediator RemoveMediator(string mediatorName);
		bool HasMediator(string mediatorName);

		void RegisterCommand(string notificationName, Type commandType);
		void RemoveCommand(string notificationName);
		bool HasCommand(string notificationName);

		void SendNotification(string notificationName);
		void SendNotification(string notificationName, object body);
		void SendNotification(string notificationName, object body, string type);
	}
}
