/*
 * Sworn-mission tab showing three shared mission rows and a score bar with three reward chests for
 * the sworn group. init sends sOpenSwornMissionPanel, or returnSwornPanel if the player has no
 * bond, and builds the widgets only once. The data arrives through setData. setUIData is called
 * from both paths, and its guard on isCreate and data means whichever comes last fills the view.
 * Chest thresholds scale with group size: chest i is reached at (i+1) × name_list.Count points out
 * of 3 × name_list.Count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class SwornMissionPanel : MonoBehaviour,ITabbed{
	private bool isCreate = false;
	public List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	private List<Mission> missionList = new List<Mission>();
	private List<UIAtlasSimpleBg> chestList = new List<UIAtlasSimpleBg>();
	private List<UILabel> chestLabelList = new List<UILabel>();
	private List<UIEffect> effectList = new List<UIEffect>();
	private Proto50101707 data;
	private ProgressBar bar;
	private UIAtlasSimpleBg triangle;

	public void init(){
		// The notification goes out on every call, before the build-once check.
		if (SwornUtil.isSworned)
			AppFacade.getInstance().SendNotification("sOpenSwornMissionPanel");
		else 
			AppFacade.getInstance().SendNotification("returnSwornPanel");
		if (isCreate)
			return;
		
		if (!isCreate) {
			createChildren ();
			isCreate = true;
			setUIData();
		}
	}
	
	protected void createChildren(){
		UISprite bg = UICreate.createUISprite (gameObject, "defaultBaseboard3", 461, -176);
		bg.SetDimensions (924, 330);
		
		UIAtlasSimpleBg plusBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("sworn", "plus_scroe", "uiatlas"), 123, -394);
		cleanList.Add (plusBg);
		
		UIAtlasSimpleBg ruleBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("sworn", "rule", "uiatlas"), 879, -412);
		ruleBg.depth = 1;
		cleanList.Add (ruleBg);
		BoxCollider box = ruleBg.gameObject.AddComponent<BoxCollider>();
		box.size = new Vector3 (ruleBg.width, ruleBg.height);
		UIEventListener.Get(box.gameObject).onClick = delegate(GameObject go) {
			TipsPanel.getInstance().ShowWindow(LanUtil.getValue(110731), LanUtil.getValue(110733), 410, 280, 20, 0, 0, true);
		};
		
		bar = UICreate.createProgressBar(gameObject);
		bar.name = "bar";
		bar.setLocation(243, -396);
		bar.setSize(478, 25);
		bar.setDepth(2);
		bar.styleName = "ProgressBarGreen";
		bar.setLabelPosition(new Vector3(518, 0));
		bar.setText("");
		
		// The marker starts off-screen at y -1000 until setUIData places it.
		triangle = UICreate.createUIAtlasSimpleBg(bar.gameObject, UrlManager.ModuleAtlasPath("sworn", "triangle", "uiatlas"), 0, -1000);
		cleanList.Add (triangle);
		
		for (int i = 0; i < 3; i++) {
			UIAtlasSimpleBg titleBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("sworn", "bb"+(i+1), "uiatlas"), 462,	-68-106*i);
			titleBg.depth = 1;
			cleanList.Add (titleBg);
			
			UISprite titleBg2 = UICreate.createUISprite (titleBg.gameObject, "titleBg2", -246, 0);
			titleBg2.depth = 2;
			titleBg2.SetDimensions (350, 33);
			Mission m = new Mission(titleBg.gameObject);
			missionList.Add (m);
			// Chests are children of the bar at x 165, 316 and 467; their condition labels sit at
			// 162, 314 and 466.
			UIAtlasSimpleBg chest = UICreate.createUIAtlasSimpleBg(bar.gameObject,	UrlManager.ModuleAtlasPath("sworn", "chest_close", "uiatlas"), 165 + 151*i, 3);
			chest.depth = 5;
			
			UIEffect reward_effect  =  UICreate.createEffect(chest.gameObject, UrlManager.ModelPath("GUI_BX_stars","effects"), 0f, 0f, 0f) ;
			reward_effect.gameObject.SetActive (false);
			effectList.Add (reward_effect);
			
			box = chest.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3 (chest.width, chest.height);
			// All chests share openChest, which finds the index by matching the clicked object
			// against chestList.
			UIEventListener.Get(box.gameObject).onClick = openChest;
			cleanList.Add (chest);
			chestList.Add (chest);
			UILabel lblChestOpenCondition = UICreate.createLabel(bar.gameObject, "",
			                                                     162 + 152 * i, 37);
			lblChestOpenCondition.name = "lblChestOpenCondition";
			lblChestOpenCondition.effectStyle = UILabel.Effect.Outline;
			lblChestOpenCondition.applyGradient = true;
			lblChestOpenCondition.gradientTop = Color.white;
			lblChestOpenCondition.gradientBottom = (Color)new Color32 (255, 195, 0, 255);
			
			chestLabelList.Add (lblChestOpenCondition);
		}
	}
	
	private void openChest(GameObject go){
		UIAtlasSimpleBg chest = go.GetComponent<UIAtlasSimpleBg>();
		for (int i = 0; i < chestList.Count; i++) {
			if(chest == chestList[i]){
				// Gray when already claimed or not yet reached. score / name_list.Count is integer
				// division and needs a non-empty name_list: with 3 members and 5 points, only
				// chest 0 is reachable, since 1 > 1 is false and 2 > 1 is true.
				bool gray = data.reward_index.Contains(i) || i+1 > data.score / data.name_list.Count;
				// The preview title shows the threshold (i+1) × group size, for example 6 for the
				// second chest of a three-member group.
				SwornChestPreview.getInstance().showWindow((i+1)*data.name_list.Count, i, gray);
			}
		}
	}
	
	private void setUIData(){
		if (!isCreate||data==null)
			return;
		// At most three tasks are shown, because only three rows exist.
		for (int i = 0; i < data.brother_task.Count && i < 3; i++) {
			missionList[i].setData(data.brother_task[i], data.name_list);
		}
		for (int i = 0; i < 3; i++) {
			chestLabelList[i].text = (i+1) * data.name_list.Count + "";
		}
		
		bar.setMax (3*data.name_list.Count);
		bar.setValue (data.score);
		bar.setText(data.score+"/"+3*data.name_list.Count);
		if(data.score!=0)
			triangle.transform.localPosition = new Vector3(12+463*data.score/(3*data.name_list.Count), -21);
		else triangle.transform.localPosition = new Vector3(1, -21);
		
		for (int i = 0; i < chestList.Count; i++) {
			// Claimed chests show the open sprite without glow, reached but unclaimed chests glow,
			// and the rest stay plain.
			if(data.reward_index.Contains(i)){
				chestList[i].spriteName = "chest_open";
				chestList[i].MakePixelPerfect();
				effectList[i].gameObject.SetActive(false);
			}
			else if(i+1 <= data.score / data.name_list.Count){
				effectList[i].gameObject.SetActive(true);
			}else effectList[i].gameObject.SetActive(false);
		}
	}
	
	internal void setData (Proto50101707 msg)
	{
		data = msg;
		setUIData ();
	}
	
	/// <summary>
	/// One mission row: task text, a go button, a completed badge and up to three member names with
	/// tick marks.
	/// </summary>
	public class Mission{
		private UILabel lblMission;
		private Button btnGo;
		private UIAtlasSimpleBg missionComplete;
		
		private Dictionary<string, object> config;
		private List<UILabel> playerNameList = new List<UILabel>();
		private List<UIAtlasSimpleBg> nikes = new List<UIAtlasSimpleBg>();
		
		private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
		
		public Mission(GameObject p){
			lblMission = UICreate.createLabel(p);
			lblMission.depth = 3;
			lblMission.name = "mission";
			lblMission.effectStyle = UILabel.Effect.None;
			lblMission.pivot = UIWidget.Pivot.Center;
			lblMission.transform.localPosition = new Vector3(-248, -1);
			btnGo = UICreate.createButton(p, LanUtil.getValue(110722), 25, 0);
			btnGo.setDepth(3);
			btnGo.setSize(102, 48);
			btnGo.onClick = move;
			missionComplete = UICreate.createUIAtlasSimpleBg (p,UrlManager.ModuleAtlasPath ("sworn", "mission_complete", "uiatlas"), 187, 0);
			missionComplete.depth = 3;
			cleanList.Add (missionComplete);
			missionComplete.gameObject.SetActive (false);
			for (int i = 0; i < 3; i++) {
				UIAtlasSimpleBg nike = UICreate.createUIAtlasSimpleBg(p, UrlManager.ModuleAtlasPath("sworn", "nike", "uiatlas"), 290+0, 28-27*i);
				nike.depth = 3;
				nike.gameObject.SetActive(false);
				nikes.Add (nike);
				cleanList.Add (nike);
				UILabel playerName = UICreate.createLabel(p,	"", 306+0, 26-27*i);
				playerName.name = "playerName";
				playerName.depth = 3;
				playerName.effectStyle = UILabel.Effect.None;
				playerNameList.Add (playerName);
			}
		}
		
		private void move(GameObject go){
			moveTo();
			AppFacade.getInstance().SendNotification ("menuOpen", new ModuleParam("Sworn",0,2));
		}
		
		private void  moveTo(){
			HookControl.Instance.Stop();
			// setData stores the task id as the button object's name, and it is parsed back here
			// to find the task to travel to.
			TaskTrackVO traceVO = TaskControl.getInstance().getTaskVO(int.Parse(btnGo.name)).traceVO;
			traceVO.routeVO.action = RolePlayer.HOOK;
			WorldMapUtil.endPoint = traceVO.routeVO;
			WorldMapUtil.moveTo(WorldMapUtil.endPoint);
		}
		
		internal void setData (ProtoBrotherTask task, List<string> nameList)
		{
			config = JsonUtil.getMiniObject (SwornUtil.getSwornMissionConfig (), task.task_id.ToString ()) as Dictionary<string, object>;
			for (int i = 0; i < task.finished_player.Count; i++) {
				// finished_player holds member positions 0 to 2, which pick the tick and the name
				// to highlight.
				nikes[task.finished_player[i]].gameObject.SetActive(true);
				playerNameList[task.finished_player[i]].color = Color.green;
			}
			for (int i = 0; i < nameList.Count; i++) {
				// [u]...[/u] is NGUI markup that underlines each name.
				playerNameList [i].text = "[u]"+nameList [i]+"[/u]";
			}
			// The badge shows only when every listed member has finished.
			if (task.finished_player.Count == nameList.Count)
				missionComplete.gameObject.SetActive (true);
			btnGo.gameObject.name = task.task_id.ToString () + "";
			// Colour code for the remaining count: green while finished_num is 0, red otherwise.
			string str = task.finished_num == 0 ? "[00ff00]" : "[ff0000]";
			int num = JsonUtil.getInt (config, "exec.condition.0.value");
			string robotID = JsonUtil.getString (config, "exec.condition.0.id.0");
			// Fills the localized template with the colour, the remaining count, the target and
			// the robot name; a target of 10 with 4 finished shows 6 of 10.
			lblMission.text = string.Format(LanUtil.getValue (110723),str, num - task.finished_num, num,
			                                JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("robot"), robotID + ".name"));
		}
	}

	public void dispose() {

	}

	public bool isCreated() {
		return isCreate;
	}

	public string getTitle() {
		return LanUtil.getValue(110705);
	}

	public string getEnglishTitle() {
		return "SwornMissionPanel";
	}
}
