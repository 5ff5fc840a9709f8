/// <summary>
/// Notification names of the pay window and the peak-match team calls (the same names as in
/// NotiConst).
/// </summary>
public class PushDefine
{
	public const string L_RefleshChargeStatus = "L_RefleshChargeStatus";
	public const string L_RefleshChargeUIStyle = "L_RefleshChargeUIStyle";
	public const string rVipInfo = "rVipInfo";
	public const string sVipInfo = "sVipInfo";
	public const string rGetServerFlag = "rGetServerFlag";
	public const string updateGold = "updateGold";
	public const string sPeakInvite = "sPeakInvite";
	public const string sPeakJoinTeam = "sPeakJoinTeam";
}
