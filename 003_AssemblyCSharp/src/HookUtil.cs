using AssemblyCSharp;

/// <summary>
/// The auto-play (hook) settings that HookPanel edits.
/// </summary>
public class HookUtil
{
	/// <summary>Lowest and highest value of the percentage sliders.</summary>
	public static int[] SliderRange = new int[] { 1, 100 };
	/// <summary>Life and magic percentage below which a drug is used.</summary>
	public static int[] lifeAndMagic = new int[] { 50, 50 };
	/// <summary>Life percentage at which each of the two scrolls is used.</summary>
	public static int[] transferHp = new int[] { 30, 30 };
	public static bool[] autoUseScroll = new bool[] { false, false };
	/// <summary>0: off; 1 or 2: the chosen drug option.</summary>
	public static int autoUseDrug = 1;
	public static bool autoBuyDrug = false;
	public static bool autoRevive = false;
	public static bool autoAvoidBoss = false;
	/// <summary>Drops of this colour or lower are left on the ground while hooking.</summary>
	public static int autoPickUp = 0;

	/// <summary>Sends the stored choices; SettingProxy reads them from here and fills them from the server's.</summary>
	public static void SendHookingData()
	{
		AppFacade.getInstance().SendNotification(NotiConst.S_EDIT_HOOKING_INFO);
	}
}
