using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Log kept for sending out of the game: lines gather in memory and forceUpdate appends them to
/// outLog.txt in the persistent data folder.
/// </summary>
public class OutLog
{
	private static StringBuilder lines = new StringBuilder();

	public static void Log(params object[] args)
	{
		lines.AppendLine(string.Join(" ", args));
	}

	public static void forceUpdate()
	{
		if (lines.Length == 0)
			return;
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "outLog.txt"), lines.ToString());
		lines.Length = 0;
	}
}
