// Stand-in for the PureMVC library: the singleton facade over the proxy, mediator and command registers.
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	/// <summary>
	/// The one facade of the game; Instance is created on first use.
	/// </summary>
	public class Facade : IFacade
	{
		private static IFacade instance;

		public static IFacade Instance
		{
			get
			{
				if (instance == null)
					instance = new Facade();
				return instance;
			}
		}

		/// <summary>
		/// This stub makes its own Model, View and Controller, and the Controller works through
		/// this facade's View; PureMVC's standard Facade takes the Model, View and Controller
		/// singletons instead.
		/// </summary>
		private readonly Model _model = new Model();
		private readonly View _view = new View();
		private readonly Controller _controller;

		protected Facade()
		{
			_controller = new Controller(_view);
		}

		#region Proxies
		public void RegisterProxy(Proxy proxy) { _model.RegisterProxy(proxy); }
		public Proxy RetrieveProxy(string proxyName) { return _model.RetrieveProxy(proxyName); }
		public Proxy RemoveProxy(string proxyName) { return _model.RemoveProxy(proxyName); }
		public bool HasProxy(string proxyName) { return _model.HasProxy(proxyName); }
		#endregion

		#region Mediators
		public void RegisterMediator(Mediator mediator) { _view.RegisterMediator(mediator); }
		public Mediator RetrieveMediator(string mediatorName) { return _view.RetrieveMediator(mediatorName); }
		public Mediator RemoveMediator(string mediatorName) { return _view.RemoveMediator(mediatorName); }
		public bool HasMediator(string mediatorName) { return _view.HasMediator(mediatorName); }
		#endregion

		#region Commands
		public void RegisterCommand(string notificationName, Type commandType) { _controller.RegisterCommand(notificationName, commandType); }
		public void RemoveCommand(string notificationName) { _controller.RemoveCommand(notificationName); }
		public bool HasCommand(string notificationName) { return _controller.HasCommand(notificationName); }
		#endregion

		#region Notifications
		public void SendNotification(string notificationName)
		{
			SendNotification(notificationName, null, null);
		}

		public void SendNotification(string notificationName, object body)
		{
			SendNotification(notificationName, body, null);
		}

		// Delivered to the command and the interested mediators in the order they were registered.
		public void SendNotification(string notificationName, object body, string type)
		{
			_view.NotifyObservers(new Notification(notificationName, body, type));
		}
		#endregion
	}
}
