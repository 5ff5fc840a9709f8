using UnityEngine;

/// <summary>
/// The game's log switch: messages and warnings go to the engine log only while EnableLog is set
/// (the launcher turns it off); errors are always logged.
/// </summary>
public class DebugManager
{
	public static bool EnableLog = true;

	public static void Log(object message)
	{
		if (EnableLog)
			Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		if (EnableLog)
			Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
