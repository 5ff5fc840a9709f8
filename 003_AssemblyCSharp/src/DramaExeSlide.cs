/*
 * Slides a thing in two legs by reusing one DramaExeMonsterMove: first to (2377,2199), then, from
 * that leg's completion callback, to (1982,2482). After the second leg, onOver fires and the
 * thing's title point is set to that final point.
 */
using UnityEngine;
using AssemblyCSharp;

public class DramaExeSlide
{
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	
	private DramaExeMonsterMove exe;
	
	public void start()
	{
		DramaExeVO m = new DramaExeVO();
		m.exeType = "monsterMove";
		m.point = new Vector2(2377,2199);
		m.step = 8;
		m.thingId = data.thingId;
		exe = new DramaExeMonsterMove();
		exe.data = m;
		exe.onOver = this.onEnd;
		exe.start();
		ThingUtil.getThingById(data.thingId).avatar.animation.Play("fall1");
		
		// Only the player's own role also sends sPlayerSlide, carrying the final point.
		if (m.thingId == RolePlayer.getInstance().data.roleId)
			AppFacade.getInstance().SendNotification("sPlayerSlide",new Vector2(1982,2482));
	}
	
	private void onEnd(GameObject g)
	{
		exe.data.point = new Vector2(1982,2482);
		exe.onOver = this.onEnd2;
		exe.start();
	}
	
	private void onEnd2(GameObject g)
	{
		if (onOver!=null)
			onOver(null);
		
		ThingUtil.getThingById(data.thingId).setTitlePoint(1982,2482);
	}
}
