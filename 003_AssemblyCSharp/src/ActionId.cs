// Written from its only caller (ThingProxy: the collecting animation of a thing and its return to idle). The animator states the code numbers are 0 stand, 1 walk, 2 attack, 3 hurt, 4 die, 5 jump, 6 rush, 7, 8 jump fall (EntityCfg, ConstClass, FightControl); collecting is numbered nowhere, so it takes the next free value.
public enum ActionId
{
	Idle_00 = 0,
	Collecting = 9,
}
