/*
 * Global debug switch, off by default, plus a settable static message callback.
 */
using UnityEngine;

public class DebugConfig {
	public delegate void funcDelegate( object b,string type,string ba);
	public static funcDelegate msgFun;




	public static bool isDebug=false;
}
