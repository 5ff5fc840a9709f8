/*
 * Scripts a walk to startPoint, a fall to endPoint and a final action facing direction, dispatched
 * one at a time from lstExe with next as each step's completion callback. Inside an instance the
 * sequence waits until the player has left it and the world-map target is the given thing. When
 * the queue empties, the main UI is shown again and a transfer to endPoint in the current scene is
 * requested.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class DramaExeQuickWalk2
{
	private List<DramaExeVO> lstExe;
	private DramaExeWalk exe;
	
	public Vector2 startPoint = new Vector2(1335,4005);
	public Vector2 endPoint = new Vector2(2043,3545);
	public int direction = -45;
	
	public void start()
	{
		lstExe = new List<DramaExeVO>();
		
		DramaExeVO v = new DramaExeVO();
		v.exeType = "checkWalk";
		v.point = startPoint;
		lstExe.Add(v);
		
		DramaExeVO v3 = new DramaExeVO();	//飞下去
		v3.exeType = "fall";
		v3.point = endPoint;
		v3.step = 25;
		lstExe.Add(v3);
		
		DramaExeVO v1 = new DramaExeVO();	//播放动作
		v1.exeType = "action";
		v1.thingId = PlayerData.getInstance().data.roleId;
		v1.dir = direction;
		lstExe.Add(v1);
		
		if (FuBenUtil.isFuben())
			FrameTimerManager.getInstance().add(30,0,check);
		else
			next(null);
	}
	
	private void check()
	{
		if (!FuBenUtil.isFuben())
			if (WorldMapUtil.endPoint!=null && WorldMapUtil.endPoint.thingId == 801080024)
		        {
			FrameTimerManager.getInstance().remove(check);
			next(null);
		        }
	}
	
	//执行下一个
	private void next(GameObject g)
	{
		if (lstExe.Count == 0)
		{
			//重置速度
			DramaControl.getInstance().canMove = true;
			AppFacade.getInstance().SendNotification("hideAllMainPanel",1);//显示主界面
			
			//寻路点
			BaseVo v = new BaseVo();
			// Coordinates are cast to int, and currSceneId must be numeric text or int.Parse
			// throws.
			v.posX = (int)endPoint.x;
			v.posY = (int)endPoint.y;
			v.sceneId = int.Parse(MapConfig.currSceneId);
			AppFacade.getInstance().SendNotification("sTransferNewBie",v);
			
			//特效播放完成后给NPC指引
			if (v.sceneId == 10700)
				FrameTimerManager.getInstance().add(30,1,goNpc);
			
			return;
		}
		
		DramaExeVO vo = lstExe[0];
		lstExe.RemoveAt(0);
		
		//动作进行时
		if (vo.exeType == "action")
		{
			DramaExeAction act = new DramaExeAction();
			act.data = vo;
			act.onOver = this.next;
			act.start();
		}
		
		//修复瞬移加动作的进行时
		if (vo.exeType == "fall")
		{
			DramaExeFall exe3 = new DramaExeFall();
			exe3.data = vo;
			exe3.onOver = this.next;
			exe3.start();
			
			// The DramaExeFall step starts first; the facing, the half-speed jump animation and
			// the dismount request accompany it.
			GlobalVar.player.direction = direction;
			GlobalVar.player.avatar.animation["sjump"].speed = 0.5f;
			GlobalVar.player.avatar.animation.Play("sjump");
			AppFacade.getInstance().SendNotification("sGetOffMount");
		}
		
		//中段规定路线
		if (vo.exeType == "checkWalk")
		{
			exe = new DramaExeWalk();
			exe.data = vo;
			exe.onOver = this.next;
			exe.start();
			AppFacade.getInstance().SendNotification("hideAllMainPanel",2);//隐藏主界面
		}
	}
	
	private void goNpc()
	{
		RolePlayer.getInstance().moveToObject(ThingUtil.getThingById(801080024),RolePlayer.NPC_TALK);
	}
}
