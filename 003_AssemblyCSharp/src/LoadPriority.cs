/// <summary>
/// LoadManager request priorities, 1 (lowest) to LoadManager.MAX_PRIORITY_LEVEL (3); 2 is the
/// default of its load calls.
/// </summary>
public class LoadPriority
{
	public const int BOTTOM = 1;
	public const int Normal = 2;
	public const int UI = 2;
	public const int HIGH = 3;
}
