// Written from its only caller (ThingProxy: the collecting animation of a thing and its return to idle). Collecting is 7:
// FightControl plays action 7 for the same gather (SkillPrepare bar, then PlayerConnect.sCollectAction).
public enum ActionId
{
	Idle_00 = 0,
	Collecting = 7,
}
