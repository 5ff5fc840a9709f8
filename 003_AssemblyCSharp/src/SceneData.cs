using System.Reflection;

/// <summary>
/// The launcher's shared store: server addresses, login session, device data and the code
/// assemblies loaded at start. ServerConfig, SDKInfo, SDKPlatform and UrlManager (and their
/// launcher copies) read and write it.
/// </summary>
public static class SceneData
{
	public static string center_server;
	public static string cdn_server;
	public static string serverRootPath;
	public static string serverURL;
	public static string single_server;
	public static int single_port;
	public static string single_chatServer;
	public static int single_chatPort;

	public static string sId;
	public static string userID;
	public static string key;
	public static string flag;
	public static string time;
	public static string sign;
	public static string channel;
	public static string paltform;
	public static int market;
	public static int isp;
	public static string ip;

	public static string netState;
	public static string phoneModel;
	public static string systemVersion;
	public static string macAddress;
	public static int availMem;
	public static int totalMem;

	public static int CUR_PLATFORM;
	public static bool isPackageAll;
	public static string _channelID;

	public static Assembly protoBuff1;
	public static Assembly protoBuff2;
	public static Assembly protoBuff3;
	public static Assembly assembly;
}
