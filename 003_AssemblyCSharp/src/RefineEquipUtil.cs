/// <summary>
/// Holds a static upgrade flag and a data slot; both refine methods have empty bodies.
/// </summary>
public class RefineEquipUtil
{
	
	public static bool isUpgrade = false;
	private static PropsVO _data;
	
	public static void sendExRefine(IToolVO data)
	{
	}
	
	private static void sendExRefineNoti()
	{
	}
}
