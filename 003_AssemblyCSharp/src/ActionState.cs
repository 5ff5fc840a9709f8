// Written from its caller (DramaControl2): the animator's die action, as AnimalPlayer plays it (4).
public class ActionState
{
	public const int DEAD = AssemblyCSharp.EntityCfg.ENTITY_STATE_DIE;
}
