/// <summary>
/// Holds a static upgrade flag, which the proxy clears on exchange-upgrade errors, and the last
/// item passed in, cast as PropsVO.
/// </summary>
public class UpgradeEquipUtil
{	
	public static bool isUpgrade = false;
	private static PropsVO _data;
	
	public static void sendExUpgrade(IToolVO data)
	{
		_data = data as PropsVO;
	}
	
	private static void sendExUpgradeNoti()
	{
	}
}
