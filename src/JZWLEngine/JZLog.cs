// Own code (the maker's missing framework): the game's log, written to UnityEngine.Debug.
using UnityEngine;

public class JZLog
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}

	/// <summary>Logs the player action the pushed log starts with.</summary>
	public static void InitPushLog(int action)
	{
		Debug.Log("push log: " + action);
	}
}

/// <summary>The player actions a pushed log starts with.</summary>
public enum PLAYER_ACTION
{
	PLY_RECONNECT = 1,
}
