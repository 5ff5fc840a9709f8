/// <summary>
/// The animator's die action, as AnimalPlayer plays it.
/// </summary>
public class ActionState
{
	public const int DEAD = AssemblyCSharp.EntityCfg.ENTITY_STATE_DIE;
}
