/// <summary>
/// Notification names of the resource-update reward (the same strings as in NotiConst and
/// MainWinCommand).
/// </summary>
public class MsgType
{
	public const string sResourceRewardState = "sResourceRewardState";
	public const string sResourceRewardGet = "sResourceRewardGet";
	public const string rResourceRewardState = "rResourceRewardState";
	public const string RupdateState = "RupdateState";
}
