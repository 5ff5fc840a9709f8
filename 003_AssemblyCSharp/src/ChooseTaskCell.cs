/*
 * Shows one trial task as a card. createChildren lays out fixed sprites, labels and four hidden
 * buttons. setData fills them from a ProtoTrialTask and the "trial" config, and the task status
 * decides which buttons are visible. A click sends a task notification chosen by the clicked
 * object's name, then polls check until the local task state no longer matches the cell's status.
 * At that point fresh trial info is requested, so the window can call setData again.
 */
using System;
using AssemblyCSharp;
using PureMVC.Interfaces;
using Proto;
using UnityEngine;

public class ChooseTaskCell : ListCell
{	
	private UIAtlasSimpleBg type;
	private UILabel lblDesc;
	private UISprite bg;
	private ToolImage award;
	private UILabel lblExp;
	private UILabel lblCopper;
	private UISprite btnFinish;//--一键完成
	private UISprite btnAbandon;//--放弃任务
	private Button btnAccept;//--接受任务
	private Button btnSubmit;
	private SimpleBg bossBg;
	/// <summary>
	/// Read in setData from the config; it picks the boss image and level sprite and indexes the
	/// message table in onExe.
	/// </summary>
	private int trialLvl;

	protected override void createChildren ()
	{		
		UICreate.createUISprite(gameObject,"defaultBaseboard8",0,0).SetDimensions(285,350);
		UICreate.createUISprite(gameObject,"titleBg2",0,140).SetDimensions(211,32);
		UICreate.createUISprite(gameObject,"money_1",41,-96);
		UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("loopTask","bg2","uiatlas"),23,140).depth = 1;	
		UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("loopTask","exp","uiatlas"),-100,-96).depth = 1;
		var r1 = UICreate.createUISprite(gameObject,"cutoffRule2",0,-75);r1.depth = 1;
		r1.SetDimensions(249,7);
		// The atlas name is the object's name with "cell" replaced by "lvl", so "cell2" loads
		// "lvl2"; setData later overwrites the sprite with "lvl" plus the trial level.
		type = UICreate.createUIAtlasSimpleBg(gameObject,UrlManager.ModuleAtlasPath("loopTask",gameObject.name.Replace("cell","lvl"),"uiatlas"),-41,140);type.depth = 1;
		lblDesc = UICreate.createNormalLabel(gameObject,"",-100,-10,210,60,20);
		lblDesc.color = Color.green;
		BoxCollider collider2 = lblDesc.gameObject.AddComponent<BoxCollider>();
		collider2.center = new Vector3(100,-25,0);
		collider2.size = new Vector3(200,50,1);
		UIEventListener.Get(lblDesc.gameObject).onClick = onClick;//-链接
		UICreate.createNormalLabel(gameObject,LanUtil.getValue("100137"),-121,-51,100,30,20);//--经验
		lblExp = UICreate.createNormalLabel(gameObject,"",-77,-88,100,30,20);//--经验值
		lblCopper = UICreate.createNormalLabel(gameObject,"",57,-88,100,30,20);//--铜钱
		btnFinish = UICreate.createUISprite(gameObject,"Button_defaultImage",-81,-136); btnFinish.SetDimensions(100,44);btnFinish.depth = 1;
		btnAbandon = UICreate.createUISprite(gameObject,"Button_defaultImage",79,-136); btnAbandon.SetDimensions(100,44);btnAbandon.depth = 1;
		// onExe dispatches on the names "fastFinish", "abandon", "accept" and "finish", so
		// renaming any of them silently disables that action.
		var label = UICreate.createNormalLabel(btnFinish.gameObject,LanUtil.getValue("100138"),-40,8,100,30,20); label.name = "fastFinish";//--一键完成
		collider2 = label.gameObject.AddComponent<BoxCollider>();
		collider2.center = new Vector3(40,-4,0);
		collider2.size = new Vector3(85,50,0);
		UIEventListener.Get(label.gameObject).onClick = onExe;
		label = UICreate.createNormalLabel(btnAbandon.gameObject,LanUtil.getValue("100139"),-40,8,100,30,20);label.name = "abandon";//--放弃
		collider2 = label.gameObject.AddComponent<BoxCollider>();
		collider2.center = new Vector3(40,-4,0);
		collider2.size = new Vector3(85,50,0);
		UIEventListener.Get(label.gameObject).onClick = onExe;
		//--按钮
		btnAccept = UICreate.createButton(gameObject,LanUtil.getValue("100140"),0,-135,104,55,24);btnAccept.name = "accept";
		btnAccept.onClick = onExe;btnAccept.gameObject.SetActive(false);
		btnSubmit = UICreate.createButton(gameObject,LanUtil.getValue("100105"),0,-135,125,55,24);btnSubmit.name = "finish";
		btnSubmit.onClick = onExe;btnSubmit.gameObject.SetActive(false);
		btnAccept.gameObject.SetActive(false);
		btnFinish.gameObject.SetActive(false);
		btnAbandon.gameObject.SetActive(false);
	}

	protected override void setData(object obj){		
		Proto.ProtoTrialTask vo = obj as Proto.ProtoTrialTask;
		object json = ConfigManager.getInstance().getMiniJson("trial");
		trialLvl = JsonUtil.getInt(json,vo.task_id+".trial_lvl");
		// The boss image is created only once, from the first task's level; later level changes
		// only swap its Url.
		if(bossBg == null)
			bossBg = UICreate.createSimpleBg(gameObject,UrlManager.GetImagesPath("trial/boss_"+trialLvl+".png"),0,56,0,0);
		// Reloads the sprite and the boss image only when the level changes, for example from lvl1
		// to lvl3.
		if(type.spriteName != "lvl"+trialLvl)
		{
			type.spriteName = "lvl"+trialLvl;
			bossBg.Url = UrlManager.GetImagesPath("trial/boss_"+trialLvl+".png");
		}
		// The config's "after_accept" description goes through TaskTrackVO, and every "$" becomes
		// final_value.
		lblDesc.text = new TaskTrackVO(JsonUtil.getString(json,vo.task_id+".after_accept.desc")).trackText.Replace("$",vo.final_value.ToString());
		lblExp.text = vo.award_exp.ToString();
		lblCopper.text = (vo.money.copper + vo.money.bind_copper).ToString();	
		// Status 2 shows accept, 3 shows fast finish and abandon, and 4 shows submit; any other
		// status leaves all four hidden.
		btnAccept.gameObject.SetActive(vo.status == 2);
		btnSubmit.gameObject.SetActive(vo.status == 4);
		btnFinish.gameObject.SetActive(vo.status == 3);
		btnAbandon.gameObject.SetActive(vo.status == 3);
		
	}

	
	private void onClick(GameObject go){
		WorldMapUtil.endPoint = new AutoRouteVO(){sceneId = 40103,thingId = 506003505,absolute = new Vector2(3582,1630),action = RolePlayer.FIGHT};
		WorldMapUtil.moveTo(WorldMapUtil.endPoint);
	}

	private void onExe(GameObject go){
		if(go.name == "fastFinish")//--一键完成
		{
			bool b = true;
			// The confirmation popup appears when the "TrialTask" entry is missing or false; only
			// a stored true goes straight to onConfirm.
			if(!NoMoreTipsWindow.tipsDic2.TryGetValue("TrialTask",out b) || !b) 
			{
				NoMoreTipsWindow.boxShow = true;
				// trialLvl indexes a four-entry table, so it must be 0 to 3; level 2 formats 7
				// into the message.
				NoMoreTipsWindow.showPopup("TrialTask",string.Format(LanUtil.getValue("100141"),new int[]{0,5,7,10}[trialLvl]),onConfirm,null,LanUtil.getValue("101300"),LanUtil.getValue("100142"));
			}
			else
			{
				onConfirm();
			}
		}
		if(go.name == "accept")//--接受任务
		{
			AppFacade.getInstance().SendNotification("sAcceptTask",(data as ProtoTrialTask).task_id);
		}		
		if(go.name == "finish")
			AppFacade.getInstance().SendNotification("sDeliverTask",(data as ProtoTrialTask).task_id);
		if(go.name == "abandon")//--放弃任务
		    AppFacade.getInstance().SendNotification("sAbandonTask",(data as ProtoTrialTask).task_id);
		// Every click starts polling check after 0.5 s, then every 0.1 s, until check cancels it.
		InvokeRepeating("check",0.5f,0.1f);		
	}

	private void onConfirm()
	{
		AppFacade.getInstance().SendNotification("sFastFinish",(data as ProtoTrialTask).task_id);//--一键完成
	}

	public void setEnable(bool b){
		if(btnAccept != null) btnAccept.enable = b;
	}

	private void check()
	{
		ProtoTrialTask ptt = data as ProtoTrialTask;
		TaskVO tv = TaskControl.getInstance().getTaskVO(ptt.task_id);
		// A missing task, or a state that differs from the cell's status, ends the wait: asking
		// for trial info refreshes the window, and CancelInvoke stops all pending invokes on this
		// cell.
		if(tv == null || tv.state != ptt.status)
		{
			AppFacade.getInstance().SendNotification("sTrialTaskInfo");
			CancelInvoke();
		}
	}

}
