/*
 * Gives static access to device and network details stored on SceneData, and provides
 * SetPhoneInfo, which fills them from one string and reports the device to the central server.
 */
using UnityEngine;
using AssemblyCSharp;




public class SDKInfo 
{
	public const string NO_NET = "null";
	
	public const string NET_WIFT = "wifi";
	
	public const string NET_2G = "2g";
	
	public const string NET_3G = "3g";
	
	public const string NET_4G = "4g";
	
	//网络状态
	public static string NetState
	{
		get
		{
			return SceneData.netState;
		}
		set
		{
			SceneData.netState = value;
		}
	}
	
	/// <summary>
	/// 手机型号
	/// </summary>
	public static string PhoneModel {
		get
		{
			return SceneData.phoneModel;
		}
		set
		{
			SceneData.phoneModel = value;
		}
	}


	/// <summary>
	/// 系统版本
	/// </summary>
	public static string SystemVersion {
		get
		{
			return SceneData.systemVersion;
		}
		set
		{
			SceneData.systemVersion = value;
		}
	}


	/// <summary>
	/// MAC地址
	/// </summary>
	public static string MACAddress {
		
		get
		{
			return SceneData.macAddress;
		}
		set
		{
			SceneData.macAddress = value;
		}
	}

	/// <summary>
	/// 可用内存
	/// </summary>
	public static int AvailMemory {
		
		get
		{
			return SceneData.availMem;
		}
		set
		{
			SceneData.availMem = value;
		}
	}

	/// <summary>
	/// 总内存
	/// </summary> 
	public static int TotalMemory {

		get
		{
			return SceneData.totalMem;
		}
		set
		{
			SceneData.totalMem = value;
		}
	}


	/// <summary>
	/// 获取网络wifi状态
	/// </summary>
	/// <returns><c>true</c>, if wifi was ised, <c>false</c> otherwise.</returns>
	public static bool isWifi()
	{
		// Compares against NET_WIFT, so NetState must hold exactly "wifi".
		return SceneData.netState == NET_WIFT;
	}

	
	/// <summary>
	/// 保存手机相关信息
	/// </summary>
	/// <param name="phoneInfo"></param>
	public static void SetPhoneInfo (string phoneInfo)
	{
		// phoneInfo is split on '~' into model, system version, MAC, available memory as an
		// integer, and IMEI. Fewer than five parts throw IndexOutOfRangeException and a
		// non-numeric fourth part throws FormatException, in which case the request below is never
		// sent.
		string[] info = phoneInfo.Split (new char[] {'~'});
		
		PhoneModel = info [0];
		SystemVersion = info [1];		
		MACAddress = info [2];
		AvailMemory = int.Parse(info [3]);
		// Total memory comes from Unity's SystemInfo rather than from the string.
		TotalMemory = SystemInfo.systemMemorySize;
		ServerConfig.IMEI = info[4];

		// The MAC, IMEI, channel and package are sent as query parameters of a GET to
		// ServerConfig.center_server; the WWW response is not read.
		string url = "http://" + ServerConfig.center_server + "/jalsalor/center/api.php?r=regstat&mac=" + MACAddress + "&type=0" + "&channel=" + ServerConfig.channel + "&package=" + ServerConfig.market+"&imei="+ServerConfig.IMEI;
		WWW www = new WWW (url);
		www.threadPriority = ThreadPriority.Normal;		
	}
}
