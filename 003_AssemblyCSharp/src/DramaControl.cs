/*
 * Runs a scripted sequence kept as a queue of DramaExeVO steps. next takes the head step and
 * starts whatever its exeType selects. Many handlers call back into onOver, which waits out the
 * step's delay before calling next again, while some call next directly and skip that wait. The
 * first onOver also hides main UI panels and swaps in placeholder player values that finish
 * restores. An empty queue leads to exit.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class DramaControl {
	/// <summary>
	/// Singleton reference; getInstance creates it lazily and clear drops it so the next call
	/// starts from fresh fields.
	/// </summary>
	public static DramaControl instance;
	/// <summary>
	/// Public flags read outside this class; finish resets canMove to true, the canMove step copies
	/// it and checkBlood sets canSkill.
	/// </summary>
	public bool canMove=true;
	public bool canSkill=true;
	/// <summary>
	/// Pending steps, consumed from index 0; current is the step last taken, whose delay onOver
	/// uses.
	/// </summary>
	List<DramaExeVO> lstExe;
	DramaExeVO current;
	UnityEngine.GameObject topRightPanel, leftArrows, task, fuben, team, team_bg, chatwindow;
	string cloth,cloth_src,weapon,weapon_src;
	string nickName;
	int lvl,fighting;
	bool isChange=false;
	bool isInitUI=false;
	public void start(){
		lstExe=new List<DramaExeVO>();
	}

	void onOver(GameObject g){
		// The delay is converted to a timer count: a delay of 7 gives (int)(7*60*3/7) = 180, and a
		// delay of 1 gives 25.
		if(current.delay==0) next();
				else FrameTimerManager.getInstance().add((int)(current.delay*60*3/7),1,next);
		// initUI runs after next, so with zero delay a run of steps that finish at once can start
		// before the UI is hidden; isInitUI limits it to one run.
		if(!isInitUI)initUI();
	}

	void next(){
		if(lstExe.Count == 0){
			exit();
		}else{
			DramaExeVO d=lstExe[0];
			current=d;
			lstExe.RemoveAt(0);
			if(d.stageId!=0)sendPhp(d.stageId);
			if(d.exeType == "black_screen"){
				DramaExeBlackScreen s = new DramaExeBlackScreen();
				s.data = d;
				s.start();
				s.onOver = onOver;
			}else if(d.exeType == "fall"){
				var ds = new DramaExeFall();
				ds.data = d;
				ds.onOver = onOver;
				ds.start();
				ShakeUtil.endShake();
			}else if(d.exeType == "checkCloud"){
				DramaExeCheckCloud cc = new DramaExeCheckCloud();
				cc.data = d;
				cc.onOver = onOver;
				cc.start();
			}else if(d.exeType == "diagram"){
				DramaExeDiagram s = new DramaExeDiagram();
				s.start();
				s.onOver=onOver;
			}else if(d.exeType == "talk"){
				DramaPopup.play(d.talk_id);
				DramaPopup.instance.onPlayEnd = onOver;
				DramaPopup.instance.isShowUI=d.isShow;
			}else if(d.exeType == "action"){
				DramaExeAction s = new DramaExeAction();
				s.data = d;
				s.onOver = onOver;
				s.start();
				// For thing 1002 the action also sets fighting to 999999, hides the gun child and
				// destroys the object named aerobat.
				if(d.thingId==1002){
					LoadingScreen.isChangeScene = true;
					PlayerData.getInstance().data.fighting=999999;
					AppFacade.getInstance().SendNotification("refreshRoleData");
					UnityEngine.GameObject g=ThingUtil.getThingById (d.thingId).avatar.transform.FindChild("506010001@gun").gameObject;
					g.SetActive(false);
					UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("aerobat"));
					LoadingScreen.isChangeScene = false;
					ShakeUtil.endShake();
				}
				if(d.sound != null){AudioManager.playBeginMusic(d.sound, AudioUtil.LEVEL_WINDOW);}
			}else if(d.exeType == "ui"){
				// isShow sends hideAllMainPanel with argument 1, otherwise 2; the step then
				// continues through onOver, so its delay applies.
				if(d.isShow){AppFacade.getInstance().SendNotification("hideAllMainPanel",1);}
				else {AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);}
				onOver(null);
			}else if(d.exeType == "sendServer"){
				// Requests a move to scene 60100 at the step's point and goes straight on without
				// waiting.
				BaseVo vo = new BaseVo();
				vo.sceneId = 60100;
				vo.posX = (int)d.point.x;
				vo.posY = (int)d.point.y;
				WorldMapUtil.MAPINSTANCE = true;
				AppFacade.getInstance().SendNotification("sTransferNewBie", vo);
				next();
			}else if(d.exeType == "showMonster"){
				DramaExeHideMonster s = new DramaExeHideMonster();
				s.data = d;
				s.onOver = onOver;
				// Thing 1002, when present, is shown or hidden directly with a fixed title point
				// per state; any other id runs DramaExeHideMonster. Either way the queue advances
				// through onOver without waiting for the step.
				if(d.id==1002 && ThingUtil.getThingById (d.id)!=null ){
					ThingUtil.getThingById (d.id).avatar.SetActive(d.isShow);
					if(d.isShow)ThingUtil.getThingById (d.id).setTitlePoint(4402,1034);else ThingUtil.getThingById (d.id).setTitlePoint(3915,1232);
				}else{
					s.start();
				}
				onOver(null);
			}else if(d.exeType == "checkWalk"){
				DramaExeWalk s = new DramaExeWalk();
				s.data = d;
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "checkWalk2"){
				DramaExeCheckWalk s = new DramaExeCheckWalk();
				s.data = d;
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "showShimu"){
				DramaExeShuimu s = new DramaExeShuimu();
				s.start((int)d.thingId);
				next();
			}else if(d.exeType == "buble_effect"){
				DramaExeAddEffect s = new DramaExeAddEffect();
				s.data = d;
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "buble_hide"){
				if(d.cid!=null)UnityEngine.Object.Destroy(GameObject.Find(d.cid));
				else UnityEngine.Object.Destroy(GameObject.Find("ball"));
				onOver(null);
			}else if(d.exeType == "drawMap"){
				DramaExeDrawMap s = new DramaExeDrawMap();
				s.start();
				onOver(null);
			}else if(d.exeType == "DragonBall"){
				next();
			}else if(d.exeType == "DragonBallHide"){
				// These two act on DramaExeDrawMap.instance instead of a new step object.
				DramaExeDrawMap.instance.show1();
				onOver(null);
			}else if(d.exeType == "DragonHide"){
				DramaExeDrawMap.instance.destroy();
				next();
			}else if(d.exeType == "task"){
				AppFacade.getInstance().SendNotification("sDeliverTask", d.talk_id);
				onOver(null);
			}else if(d.exeType == "monsterMove"){
				DramaExeMonsterMove s = new DramaExeMonsterMove();
				s.data = d;
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "playerPosition"){
				// Moves the player, or the thing with a non-zero thingId, to the step's point; dir
				// applies only if non-zero and scale only if not the zero vector.
				GlobalVar.player.stopWalking();
				ThingPlayer t=GlobalVar.player;
				if(d.thingId!=0)t=ThingUtil.getThingById(d.thingId);
				t.data.px=(int)d.point.x;
				t.data.py=(int)d.point.y;
				if(d.dir!=0)t.direction=d.dir;
				if(t.avatar!=null){
					t._currentPoint= new Vector2((int)d.point.x,(int)d.point.y);
					t.avatar.transform.localPosition=new Vector3(d.point.x,d.point.y,d.point.z);
					t.avatar.animation.cullingType = AnimationCullingType.AlwaysAnimate;
					if(d.scale!=Vector3.zero){
						t.avatar.transform.localScale=d.scale;
					}
				}
				next();
			}else if(d.exeType == "effectMove"){
				DramaExeEffectMove s = new DramaExeEffectMove();
				s.data = d;
				s.onOver = onOver;
				s.start();
				if(d.cid=="monkey_show"){ShakeUtil.beginShake(5,3);}
			}else if(d.exeType == "scale"){
				DramaExeScale s = new DramaExeScale();
				s.data = d;
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "generateMonster"){
				DramaExeGenerateMonster s = new DramaExeGenerateMonster();
				s.data = d;
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "fly"){
				next();
			}else if(d.exeType == "kill"){
				DramaExeKill s = new DramaExeKill();
				s.data = d;
				s.start();
				s.onOver = onOver;
				ArrowControl.getInstance().skill1();
			}else if(d.exeType == "kill2"){
				DramaExeKill s = new DramaExeKill();
				s.data = d;
				s.start();
				s.onOver = onOver;
				ArrowControl.getInstance().skill2();
			}else if(d.exeType == "server_step"){
				AppFacade.getInstance().SendNotification("sFubenNewbie", d.step);
				next();
			}else if(d.exeType == "route"){
				// Constructing it makes it the shared instance, so a later skillList step reaches
				// this same object through getInstance and removes its arrow.
				DramaCheckRoute s = new DramaCheckRoute();
				s.data = d;
				s.start();
				s.onOver=onOver;
			}else if(d.exeType == "mask"){
				DramaExeMask s=new DramaExeMask();
				s.data = d;
				s.onOver = onOver;
				s.start();
				// Step 1 also shows an image alert and pushes a task update with type 3, state 3
				// and id 1.
				if(d.step==1){
					DramaExeImageAlert alert=new DramaExeImageAlert();
					alert.start();
					TaskUpdateVO vo = new TaskUpdateVO(0,0,0);
					vo.updateType=3;
					vo.state=3;
					vo.id=1;
					TaskControl.getInstance().update(vo);
				}
			}else if(d.exeType == "skill"){
				initSkill();
				onOver(null);
			}else if(d.exeType == "checkBlood"){
				DramaExeCheckBlood s = new DramaExeCheckBlood();
				s.data = d;
				s.onOver = onOver;
				s.start();
				canSkill=true;
			}else if(d.exeType == "removeMonster"){
				ThingUtil.removeThing(d.thingId);
				onOver(null);
			}else if(d.exeType == "intoSceneEffect"){
				DramaExeIntoSceneEffect s = new DramaExeIntoSceneEffect();
				s.onOver = onOver;
				s.start();
			}else if(d.exeType == "cloud"){
				DramaExeCloud s = new DramaExeCloud();
				s.data = d;
				s.start();
				next();
			}else if(d.exeType == "skillList"){
				DramaCheckRoute.getInstance().end();
				initSkill();
				next();
			}else if(d.exeType == "loadCloud"){
				DramaExeLoadCloud s =new DramaExeLoadCloud();
				s.data=d;
				s.onOver=onOver;
				s.start();
			}else if(d.exeType == "camera"){
				DramaExeCamera s =new DramaExeCamera();
				s.data=d;
				s.onOver=onOver;
				s.start();
			}else if(d.exeType == "canMove"){
				canMove=d.canMove;
				next();
			}else{
				// Unknown types wait delay*60 instead of onOver's scaling, so a delay of 2 gives
				// 120, and then continue.
				FrameTimerManager.getInstance().add((int)(current.delay*60),1,next);
			}
		}
	}

	/// <summary>
	/// Undoes the sequence's changes to UI, skill slots and player values; it needs initUI to have
	/// run, since it uses what initUI stored.
	/// </summary>
	public void finish(){
		uiVisible(true);
		canMove=true;
		SkillConst.BASIC_SKILL[1]=SkillConst.BASIC_SKILL[2]=410000001;
		PlayerConnect.sMainSkillList();
		AppFacade.getInstance().SendNotification("sTaskList");
		PlayerData.getInstance().data.nickname=nickName;
		PlayerData.getInstance().data.lvl=lvl;
		PlayerData.getInstance().data.fighting=fighting;
		LoadingScreen.isChangeScene = true;
		AppFacade.getInstance().SendNotification("refreshRoleData");
		AppFacade.getInstance().SendNotification ("contractUpdate",0);
	}
	void exit(){
		// Pushes a task update with type 2 and id 1, cancels any next still queued on the timer,
		// and schedules changeBody after a count of 10.
		TaskUpdateVO vo = new TaskUpdateVO(0,0,0);
		vo.updateType=2;
		vo.id=1;
		TaskControl.getInstance().update(vo);
		FrameTimerManager.getInstance().remove(next);
		AppFacade.getInstance().SendNotification("sExitNewbie");
		FrameTimerManager.getInstance().add(10, 1, 
		                                    changeBody);
	}

	void sendPhp(int stage){
		// Reports the stage together with the user, server sign, channel and market values from
		// ServerConfig; the loaded text goes to onComplete.
		string url = "http://" + ServerConfig.center_server + "/hhsy/center/api.php?r=regstat/noviceInstance&role_id="+ServerConfig.userID +
									"&stage="+stage+ "&server=" + ServerConfig.sign +
									"&channel=" + ServerConfig.channel +
									"&package="+ServerConfig.market;
		LoadManager.getInstance().LoadTxt (url, onComplete);
	}
	protected void onComplete(LoadParam p)
	{
	}


	public void changeBody()
	{
		try {
			// The first call dresses the player in gender-specific clothing and a weapon at
			// intensify level 20; the next call removes both entries and rebuilds the avatar at
			// scale 100.
			if(!isChange)
			{

				PlayerData.getInstance().data.equipList[ToolUtil.PART_CLOTH]=new EquipVO();
				// isChange is set before the equipment is filled in, so if a later line throws,
				// the next call still takes the removal branch.
				isChange=true;
				if(PlayerData.getInstance().data.gender==1)
				{
					PlayerData.getInstance().data.equipList[ToolUtil.PART_CLOTH].id="100021006";
					PlayerData.getInstance().data.equipList[ToolUtil.PART_CLOTH].srcCid="10005";
					PlayerData.getInstance().data.equipList[ToolUtil.PART_WEAPON]=MoreUtil.equip("100111006") as EquipVO;
				}
				else
				{
					PlayerData.getInstance().data.equipList[ToolUtil.PART_CLOTH].id="100022006";
					PlayerData.getInstance().data.equipList[ToolUtil.PART_CLOTH].srcCid="20005";
					PlayerData.getInstance().data.equipList[ToolUtil.PART_WEAPON]=MoreUtil.equip("100112006") as EquipVO;
				}
				PlayerData.getInstance().data.equipList[ToolUtil.PART_WEAPON].intensifyLevel=20;
			}
			else
			{
				PlayerData.getInstance().data.equipList.Remove(ToolUtil.PART_CLOTH);
				PlayerData.getInstance().data.equipList.Remove(ToolUtil.PART_WEAPON);
				if(GlobalVar.player.avatar!=null){
					GlobalVar.player.avatar.transform.localScale=new Vector3(100,100,100);
					GlobalVar.player.changeBody();
				}
			}
		} catch (System.Exception ex) {
			NGUIDebug.Log(ex.StackTrace);
		}
	}

	void initUI(){
		// Caches the UI objects that uiVisible toggles, then saves the player's nickname, level
		// and fighting value before replacing the name and setting level 99.
		topRightPanel=DataUtils.getTopRightGo;
		team=GameObject.Find ("team");
		team_bg=GameObject.Find ("team_bg");
		leftArrows=GameObject.Find ("leftArrows");
		chatwindow=DataUtils.getChatGo;
		fuben=DataUtils.getFubenAndTeamGo;
		uiVisible(false);
		isInitUI=true;
		nickName=PlayerData.getInstance().data.nickname;
		lvl=PlayerData.getInstance().data.lvl;
		fighting=PlayerData.getInstance().data.fighting;
		PlayerData.getInstance().data.nickname=LanUtil.getValue(107583);
		PlayerData.getInstance().data.lvl=99;
	}

	void initSkill(){
		List<int> lstSkill=new List<int>();
		// Points basic skill slots 1 and 2 at 413000001 and hands five skill ids to the icon
		// panel; finish later sets those slots to 410000001.
		SkillConst.BASIC_SKILL[1]=SkillConst.BASIC_SKILL[2]=413000001;
		lstSkill.Add(413000001);
		lstSkill.Add(413002001);
		lstSkill.Add(413012001);
		lstSkill.Add(413012002);
		lstSkill.Add(413012004);
		SkillIconPanel.getInstance().setSkillData(lstSkill);
	}

	void generateMonster(){
		List<Vector3> pL=new List<Vector3>();
		pL.Add(new Vector3(405,2407,0));
		pL.Add(new Vector3(640,2657,0));
		pL.Add(new Vector3(1182,2676,0));
		pL.Add(new Vector3(1323,2314,0));
		List<int> rL=new List<int>();
		rL.Add(45);
		rL.Add(-45);
		rL.Add(-150);
		rL.Add(135);
		// Positions and rotations are paired by index, so both lists must be the same length; for
		// example, i = 2 adds thingId 50003 at (1182,2676,0) with dir -150.
		for (int i = 0; i < pL.Count; i++) {
			var s=new DramaExeVO();
			s.exeType = "generateMonster";
			s.thingId=50001+i;
			s.cid="506010004";
			s.dir=rL[i];
			s.point=pL[i];
			lstExe.Add(s);
		}
	}


	void uiVisible(bool b){
		topRightPanel.SetActive(b);
		leftArrows.SetActive(b);
		team.SetActive(b);
		team_bg.SetActive(b);
		fuben.SetActive(b);
	}

	public static void clear(){
		// Only the static reference is dropped; a later getInstance builds a new object whose
		// queue is null until start is called.
		instance=null;
	}
	public static DramaControl getInstance(){
		if (instance == null) {instance = new DramaControl();}
		return instance;
	}
}
