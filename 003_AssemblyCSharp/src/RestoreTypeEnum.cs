/// <summary>
/// restore_type of the experience restore request, as ExpRestorePanel sends it: 1 free, 2 gold.
/// </summary>
public enum RestoreTypeEnum
{
	RESTORE_TYPE_EXP = 1,
	RESTORE_TYPE_GOLD = 2
}
