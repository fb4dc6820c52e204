// Stand-in for the Unity engine: what the device tells the game (SystemInfo), the Android bridge,
// UnityException and the SceneManagement namespace. No Android device exists here: a Java call
// does nothing and answers its type's default, and a Java object asked for is an empty one.
using System;

namespace UnityEngine
{
	public static partial class SystemInfo
	{
		const string IdKey = "UnityEngine.SystemInfo.deviceUniqueIdentifier";

		/// <summary>Made once for this player and kept in PlayerPrefs, as a device keeps its id.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (!PlayerPrefs.HasKey(IdKey)) PlayerPrefs.SetString(IdKey, Guid.NewGuid().ToString("N"));
				return PlayerPrefs.GetString(IdKey);
			}
		}
	}

	public partial class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

	public partial class AndroidJavaObject : IDisposable
	{
		readonly string _className;
		public AndroidJavaObject(string className, params object[] args) { _className = className; }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(fieldName); }
		public void Dispose() { }
		public override string ToString() { return _className; }

		static T Answer<T>(string name)
		{
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(name) : default(T);
		}
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}
