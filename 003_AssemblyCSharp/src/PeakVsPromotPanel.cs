/*
 * Builds the side panel for the promotion stage. It holds an icon button that opens the peakVS
 * menu, the scene title, two round labels, a timer label and a button that opens the record menu.
 * setData stores the proto and fills the round labels once Start has created them, and Start
 * reapplies data that arrived early. check runs every second from Start, decrements left_tick,
 * rewrites the timer and destroys the panel when FuBenUtil.isPeakPromot returns false.
 */
using UnityEngine;
using AssemblyCSharp;

public class PeakVsPromotPanel : MonoBehaviour {
	public static PeakVsPromotPanel instance = null;

	private UILabel lblName;
	private UILabel lblTips1;
	private UILabel lblTips2;
	private UILabel lblLeft;
	private UILabel lblExp;
	private UILabel lblAlert;
	private CustomInlayButton iconBtn;
	private Proto80101507 data;
	
	public PeakVsPromotPanel (){
		instance = this;
	}
	
	private void Start (){
		// As on the elimination panel, the icon lives under MainPanel.topRight, so OnDestroy
		// removes it explicitly.
		iconBtn = MainWinUtil.getInlayIcon(MainPanel.topRight, "100000045", "icon_100000045", "click_Mask", "", 75, 75, -228, -50, true);
		iconBtn.depth = 5;
		iconBtn.setText("晋级赛", true);
		iconBtn.onClick = open;
		
		UISprite taskBG = UICreate.createUISprite(gameObject, "task_bg", -6, 48);
		taskBG.SetDimensions(200, 276, 1f);
		taskBG.depth = -1;
		UISprite titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1, 158);
		titleBg.SetDimensions(216, 31);
		
		lblName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition = new Vector3(0, 158, 0);
		lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId+".name");
		
		lblTips1 = UICreate.createNormalLabel(gameObject, "", -80, 88, 200, 30, 20, 1);
		lblTips1.color = Color.green;
		lblTips2 = UICreate.createNormalLabel(gameObject, "", -80, 57, 200, 30, 20, 1);
		lblTips2.color = Color.yellow;
		lblLeft = UICreate.createNormalLabel(gameObject, "", -80, 26, 200, 30, 20, 1);
		lblLeft.color = Color.red;
		
		taskBG = UICreate.createUISprite(gameObject, "chatInput", -12, -56, onRecord, null, 0);
		taskBG.SetDimensions(100, 35);
		UICreate.createNormalLabel(taskBG.gameObject, "我的战绩", -40, 9, 100, 30, 20, 1);
		
		// Reapplies data delivered before Start, when lblTips1 was still null and setData skipped
		// the labels.
		if (data != null) setData(data);
		// The timer starts whatever the enrollment state, so this panel always removes itself when
		// the stage ends.
		InvokeRepeating("check", 1, 1);
	}
	
	/// <summary>
	/// Later assignments override earlier ones: a value of 0 blanks a label and 2 switches it to
	/// final-match wording. E.g. promot_turns 8 with stop_turns 16 keeps both formatted lines,
	/// promot_turns 2 shows the champion-match line, and stop_turns 0 leaves lblTips2 empty.
	/// </summary>
	public void setData (Proto80101507 data){
		this.data = data;
		if (lblTips1 != null){
			lblTips1.text = string.Format("正在进行{0}强比赛", data.promot_turns);
			lblTips2.text = string.Format("您的战队未进入{0}强", data.stop_turns);
			if (data.promot_turns == 0) lblTips1.text = "";
			if (data.stop_turns == 0) lblTips2.text = "";
			if (data.promot_turns == 2) lblTips1.text = "正在进行冠军赛";
			if (data.stop_turns == 2) lblTips2.text = "未能进入冠军赛";
		}
	}
	
	private void check (){
		if (data != null) {
			// The decrement comes before display and has no floor, so left_tick keeps going
			// negative; Mathf.Max pins the shown value at 0. An is_start of 1 picks the
			// remaining-time wording and any other value picks the next-match countdown.
			data.left_tick --;
			if(data.is_start == 1)
				lblLeft.text = "剩余时间:"+TimeTransform.getInstance().transSeconds5(Mathf.Max(data.left_tick, 0));
			else
				lblLeft.text = "下局比赛倒计时:"+TimeTransform.getInstance().transSeconds5(Mathf.Max(data.left_tick, 0));
		}
		
		// The icon is visible only in scene 70201.
		iconBtn.gameObject.SetActive(PlayerData.getInstance().data.sceneId == 70201);
		// When the promotion stage ends the panel destroys itself and OnDestroy removes the icon;
		// chatOpenClose is sent with 0.
		if (!FuBenUtil.isPeakPromot()){
			iconBtn.gameObject.SetActive(false);
			GameObject.Destroy(gameObject);
			AppFacade.getInstance().SendNotification("chatOpenClose", 0);
		}
	}

	private void open (GameObject g){
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVS", 0, 0));
	}
	
	private void onRecord (GameObject g){
		AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsRecord", 0, 0));
	}
	
	void OnDestroy (){
		iconBtn.gameObject.SetActive(false);
		GameObject.Destroy(iconBtn.gameObject);
		instance = null;
	}
}
