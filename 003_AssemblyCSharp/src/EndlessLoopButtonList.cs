/// <summary>
/// The ButtonList group of the talisman windows.
/// </summary>
public class EndlessLoopButtonList
{
	public class BUTTON_TYPE
	{
		/// <summary>The horizontal tab row of the talisman windows, as TalismanUpgradeWindow sets it.</summary>
		public const int HORIZONTAL = (int)ButtonList.ListType.TALISMAN;
	}
}
