/*
 * Plays a fixed, scripted scene sequence for the player: talk popups, effects, camera moves,
 * monster spawns, movement locks and task checks. start builds an ordered queue of DramaExeVO
 * steps, drops the steps before a resume point, and uses a frame timer to wait until loading ends
 * before calling next. next pops the head of the queue and dispatches on its exeType. Some kinds
 * hand onOver to a helper object and wait for it, while others finish at once and call next again;
 * onOver applies the finished step's delay before it advances. check2 polls while in scene 10100
 * and restarts at step 101 if play is sitting on step 103, and skipTo drops queued steps and tears
 * down whatever is running. All of these share the queue, the current step and currentExe through
 * one lazily created instance, which clear drops.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using UnityEngine;

public class DramaControl2
{

	/// <summary>
	/// Guards init so the queue is built only once; check2 resets it to force a rebuild before
	/// restarting.
	/// </summary>
	private bool isInited = false;
	public static DramaControl2 instance;
	/// <summary>
	/// Executor for the step in progress. next sets it to null at the start of every step. skipTo
	/// and check2 dispose whatever is stored here when they interrupt a step.
	/// </summary>
	public static IExeAction currentExe;

	/// <summary>
	/// Pending steps in play order. next always consumes index 0, so the order in which init adds
	/// entries is the order they run.
	/// </summary>
	List<DramaExeVO> lstExe;

	/// <summary>
	/// Step being played. onOver reads its delay, and check2 reads its id to spot step 103.
	/// </summary>
	public DramaExeVO current;
	/// <summary>
	/// Requested step as passed to start, kept before the remapping below changes it.
	/// </summary>
	int stp = 0;


	/// <summary>
	/// Resumes the sequence at a saved step. Step 0 plays everything from the first entry, and
	/// other steps are first snapped to the start of the block they fall in.
	/// </summary>
	public void start(int step)
	{

		// init does nothing on later calls, so a second start only trims the existing queue
		// further.
		init();
		stp = step;

		// Resume points 36 to 48 all come after the drawMap entry (id 33), which will never run,
		// so the map is drawn here instead.
		if(step > 35 && step < 49)
			new DramaExeDrawMap().start();

		// Remapping examples: start(15) becomes 22, start(30) becomes 40, start(105) becomes 102
		// and start(205) becomes 209. 40 to 102 and other values pass through unchanged, and 0
		// stays 0 so the trim loop is skipped.
		if(step <= 22)
		{
			if(step != 0)
				step = 22;
		}else if(step < 40)
		{
			step = 40;
		}else if(step > 102 && step < 115)
		{
			step = 102;
		}else if(step > 201 && step < 209)
		{
			step = 209;
		}

		// Stops at the first entry whose id equals the target; several entries share an id (8, 32,
		// 33, 58, 102), so the earliest one wins. If no entry matches, the whole queue is emptied,
		// and next then only unregisters itself.
		while(step>0 && lstExe.Count>0 && lstExe[0].id != step)
		{
			lstExe.RemoveAt(0);
		}

		// check runs on the timer until the loading screen is gone and the player avatar exists,
		// then removes itself and calls next once.
		FrameTimerManager.getInstance().add(1, 0, check);

		// Scene 10100 is the one sendServer transfers to; check2 polls it every 30 frames and
		// unregisters itself once the player leaves it.
		if(PlayerData.getInstance().data.sceneId == 10100)FrameTimerManager.getInstance().add(30, 0, check2);
	}

	/// <summary>
	/// Fills lstExe with the whole script. Each entry's exeType selects a branch in next; ids are
	/// resume and skip targets and are sent out with each step. Entries with no id assigned keep
	/// DramaExeVO's default id.
	/// </summary>
	private void init()
	{
		if(isInited)return;
		isInited = true;
		lstExe = new List<DramaExeVO> ();

		// First step: initFallPosition places the player and registers check again, so the fall
		// waits for the avatar before step 2 runs.
		DramaExeVO vo = new DramaExeVO();
		vo.id = 1;vo.exeType = "initFallPosition";
		lstExe.Add(vo);
		
		vo = new DramaExeVO ();
		vo.id = 2;
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		vo.swithDelay = 0.1f;
		vo.dir = 0;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 3;
		vo.exeType = "ui";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 5;
		vo.exeType = "showMonster";
		vo.cid = "801010001";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "buble_effect";
		vo.cid = "jq_sbubble";
		vo.effectCategory = "effects";
		vo.point = new Vector2(-80,0);
		vo.thingId = GlobalVar.player.data.roleId;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 6;
		vo.exeType = "fall";
		vo.step = 11;
		// onOver turns delays into frames as (int)(delay*60*3/7), so 0.01 gives 0.257 and
		// truncates to 0 frames.
		vo.delay = 0.01f;
		vo.point = new Vector2(1560,930);
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "buble_hide";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "effectMove";
		vo.point = new Vector2 (1500, 930);
		vo.targetPoint = new Vector2 (1500, 930);
		vo.cid = "jq_dust";
		vo.step = 1;
		vo.thingId = PlayerData.getInstance().data.roleId;
		vo.destroyDelay = 3f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 7;
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 8;
		vo.exeType = "ui";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 8;
		vo.exeType = "talk";
		vo.talk_id = "8";
		vo.delay = 0.1f;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 15;
		vo.exeType = "talk";
		vo.talk_id = "9";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 16;
		vo.exeType = "ui";
		vo.isShow = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 17;
		vo.exeType = "showMonster";
		vo.isShow = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 18;
		vo.exeType = "canMove";
		vo.canMove = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 19;
		vo.exeType = "checkTask";
		// While this checkTask (id 19) runs, next also sends hideTaskTishi.
		vo.taskId = 100100001;
		vo.state = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 20;
		vo.exeType = "checkWalk2";
		vo.point = new UnityEngine.Vector2 (1849, 875);
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 21;
		vo.exeType = "showShimu";
		vo.thingId = 1;
		vo.isShow = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 22;
		vo.exeType = "checkTask";
		vo.taskId = 100100004;
		vo.state = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 23;
		vo.exeType = "ui";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 24;
		vo.exeType = "showMonster";
		vo.cid = "801010001";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 25;
		vo.exeType = "showShimu";
		vo.thingId = 2;
		vo.isShow = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 26;
		vo.exeType = "checkWalk";
		vo.point = new UnityEngine.Vector2 (3436, 1046);
		lstExe.Add (vo);

		// showSkip entries carry a step that matches a later id in this list (33, 60, 110, 210);
		// skipTo(210) has extra cleanup for the monsters spawned further down.
		vo = new DramaExeVO ();
		vo.exeType = "showSkip";
		vo.step = 33;
		lstExe.Add (vo);


		vo = new DramaExeVO ();
		vo.exeType = "buble_effect";
		vo.cid = "jq_shocked";
		vo.effectCategory = "effects";
		vo.destroyDelay = 2;
		vo.delay = 0.5f;
		vo.thingId = GlobalVar.player.data.roleId;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 27;
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		vo.dir = 180;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 28;
		vo.exeType = "showShimu";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 29;
		vo.exeType = "fall";
		vo.point = new Vector2(3437,1335);
		vo.step = 7;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 30;
		vo.exeType = "buble_effect";
		vo.cid = "jq_bubble_shake";
		vo.effectCategory = "effects";
		vo.point = new Vector2(90,-80);
		vo.thingId = GlobalVar.player.data.roleId;
		vo.delay = 1;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "buble_hide";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 30;
		vo.exeType = "buble_effect";
		vo.cid = "JPbubbleGRP";
		vo.effectCategory = "sceneEffect";
		vo.point = new Vector2(0,-160);
		vo.thingId = GlobalVar.player.data.roleId;
		lstExe.Add (vo);
		
		vo = new DramaExeVO ();
		vo.id = 31;
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		vo.dir = 180;
		lstExe.Add (vo);
		
		vo = new DramaExeVO ();
		vo.id = 32;
		vo.exeType = "fall";
		vo.point = new Vector2(3105,1337);
		vo.step = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 32;
		vo.exeType = "talk";
		vo.talk_id = "10";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "effectMove";
		vo.point = new Vector2 (3105, 1337);
		vo.targetPoint = new Vector2 (3105, 1337);
		vo.cid = "jq_bubble_pop";
		vo.step = 1;
		vo.rotation = new Vector3(0,0,180);
		vo.destroyDelay = 3f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 32;
		vo.exeType = "buble_hide";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 32;
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		vo.dir = 180;
		lstExe.Add (vo);
		
		vo = new DramaExeVO ();
		vo.id = 32;
		vo.exeType = "fall";
		vo.point = new Vector2(3105,1606);
		vo.step = 11;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 33;
		vo.exeType = "action";
		vo.thingId = GlobalVar.player.data.roleId;
		vo.dir = 180;
		lstExe.Add (vo);
		
		// Sends a transfer to scene 10100 at the fall's landing point (3105,1606) and advances at
		// once without waiting for the transfer.
		vo = new DramaExeVO ();
		vo.id = 33;
		vo.exeType = "sendServer";
		vo.point = new Vector2(3105,1606);
		lstExe.Add (vo);
	

		// Ids 36 to 48 resume past this entry, which is why start draws the map itself for that
		// range.
		vo = new DramaExeVO ();
		vo.id = 33;
		vo.exeType = "drawMap";
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 38;
		vo.exeType = "ui";
		vo.isShow = true;
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 39;
		vo.exeType = "showMonster";
		vo.isShow = true;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 40;
		vo.exeType = "task";
		vo.taskId = 100100004;
		vo.state = 4;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 41;
		vo.exeType = "canMove";
		vo.canMove = true;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 42;
		vo.exeType = "task";
		vo.taskId = 100100005;
		vo.state = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 43;
		vo.exeType = "task";
		vo.taskId = 100100006;
		vo.state = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 43;
		vo.exeType = "checkTask";
		vo.taskId = 100100007;
		vo.state = 3;
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 44;
		vo.exeType = "checkWalk2";
		vo.point = new UnityEngine.Vector2 (884, 2358);
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 45;
		vo.exeType = "talk";
		vo.talk_id = "11";
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 46;
		vo.exeType = "camera";
		vo.point = new Vector2(675,2175);
		vo.step = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 47;
		vo.exeType = "ui";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 48;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (2050, 1850);
		vo.targetPoint = new Vector2 (2050, 1850);
		vo.rotation = new Vector3(0,0,180);
		vo.cid = "dragonBallAni";
		vo.step = 1;
		vo.delay = 0.6f;
		vo.destroyDelay = 6f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		// Waits on the drawn map's own onOver when a DramaExeDrawMap instance exists, and skips
		// straight on otherwise.
		vo = new DramaExeVO ();
		vo.id = 49;
		vo.exeType = "DragonBallHide";
		vo.delay = 1.8f;
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 50;
		vo.exeType = "buble_effect";
		vo.cid = "bodyPower";
		vo.effectCategory = "effects";
		vo.point = new Vector2(0,0);
		vo.thingId = PlayerData.getInstance().data.roleId;
		vo.destroyDelay = 5;
		vo.delay = 2;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 51;
		vo.exeType = "camera";
		vo.point = new Vector2(884,2358);
		vo.step = 4;
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 52;
		vo.exeType = "talk";
		vo.talk_id = "12";
		vo.isShow = true;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 53;
		vo.exeType = "updateTask";
		vo.taskId = 100100007;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 54;
		vo.exeType = "checkTask";
		vo.taskId = 100100008;
		vo.state = 3;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 55;
		vo.exeType = "checkWalk";
		vo.point = new UnityEngine.Vector2 (1154, 2505);
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 56;
		vo.thingId = AssemblyCSharp.PlayerData.getInstance().data.roleId;
		vo.exeType = "action";
		vo.dir = Direction2D.towards[2];
		lstExe.Add (vo);


		vo = new DramaExeVO ();
		vo.exeType = "showSkip";
		vo.step = 60;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 56;
		vo.exeType = "talk";
		vo.talk_id = "13";
		vo.isShow = true;
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 57;
		vo.exeType = "dragonPopup";
		vo.delay = 1;
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 58;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (1300, 2250);
		vo.targetPoint = new Vector2 (1300, 2250);
		vo.rotation = new Vector3(0,0,180);
		vo.cid = "hualong_ballfly";
		vo.step = 1;
		vo.delay = 0.1f;
		vo.destroyDelay = 5f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);


		vo = new DramaExeVO ();
		vo.id = 58;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (1160, 2080);
		vo.targetPoint = new Vector2 (1160, 2080);
		vo.rotation = new Vector3(0,0,180);
		vo.cid = "hualong_disappear_body";
		vo.step = 1;
		vo.delay = 0.1f;
		vo.destroyDelay = 5f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 58;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (1160, 2080);
		vo.targetPoint = new Vector2 (1160, 2080);
		vo.rotation = new Vector3(0,0,180);
		vo.cid = "hualong_disappear_head";
		vo.step = 1;
		vo.delay = 0.1f;
		vo.destroyDelay = 5f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 58;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (1160, 2080);
		vo.targetPoint = new Vector2 (1160, 2080);
		vo.rotation = new Vector3(0,0,180);
		vo.cid = "hualong_disappear_tail";
		vo.step = 1;
		vo.delay = 0.1f;
		vo.destroyDelay = 5f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 58;
		vo.exeType = "buble_effect";
		vo.cid = "bodyPower";
		vo.effectCategory = "effects";
		vo.point = new Vector2(0,0);
		vo.thingId = PlayerData.getInstance().data.roleId;
		vo.destroyDelay = 5;
		vo.delay = 0.5f;
		lstExe.Add (vo);
		
		vo = new DramaExeVO ();
		vo.id = 58;
		vo.exeType = "DragonHide";
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 59;
		vo.exeType = "talk";
		vo.talk_id = "14";
		lstExe.Add (vo);
	
		vo = new DramaExeVO ();
		vo.id = 60;
		vo.exeType = "updateTask";
		vo.taskId = 100100008;
		lstExe.Add (vo);
	

		vo = new DramaExeVO ();
		vo.id = 61;
		vo.exeType = "canMove";
		vo.canMove = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 101;
		vo.exeType = "checkTask";
		vo.taskId = 100100014;
		vo.state = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 102;
		vo.exeType = "canMove";
		vo.canMove = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 102;
		vo.exeType = "ui";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 102;
		vo.exeType = "showMonster";
		vo.thingId = 10010;
		vo.isShow = false;
		lstExe.Add (vo);

		// Id 103 is the step check2 watches for: if play is still here while in scene 10100, the
		// sequence is rebuilt and restarted from 101.
		vo = new DramaExeVO ();
		vo.id = 103;
		vo.exeType = "addUser";
		vo.thingId = 10010;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "showSkip";
		vo.step = 110;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 105;
		vo.exeType = "produce";
		vo.thingId = 10010;
		vo.delay = 0.6f;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 106;
		vo.exeType = "buble_effect";
		vo.cid = "411003003";
		vo.effectCategory = "effects";
		vo.point = new Vector2(0,0);
		vo.thingId = 10010;
		vo.destroyDelay = 3;
		vo.delay = 0.8f;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 107;
		vo.exeType = "action";
		vo.dir = 0;
		vo.thingId = 10010;
		vo.delay = 0.5f;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 108;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (3400, 3880);
		vo.targetPoint = new Vector2 (3400, 3840);
		vo.cid = "jq_shocked";
		vo.step = 1;
		vo.rotation = new Vector3(0,0,180);
		vo.delay = 0.5f;
		vo.destroyDelay = 3f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 109;
		vo.exeType = "talk";
		vo.talk_id = "16";
		vo.delay = 0.5f;
		vo.isShow = false;
		lstExe.Add (vo);

		// A task step neither calls next nor passes onOver, so the queue stays on it until next is
		// called from outside this class.
		vo = new DramaExeVO ();
		vo.id = 110;
		vo.exeType = "task";
		vo.taskId = 100100014;
		vo.npcId = 801020003;
		vo.state = 4;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 111;
		vo.exeType = "removeMonster";
		vo.thingId = 10010;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 112;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (3435, 3890);
		vo.targetPoint = new Vector2 (3435, 3890);
		vo.cid = "chuansong";
		vo.step = 1;
		vo.rotation = new Vector3(45,180,180);
		vo.delay = 1;
		vo.destroyDelay = 5f;
		vo.effectCategory = "sceneEffect";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 113;
		vo.exeType = "talk";
		vo.talk_id = "17";
		vo.delay = 0.1f;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 114;
		vo.exeType = "showMonster";
		vo.isShow = true;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 115;
		vo.exeType = "newbieGuide";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 201;
		vo.exeType = "checkTask";
		vo.taskId = 100100021;
		vo.state = 2;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "ui";
		vo.isShow = false;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 202;
		vo.exeType = "checkWalk";
		vo.point = new UnityEngine.Vector2 (390, 2000);
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "showSkip";
		vo.step = 210;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "speakPop";
		vo.id = 203;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 204;
		vo.exeType = "buble_effect";
		// The Vector3 is assigned to point and converted, so only x and y are kept.
		vo.point = new Vector3(-20,0,0);
		vo.cid = "doubt";
		vo.rotation = new Vector3(0,0,180);
		vo.delay = 3;
		vo.thingId = PlayerData.getInstance().data.roleId;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.exeType = "buble_hide";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 205;
		vo.exeType = "talk";
		vo.talk_id = "18";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 206;
		vo.exeType = "camera";
		vo.point = new Vector2(676,2565);
		vo.step = 10;
		lstExe.Add (vo);

		// Appends the four surrounding monsters (ids 50001 to 50004) here, so they spawn after the
		// camera move at 206 and before monster 50010 at 207.
		generateMonster();

		vo = new DramaExeVO ();
		vo.id = 207;
		vo.exeType = "generateMonster";
		vo.thingId = 50010;
		vo.cid = "600000001";
		vo.dir = 135;
		vo.delay = 1;
		vo.point = new Vector2(675,2565);
		lstExe.Add (vo);

		// For this cid, next also schedules playEffect 20 frames later, which kills the four
		// monsters from generateMonster.
		vo = new DramaExeVO ();
		vo.id = 208;
		vo.exeType = "effectMove";
		vo.point = new Vector2 (675, 2565);
		vo.targetPoint = new Vector2 (675, 2565);
		vo.rotation = new Vector3(25,0,180);
		vo.cid = "411012005";
		vo.step = 1;
		vo.delay = 1;
		vo.destroyDelay = 5f;
		vo.effectCategory = "effects";
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 209;
		vo.exeType = "talk";
		vo.talk_id = "19";
		vo.delay = 0.5f;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 210;
		vo.exeType = "task";
		vo.taskId = 100100021;
		vo.state = 2;
		lstExe.Add (vo);

		// Removes the monster spawned by step 207; removeMonster advances without waiting.
		vo = new DramaExeVO ();
		vo.id = 211;
		vo.exeType = "removeMonster";
		vo.thingId = 50010;
		lstExe.Add (vo);

		vo = new DramaExeVO ();
		vo.id = 212;
		vo.exeType = "camera";
		vo.point = new Vector2(370,2000);
		vo.step = 10;
		lstExe.Add (vo);

		// Last step; the next call to next finds the queue empty and unregisters itself from the
		// timer.
		vo = new DramaExeVO ();
		vo.id = 213;
		vo.exeType = "canMove";
		vo.canMove = true;
		lstExe.Add (vo);
	}

	/// <summary>
	/// Completion callback passed to every waiting executor (the argument is ignored). With no
	/// delay it advances at once; otherwise next is scheduled once after delay*60*3/7 frames, e.g.
	/// 0.5 gives 12.86, so 12 frames, and 1 gives 25 frames.
	/// </summary>
	void onOver(GameObject g)
	{
		// Any exception here, including a null current, is caught and discarded, and no further
		// step is scheduled from this call.
		try {
			if(current.delay == 0)next();
			else FrameTimerManager.getInstance().add((int)(current.delay*60*3f/7f), 1, next);
        } catch (Exception) {
		}
	}

	/// <summary>
	/// Pops the next step and starts it. Branches that call next directly run instantly, branches
	/// that pass onOver wait for their executor, and ui, buble_hide and drawMap call onOver(null)
	/// themselves so their delay still applies. An unknown exeType matches nothing and starts
	/// nothing.
	/// </summary>
	public void next()
	{
		if(lstExe.Count == 0)
		{
			// Also cancels any pending delayed call to next, which matters when it is registered
			// on the timer.
			FrameTimerManager.getInstance().remove(next);
			return;
		}
		DramaExeVO vo = lstExe [0];
		current = vo;
		lstExe.RemoveAt(0);
		currentExe = null;
        // Every step's id is broadcast before it runs, including entries that have no id assigned.
        AppFacade.getInstance().SendNotification("sNewBieStep",current.id);

        if (vo.exeType == "fall") {
			DramaExeFall exe = new DramaExeFall ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "talk") {
            AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk", 0, 2));
            DramaPopup.play (vo.talk_id);
			// The end callback is attached after play has been called on the popup.
			DramaPopup.instance.onPlayEnd = onOver;
			DramaPopup.instance.isShowUI = vo.isShow;
		}else if (vo.exeType == "action") {
			DramaExeAction exe = new DramaExeAction ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "ui") {
			// isShow true sends mode 1 and false sends mode 2 to the main-panel notification.
			if(vo.isShow)
                AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);
			else
                AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
			onOver(null);
		}else if (vo.exeType == "showMonster") {
			DramaExeHideMonster exe = new DramaExeHideMonster ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
			// Advances straight away while the executor keeps its onOver, so the following step
			// starts without waiting for this one.
			next();
		}else if (vo.exeType == "checkWalk") {
			// Stops auto-hunting and any skill being prepared before the walk check starts.
			HookControl.Instance.Stop();
			SkillPrepare.getInstance().stop(false,false);
            AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk", -1, 2));
            DramaExeWalk exe = new DramaExeWalk ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();

		}else if (vo.exeType == "playerPosition") {
			RolePlayer.getInstance().setTitlePoint((int)vo.point.x,(int)vo.point.y);
			next();
		}else if (vo.exeType == "checkWalk2") {
            AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk", -1, 2));
            DramaExeCheckWalk exe = new DramaExeCheckWalk ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "showShimu") {
			DramaExeShuimu exe = new DramaExeShuimu ();
			exe.data = vo;
			exe.start((int)vo.thingId);
			next();
		}else if (vo.exeType == "buble_effect") {
			DramaExeAddEffect exe = new DramaExeAddEffect ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start();
		}else if (vo.exeType == "buble_hide") {
			// Bubble effects are found by the object name "ball", so only the first object with
			// that name is destroyed.
			UnityEngine.Object.Destroy (GameObject.Find("ball"));
			onOver(null);
		}else if (vo.exeType == "dragonPopup") {
			DramaDragonPopup dd = 
				UICreate.create<DramaDragonPopup>(DataUtils.getMainUIGo);
			dd.onOver = onOver;
		}else if (vo.exeType == "drawMap") {
			DramaExeDrawMap exe = new DramaExeDrawMap ();
			exe.start ();
			onOver(null);
		}else if (vo.exeType == "DragonBall") {
			DramaExeDrawMap.instance.show1();
			next();
		}else if (vo.exeType =="DragonBallHide") {
			if(DramaExeDrawMap.instance!=null)
			{
				DramaExeDrawMap.instance.onOver = onOver;
				DramaExeDrawMap.instance.show1();
			}else next();	
		}else if (vo.exeType =="DragonHide") {
			if(DramaExeDrawMap.instance!=null)
				DramaExeDrawMap.instance.destroy();
			next();
		}else if (vo.exeType == "monsterMove") {
			DramaExeMonsterMove exe = new DramaExeMonsterMove ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "checkCollect") {
			DramaExeCheckCollect exe = new DramaExeCheckCollect ();
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "generateMonster") {
			DramaExeGenerateMonster exe = new DramaExeGenerateMonster();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start();
		}else if (vo.exeType == "removeMonster") {
			ThingUtil.removeThing(vo.thingId);
			next();
		}else if (vo.exeType == "task") {
			// The npc id is set on both sides of the menu notification; a zero npcId leaves the
			// current selection unchanged.
			if(vo.npcId!=0)NpcTalkConfig.selectNpcId = vo.npcId;
                AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk", 0, 1));
            if(vo.npcId!=0)NpcTalkConfig.selectNpcId = vo.npcId;
		}else if (vo.exeType == "checkTask") {
			DramaExeCheckTask exe = new DramaExeCheckTask ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
			if(vo.id == 19)
				AppFacade.getInstance().SendNotification("hideTaskTishi",true);
        }else if (vo.exeType == "produce") {
            DramaExeProduce exe = new DramaExeProduce();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "speakPop") {
			DramaExePop exe = new DramaExePop ();
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "showSkip") {
			DramaExeShowSkip exe = new DramaExeShowSkip ();
			exe.data = vo;
			exe.start ();
			next();
		}else if (vo.exeType == "addUser") {
			DramaExeAddUser exe = new DramaExeAddUser ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if (vo.exeType == "newbieGuide") {
			DramaControl.getInstance().canMove = true;
			next();

		}else if (vo.exeType == "updateTask") {
			DramaControl.getInstance().canMove = true;
            AppFacade.getInstance().SendNotification("dramaTaskFinish",vo.taskId);
			next();
		}else if (vo.exeType == "sendServer") {
			BaseVo bvo = new BaseVo();
			bvo.sceneId = 10100;
			bvo.posX = (int)vo.point.x;
			bvo.posY = (int)vo.point.y;
			// Sets the map-instance flag before sending the transfer notification, and continues
			// without waiting for the transfer to finish.
			WorldMapUtil.MAPINSTANCE = true;
            AppFacade.getInstance().SendNotification("sTransferNewBie",bvo);

            next();

		}else if (vo.exeType == "canMove") {
			DramaControl.getInstance().canMove = vo.canMove;
			next();
		}else if (vo.exeType == "effectMove") {
			DramaExeEffectMove exe = new DramaExeEffectMove ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
			// Only the 411012005 effect (step 208) schedules the monster kill, once, 20 frames
			// after the effect starts.
			if(vo.cid == "411012005")FrameTimerManager.getInstance().add(20, 1,playEffect);
		}else if (vo.exeType == "camera") {
			DramaExeCamera exe = new DramaExeCamera ();
			exe.data = vo;
			exe.onOver = onOver;
			exe.start ();
		}else if(vo.exeType == "initFallPosition"){
			// Places the player at x 1560 before the fall. Data, current point and avatar
			// transform are all set, with slightly different y values (5 and 10).
			GlobalVar.player.data.px = 1560;
			GlobalVar.player.data.py = 5;
			GlobalVar.player._currentPoint = new Vector2(1560,10);
			GlobalVar.player.avatar.transform.localPosition = new Vector3(1560,5,200);
			// Re-registers check instead of calling next, so the following step runs only once
			// loading has ended and the avatar exists.
			FrameTimerManager.getInstance().add(1, 0, check);
		}

	}

	/// <summary>
	/// Appends one generateMonster entry per corner of the rectangle x 465 to 915, y 2415 to 2715;
	/// each corner's direction comes from the matching index in dirList. For example, i=2 gives
	/// thingId 50003 at (915,2715) facing -135. The z of each Vector3 is dropped when it is stored
	/// in point.
	/// </summary>
	private void generateMonster()
	{
		List<Vector3> vecList = new List<Vector3>()
		{
			new Vector3(465,2415,0),
			new Vector3(465,2715,0),
			new Vector3(915,2715,0),
			new Vector3(915,2415,0),
		};

		List<int> dirList = new List<int> ()
		{
			45,-45,-135,135
		};

		for(int i=0;i<vecList.Count;i++)
		{
			DramaExeVO vo = new DramaExeVO ();
			vo.exeType = "generateMonster";
			vo.thingId = 50001+i;
			vo.cid = "500000012";
			vo.dir = dirList[i];
			vo.point = vecList[i];
			lstExe.Add (vo);
		}
	}

	/// <summary>
	/// Kills the four generated monsters 50001 to 50004 on behalf of the player. Each is flagged
	/// dead, typed as a monster and given an attack with the player as attacker.
	/// </summary>
	private void playEffect()
	{
		Vector2 p = GlobalVar.player._currentPoint;
		// The player's point is swapped to (727,2642) for the loop and restored afterwards, so
		// attacked sees the player at that spot.
		GlobalVar.player._currentPoint = new Vector2(727,2642);

		for(int i=0;i<4;i++)
		{
			AnimalPlayer enemy = ThingUtil.getThingById(50001+i)  as AnimalPlayer;
			ProtoFightInfo info = new ProtoFightInfo();
			info.type = 1;
			enemy.isDead = true;
			enemy.data.kind = AnKind.MONSTER;
			enemy.actionState = ActionState.DEAD;
			AttackVO vo = new AttackVO ();
			vo.attackPlayer = GlobalVar.player;
			enemy.attacked (vo);
		}
		GlobalVar.player._currentPoint = p;
	}

	/// <summary>
	/// Polled on the timer; it advances only once the loading screen is hidden and the player
	/// avatar exists.
	/// </summary>
	void check()
	{
		if(!LoadingScreen.isShow && GlobalVar.player.avatar!=null)
		{
			FrameTimerManager.getInstance().remove(check);
			next();
		}
	}

	void check2()
	{
		// Restarts the block from 101 when play sits on step 103 in scene 10100. It disposes the
		// running executor, rebuilds the queue through start, unlocks movement, shows the panels,
		// reports task 100100008 as finished and shows the monsters again.
		if(PlayerData.getInstance().data.sceneId == 10100 && current!=null && current.id == 103)
		{
			if(currentExe!=null)currentExe.dispose();
			isInited = false;
			// start re-registers check, and also check2 while the scene is still 10100.
			start(101);
			DramaControl.getInstance().canMove = true;
			AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);

			AppFacade.getInstance().SendNotification("dramaTaskFinish",100100008);
			DramaExeHideMonster exe = new DramaExeHideMonster ();
			DramaExeVO vo = new DramaExeVO ();
			vo.isShow = true;
			exe.data = vo;
			exe.start ();
		}
		if(PlayerData.getInstance().data.sceneId != 10100)
		{
			FrameTimerManager.getInstance().remove(check2);
		}
	}

	/// <summary>
	/// Drops queued steps whose id is below step, stopping at the first entry with an id of at
	/// least step, then tears down what is running. It does not call next itself.
	/// </summary>
	public void skipTo(int step)
	{
		// Assumes an entry with id of at least step remains; the loop reads lstExe[0] without
		// checking the count.
		while(lstExe[0].id < step)
		{
			lstExe.RemoveAt(0);
		}
		// Skipping to 210 passes over the monster fight, so the four generated monsters are
		// removed, the pending kill effect is cancelled and movement is re-enabled.
		if(step == 210)
		{
			for(int i=0;i<4;i++)
				ThingUtil.removeThing(50001+i);
			FrameTimerManager.getInstance().remove(playEffect);
			DramaControl.getInstance().canMove = true;
		}
		// An open npc talk popup is closed in place of disposing currentExe; only one of the two
		// is torn down.
		if(NpcTalkPopup.instance!=null)
			NpcTalkPopup.instance.destroy();
		else if(currentExe!=null){
			currentExe.dispose();
		}
		if(DramaExeDrawMap.instance!=null)DramaExeDrawMap.instance.destroy();
		UnityEngine.Object.Destroy (GameObject.Find("ball"));
	}

	/// <summary>
	/// Lazily creates the single shared instance on first use.
	/// </summary>
	public static DramaControl2 getInstance()
	{
		if(instance == null)instance = new DramaControl2();
		return instance;
	}

	/// <summary>
	/// Empties the queue and drops the shared instance along with the drawn-map instance, so the
	/// next getInstance starts from a fresh object.
	/// </summary>
	public static void clear()
	{
		if(instance!=null)
		{
			instance.lstExe.Clear();
			instance = null;
		}
		if(DramaExeDrawMap.instance!=null)
			DramaExeDrawMap.instance = null;
	}

}
