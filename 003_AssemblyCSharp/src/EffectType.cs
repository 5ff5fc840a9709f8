// Written from its callers (VoteCell): the opening effect a "menuOpen" request names, carried as ModuleParam's action.
/// <summary>NONE is ModuleParam.ACTION_AUTO (toggle), SCALE is ModuleParam.ACTION_OPEN.</summary>
public enum EffectType
{
	NONE,
	SCALE
}
