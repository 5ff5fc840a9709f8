/*
 * Holds two static scene id strings, plus a singleton instance that is created on first read and
 * carries no state of its own.
 */
using UnityEngine;

public class FubenConfig
{
	public FubenConfig ()
	{

	}

	/// <summary>
	/// 单副本
	/// </summary>
	public static string Single = "10000";
	/// <summary>
	/// 双副本
	/// </summary>
	public static string Double = "10001";

	private static FubenConfig instance;

	public static FubenConfig Instance {
		get {
			if (instance == null) {
				FubenConfig config = new FubenConfig ();
				instance = config;
			}
			return instance;
		}
	}
}
