// Own code (the maker's missing framework): a module registers its PureMVC proxies, mediators and
// commands in _Start and removes them in _Dispose. ModuleManager creates, starts and disposes it.
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace JZWLEngine.Managers.Helper
{
	public abstract class BaseModule
	{
		/// <summary>The one PureMVC facade all modules register with.</summary>
		public static IFacade facade { get { return Facade.Instance; } }

		/// <summary>Data handed to ModuleManager with the module's type.</summary>
		protected object _data;
		/// <summary>The scene the module loads in _LoadLevel; none when empty.</summary>
		protected string _scene;

		private bool _started = false;
		private bool _disposed = false;

		public BaseModule(string scene = null)
		{
			_scene = scene;
		}

		#region lifecycle
		/// <summary>Seconds ModuleManager waits after Init before it starts the module.</summary>
		public virtual float prepareTime { get { return 0f; } }

		/// <summary>While true, ModuleManager keeps waiting before it starts the module.</summary>
		public virtual bool isLoading { get { return false; } }

		public bool isDisposed { get { return _disposed; } }

		/// <summary>Keeps the data (and a scene given by the caller), then runs _Init.</summary>
		public void Init(object data, string scene = null)
		{
			_data = data;
			if (scene != null)
			{
				_scene = scene;
			}
			_Init();
		}

		public void Start()
		{
			if (_started || _disposed)
			{
				return;
			}
			_started = true;
			_Start();
		}

		/// <summary>Runs _Dispose only for a module that was started.</summary>
		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}
			_disposed = true;
			if (_started)
			{
				_Dispose();
			}
		}

		/// <summary>Loads the module's scene, if it has one.</summary>
		protected virtual void _Init()
		{
			if (!string.IsNullOrEmpty(_scene))
			{
				_LoadLevel();
			}
		}

		/// <summary>Modules with a scene load it here.</summary>
		protected virtual void _LoadLevel()
		{
		}

		protected abstract void _Start();

		protected abstract void _Dispose();
		#endregion
	}
}
