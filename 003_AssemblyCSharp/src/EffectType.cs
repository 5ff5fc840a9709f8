/// <summary>
/// Opening effect a "menuOpen" request names, carried as ModuleParam's action: NONE is
/// ModuleParam.ACTION_AUTO (toggle), SCALE is ModuleParam.ACTION_OPEN.
/// </summary>
public enum EffectType
{
	NONE,
	SCALE
}
