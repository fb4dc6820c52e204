// Own code (the maker's missing framework): the engine object that the boot scene holds next to
// GameConfig. It starts the first module and hosts coroutines and per-frame work for plain classes.
using System;
using System.Collections;
using UnityEngine;
using JZWLEngine.Managers;

namespace JZWLEngine
{
	public class JZWLBaseEngine : MonoBehaviour
	{
		#region keys
		/// <summary>Loader key of the config file.</summary>
		public const string CFG_PATH = "config.xml";
		/// <summary>Loader key and file name of the version file.</summary>
		public const string VERSION_PATH = "version.xml";
		#endregion

		/// <summary>The time scale the game runs at when no effect slows it.</summary>
		public static float mTimeScale = 1f;
		/// <summary>Set once the application is quitting; objects then skip their clean-up.</summary>
		public static bool isQuitting = false;
		/// <summary>Called every frame; the network layer hooks its dispatch here.</summary>
		public static Action onUpdate;

		private static JZWLBaseEngine _instance = null;
		public static JZWLBaseEngine instance { get { return _instance; } }

		void Awake()
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}

		void Start()
		{
			ModuleManager.instance.GotoModule(typeof(InitializeModule));
		}

		void Update()
		{
			if (onUpdate != null)
			{
				onUpdate();
			}
		}

		void OnApplicationQuit()
		{
			isQuitting = true;
		}

		/// <summary>Calls action after the given seconds of game time.</summary>
		public void DoAfter(float seconds, Action action)
		{
			StartCoroutine(_DoAfter(seconds, action));
		}

		private IEnumerator _DoAfter(float seconds, Action action)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
