/*
 * An NPC character that can never be attacked, is taken off the frame timer when constructed, and
 * releases its model resource on dispose.
 */
using AssemblyCSharp;

namespace AssemblyCSharp
{
class NpcPlayer:AnimalPlayer
{
	public NpcPlayer()
	{
		FrameTimerManager.getInstance().remove(frameScript);
	}
	
	public override bool  CanBeAttacked()
	{
		return false; 
	}
	
	public override void dispose ()
	{
		base.dispose ();
		//移除加载角色资源释放的资源
		 LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.srcCid,data.category));
	}
	
	
}
}
