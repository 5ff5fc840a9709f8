// Written from its only caller (ThingProxy: the collecting animation of a thing and its return to idle). The animator states the code sets by number are 0 idle, 1 run, 2 attack, 4 dead and 7; the collecting state is not numbered anywhere, so it takes a free value.
public enum ActionId
{
	Idle_00 = 0,
	Collecting = 6,
}
