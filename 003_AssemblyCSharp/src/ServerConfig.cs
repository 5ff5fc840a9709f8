/*
 * Static connection and session settings. serverId, serverName, IMEI and switchingUserInfo are
 * stored here, while each property forwards its get and set to the same-named SceneData member, so
 * writes through ServerConfig land in SceneData. initLocalTest assigns fixed values to most of
 * those forwarded members in one call.
 */
using AssemblyCSharp;
class ServerConfig{
    public static int serverId=1;
    public static string serverName="1区";
	public static string IMEI;
	public static string switchingUserInfo = null;

	/// <summary>
	/// Sets every forwarded member except single_chatPort, single_chatServer and single_server,
	/// which keep whatever SceneData already holds.
	/// </summary>
	public static void initLocalTest ()
	{
		userID = "aa01";
		center_server = "center.game.example";
		cdn_server = "192.168.16.235:8102";
		single_port = 8080;
		time = "1234214";
		flag = "hi";
		ip = "10.21.210.235";
		isp = 0;
		sign = "test";
		paltform = "test";
		channel = "blcs";
		market = 0;
		key = "YOUR_SESSION_KEY";
		// Built from center_server at this moment, so it must follow that assignment, and a later
		// change to center_server won't update it. It has seven slots, {0} to {6}, so
		// string.Format needs at least seven arguments or throws a FormatException.
		serverURL = "http://" + center_server + "/hhsy/api/check_session.php?r=blcs&platform={0}&channel={1}&timestamp={2}&openid={3}&sign={4}&flag={5}&v={6}";
		sId = "";
	}

    /// <summary>
    /// These properties hold no state of their own; each one only reads or writes SceneData.
    /// </summary>
    public static string sId
    {
        get { return SceneData.sId; }
        set { SceneData.sId = value; }
    }
    public static string serverURL
    {
        get { return SceneData.serverURL; }
        set { SceneData.serverURL = value; }
    }
    public static string key
    {
        get { return SceneData.key; }
        set { SceneData.key = value; }
    }
    public static int market
    {
        get { return SceneData.market; }
        set { SceneData.market = value; }
    }
    public static string channel
    {
        get { return SceneData.channel; }
        set { SceneData.channel = value; }
    }
    public static string paltform
    {
        get { return SceneData.paltform; }
        set { SceneData.paltform = value; }
    }
    public static string sign
    {
        get { return SceneData.sign; }
        set { SceneData.sign = value; }
    }
    public static int isp
    {
        get { return SceneData.isp; }
        set { SceneData.isp = value; }
    }
    public static string ip
    {
        get { return SceneData.ip; }
        set { SceneData.ip = value; }
    }
    public static string flag
    {
        get { return SceneData.flag; }
        set { SceneData.flag = value; }
    }
    public static string time
    {
        get { return SceneData.time; }
        set { SceneData.time = value; }
    }
    public static int single_chatPort
    {
        get { return SceneData.single_chatPort; }
        set { SceneData.single_chatPort = value; }
    }
    public static int single_port
    {
        get { return SceneData.single_port; }
        set { SceneData.single_port = value; }
    }
    public static string single_chatServer
    {
        get { return SceneData.single_chatServer; }
        set { SceneData.single_chatServer = value; }
    }
    public static string single_server
    {
        get { return SceneData.single_server; }
        set { SceneData.single_server = value; }
    }
    public static string cdn_server
    {
        get { return SceneData.cdn_server; }
        set { SceneData.cdn_server = value; }
    }
    public static string center_server
    {
        get { return SceneData.center_server; }
        set { SceneData.center_server = value; }
    }
    public static string userID
    {
        get { return SceneData.userID; }
        set { SceneData.userID = value; }
    }
}
