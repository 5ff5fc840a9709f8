/*
 * Runs a fixed scripted sequence held as a queue: a talk, a walk to a set point, a role action, a
 * fall and a transfer request to the server. next pops the head and starts it, and each step's
 * onOver calls next again. When the queue is empty, over restores normal play.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaExeFly  {
	private List<DramaExeVO> lstExe;
	private DramaExeWalk exe;
	private DramaExeVO data;
	
	public void start() {
		lstExe = new List<DramaExeVO>();
		DramaExeVO vo = new DramaExeVO();
		vo.exeType = "talk";
		vo.talk_id = "3";
		vo.isShow = false;
		lstExe.Add(vo);
		
		vo = new DramaExeVO();
		vo.exeType = "checkWalk";
		vo.point = new Vector2(1434, 5901);
		lstExe.Add(vo);
		
		vo = new DramaExeVO();
		vo.exeType = "action";
		vo.thingId = PlayerData.getInstance().data.roleId;
		vo.dir = Direction2D.towards[2];
		vo.action = 5;
		vo.swithAction = 0;
		vo.swithDelay = 38;
		lstExe.Add(vo);
		
		vo = new DramaExeVO();
		vo.exeType = "fall";
		vo.point = new Vector2(2610, 5630);
		vo.step = 42;
		lstExe.Add(vo);
		
		vo = new DramaExeVO();
		vo.exeType = "sendServer";
		vo.point = new Vector2(2610, 5630);
		lstExe.Add(vo);
		
		// The polling timers are registered only when px is below 2106. Otherwise the immediate
		// check below is the only attempt to start the sequence.
		if (PlayerData.getInstance().data.px < 2106) {
			FrameTimerManager.getInstance().add(20, 0, check);
			FrameTimerManager.getInstance().add(25, 0, check2);
		}
		
		check();
	}
	
	private void check() {
		if (!LoadingScreen.isShow) {
			FrameTimerManager.getInstance().remove(check);
			next(null);
		}
	}
	
	
	private void check2() {
		// Once the talk has been popped but the walk has not started, and no NpcTalkPopup is open,
		// this advances to the walk without waiting for the talk's end. Any other head, including
		// a talk that has not started yet, unregisters this timer.
		if (lstExe[0].exeType == "checkWalk") {
			if (NpcTalkPopup.instance == null) next(null);
		}else{
			FrameTimerManager.getInstance().remove(check2);
		}
	}
	
	
	private void next(GameObject g) {
		if (lstExe.Count == 0) {
			over();
			return;
		}
		data = lstExe[0];
		lstExe.RemoveAt(0);
		if (data.exeType == "talk") {
			GlobalVar.isDramaing = true;
			GlobalVar.player.stopWalking();
			DramaPopup.play(data.talk_id);
			DramaPopup.instance.onPlayEnd = next;
			DramaPopup.instance.isShowUI = data.isShow;
		}else if (data.exeType == "fall") {
			DramaExeFall fall = new DramaExeFall();
			fall.data = data;
			fall.onOver = next;
			fall.start();
			GlobalVar.player.self.GetComponent<Animator>().SetInteger("action", 5);
		}else if (data.exeType == "action") {
			DramaExeAction action = new DramaExeAction();
			action.data = data;
			action.onOver = next;
			action.start();
		}else if (data.exeType == "sendServer") {
			BaseVo c = new BaseVo();
			c.sceneId = 10100;
			c.posX = (int)data.point.x;
			c.posY = (int)data.point.y;
			AppFacade.getInstance().SendNotification("sTransferNewBie", c);
			// Sending needs no callback, so the queue advances at once.
			next(null);
		}else if (data.exeType == "checkWalk") {
			exe = new DramaExeWalk();
			exe.data = data;
			exe.onOver = next;
			exe.start();
		}		
	}
	
	private void over() {
		// Only the walk step is kept in a field, so it is the only step disposed here.
		if(exe!=null)exe.dispose();
		GlobalVar.isDramaing = false;
		GlobalVar.player.self.GetComponent<Animator>().SetInteger("action", 0);
		
		AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
		

	}
}
