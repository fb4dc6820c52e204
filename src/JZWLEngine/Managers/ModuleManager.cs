// Own code (the maker's missing framework): runs one main module (the current screen: login, town,
// battle) and any number of additional modules that stay until they are removed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Managers.Helper;

namespace JZWLEngine.Managers
{
	public class ModuleManager
	{
		/// <summary>Dispatched on the manager with the module's Type once an additional module started.</summary>
		public const string ADDITIONALMODULE_ADDED = "ADDITIONALMODULE_ADDED";

		private static ModuleManager _instance = new ModuleManager();
		public static ModuleManager instance { get { return _instance; } }

		private BaseModule _currentModule = null;
		private List<BaseModule> _additionalModules = new List<BaseModule>();

		public BaseModule currentModule { get { return _currentModule; } }

		/// <summary>
		/// Disposes the main module and starts a new one of the given type. Additional modules are
		/// kept: they are added once after login and live across screens.
		/// </summary>
		public void GotoModule(Type type, object data = null, string scene = null)
		{
			BaseModule old = _currentModule;
			_currentModule = null;
			if (old != null)
			{
				old.Dispose();
			}
			_currentModule = (BaseModule)Activator.CreateInstance(type);
			_Begin(_currentModule, data, scene, null);
		}

		/// <summary>Creates and starts an additional module, unless one of the type exists.</summary>
		public void AddAdditionalModule(Type type, object data = null)
		{
			if (ExistAdditionalModule(type))
			{
				return;
			}
			BaseModule module = (BaseModule)Activator.CreateInstance(type);
			_additionalModules.Add(module);
			_Begin(module, data, null, () => EventManager.Dispatch(this, ADDITIONALMODULE_ADDED, type));
		}

		public void RemoveAdditionalModule(Type type)
		{
			BaseModule module = _additionalModules.Find(m => m.GetType() == type);
			if (module != null)
			{
				_additionalModules.Remove(module);
				module.Dispose();
			}
		}

		public bool ExistAdditionalModule(Type type)
		{
			return _additionalModules.Exists(m => m.GetType() == type);
		}

		#region helpers
		/// <summary>Inits the module, then starts it at once or after its preparation.</summary>
		private void _Begin(BaseModule module, object data, string scene, Action onStarted)
		{
			module.Init(data, scene);
			if (module.prepareTime <= 0f && !module.isLoading)
			{
				_Start(module, onStarted);
			}
			else
			{
				JZWLBaseEngine.instance.StartCoroutine(_StartPrepared(module, onStarted));
			}
		}

		private IEnumerator _StartPrepared(BaseModule module, Action onStarted)
		{
			yield return new WaitForSeconds(module.prepareTime);
			while (module.isLoading)
			{
				yield return null;
			}
			_Start(module, onStarted);
		}

		private void _Start(BaseModule module, Action onStarted)
		{
			// A module disposed while it prepared is never started.
			if (module.isDisposed)
			{
				return;
			}
			module.Start();
			if (onStarted != null)
			{
				onStarted();
			}
		}
		#endregion
	}
}
