using System;

/// <summary>
/// Turns second counts and server ticks (Unix seconds) into display text. Ticks are shown in the
/// player's local time.
/// </summary>
public class TimeTransform
{
	private static TimeTransform instance;

	public static TimeTransform getInstance()
	{
		if (instance == null)
			instance = new TimeTransform();
		return instance;
	}

	private static DateTime toLocal(long tick)
	{
		return DateTimeOffset.FromUnixTimeSeconds(tick).LocalDateTime;
	}

	/// <summary>
	/// Two digits: 5 gives "05", 30 gives "30".
	/// </summary>
	public string secondFill(int n)
	{
		return n < 10 && n >= 0 ? "0" + n : n.ToString();
	}

	/// <summary>
	/// Days, hours and minutes left, leading zero parts left out, seconds only when asked:
	/// 90061 gives "1天1小时1分" (with seconds "1天1小时1分1秒").
	/// </summary>
	public string transSeconds1(long seconds, bool showSecond = false)
	{
		if (seconds < 0) seconds = 0;
		long d = seconds / 86400, h = seconds % 86400 / 3600, m = seconds % 3600 / 60, s = seconds % 60;
		string str = "";
		if (d > 0) str += d + "天";
		if (d > 0 || h > 0) str += h + "小时";
		if (d > 0 || h > 0 || m > 0 || !showSecond) str += m + "分";
		if (showSecond) str += s + "秒";
		return str;
	}

	/// <summary>
	/// How long ago: "2天前", "3小时前", "5分钟前", under a minute "1分钟前".
	/// </summary>
	public string transSeconds2(long passSeconds)
	{
		if (passSeconds >= 86400) return passSeconds / 86400 + "天前";
		if (passSeconds >= 3600) return passSeconds / 3600 + "小时前";
		return Math.Max(1, passSeconds / 60) + "分钟前";
	}

	/// <summary>
	/// Hours left, with the minutes when showMinute: 5400 gives "1小时" or "1小时30分".
	/// </summary>
	public string transSeconds3(long seconds, bool showMinute = false)
	{
		if (seconds < 0) seconds = 0;
		string str = seconds / 3600 + "小时";
		if (showMinute) str += seconds % 3600 / 60 + "分";
		return str;
	}

	/// <summary>
	/// Countdown clock: "mm:ss" under an hour, "hh:mm:ss" from an hour on.
	/// </summary>
	public string transSeconds5(long seconds)
	{
		if (seconds < 0) seconds = 0;
		string ms = secondFill((int)(seconds % 3600 / 60)) + ":" + secondFill((int)(seconds % 60));
		return seconds >= 3600 ? secondFill((int)(seconds / 3600)) + ":" + ms : ms;
	}

	/// <summary>
	/// Countdown clock with hours always shown: 65 gives "00:01:05".
	/// </summary>
	public string transSeconds6(long seconds)
	{
		if (seconds < 0) seconds = 0;
		return secondFill((int)(seconds / 3600)) + ":" + secondFill((int)(seconds % 3600 / 60)) + ":" + secondFill((int)(seconds % 60));
	}

	/// <summary>
	/// Date and time of a tick: "2026-12-13 10:30".
	/// </summary>
	public static string transSeconds9(long tick)
	{
		return toLocal(tick).ToString("yyyy-MM-dd HH:mm");
	}

	/// <summary>
	/// Month, day and time of a tick: "12月13日10:30".
	/// </summary>
	public string transSeconds10(long tick)
	{
		return toLocal(tick).ToString("M月d日HH:mm");
	}

	/// <summary>
	/// Time a mail has left: whole days, else hours, else minutes ("3天", "5小时", "20分钟").
	/// </summary>
	public string transTimeLeft(long seconds)
	{
		if (seconds >= 86400) return seconds / 86400 + "天";
		if (seconds >= 3600) return seconds / 3600 + "小时";
		return Math.Max(0, seconds / 60) + "分钟";
	}

	/// <summary>
	/// Date and time of a tick given as text: "2026-12-13 10:30:05".
	/// </summary>
	public static string GetNoralTime(string tick)
	{
		return toLocal(long.Parse(tick)).ToString("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// Date of a tick given as text: "2026-12-13".
	/// </summary>
	public static string GetNoralTime2(string tick)
	{
		return toLocal(long.Parse(tick)).ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// Now as Unix seconds, as text.
	/// </summary>
	public static string GetUnix()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
	}
}
