/// <summary>
/// Actions of a thing's animator as ThingProxy plays them: the collecting animation and the return
/// to idle. Collecting is 7, the action FightControl plays for the same gather.
/// </summary>
public enum ActionId
{
	Idle_00 = 0,
	Collecting = 7,
}
