/*
 * Runs a scripted produce step: the target thing from data.thingId is selected, the player walks
 * to it once not attacking, and timer callbacks follow SkillPrepare's produce state in two phases
 * before calling onOver. canDispose is shared by check and dispose and decides whether a dispose
 * call tears down at once or only arms the flag.
 */
using AssemblyCSharp;

public class DramaExeProduce:IExeAction
{
	public UIEventListener.VoidDelegate onOver;
	public DramaExeVO data;
	
	private ThingPlayer thing;
	
	public void start ()
	{
		//生产时对话无法点击跳过 add 2014.5.30
		DramaControl2.currentExe = this;
		
		if (SkillPrepare.instance != null)
			SkillPrepare.instance.stop(false,false);
		
		thing = ThingUtil.getThingById(data.thingId);
		FightConfig.selectedId = thing.data.roleId;
		thing.selected = true;
		
		FrameTimerManager.getInstance().add(10,0, check);
		FrameTimerManager.getInstance().add(20,0,checkState);
	}
	
	private void checkState()
	{
		if (!GlobalVar.player.IsAttacking())
		        {
			GlobalVar.player.moveToObject(thing,RolePlayer.PRODUCE);
			// check5 repeats the move if the player is no longer moving when it fires.
			FrameTimerManager.getInstance().add(50,1,check5);
			FrameTimerManager.getInstance().remove(checkState);
		        }
	}
	
	//第一阶段检查动作是否完成（玩家看到的医疗动作）
	private bool canDispose = false;
	private void check()
	{
		if (SkillPrepare.instance!=null && SkillPrepare.instance.ProduceIsRunning())
		        {
			// canDispose is already true here only if dispose was called before production began,
			// so the step ends at once instead of entering phase two.
			if (canDispose)
			{
				dispose();
			}
			else
			{
				SkillPrepare.instance.setTip("curing");
				FrameTimerManager.getInstance().remove(check);
				FrameTimerManager.getInstance().add(10,0,check2);
			}
			
			canDispose = true;
		        }
	}
	
	//第二阶段：检查伤病是否治疗完成
	private void check2()
	{
		if (!SkillPrepare.instance.ProduceIsRunning())
		        {
			FrameTimerManager.getInstance().remove(check2);
			SkillPrepare.instance.setTip("Collecting");
			GlobalVar.player.avatar.animation.Play("skill_fuzhu_near");
			onOver(null);
			FrameTimerManager.getInstance().add(40,1,check3);
		        }
	}
	
	private void check3()
	{
		GlobalVar.player.avatar.animation.Play("wait");
	}
	
	private void check5 ()
	{
		if(!GlobalVar.player.isMove())GlobalVar.player.moveToObject(thing,RolePlayer.PRODUCE);
	}

	
	public void dispose()
	{
		// A first call with the flag clear only arms it. Teardown needs the flag already set,
		// either by an earlier call or by check entering phase two.
		if (!canDispose)
		{
			canDispose = true;
		}
		else
		{
			FrameTimerManager.getInstance().remove(checkState);
			FrameTimerManager.getInstance().remove(check);
			FrameTimerManager.getInstance().remove(check2);
			FrameTimerManager.getInstance().remove(check3);
			FrameTimerManager.getInstance().remove(check5);
			if (SkillPrepare.instance!=null)
				SkillPrepare.instance.stop(false,false);
			
			onOver(null);
		}
	}
}
