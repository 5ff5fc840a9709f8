/*
 * Builds the side panel for the elimination stage. It holds a top-right icon button that opens the
 * peakVS menu, a scene title, loss-count labels, a countdown and a button that opens the record
 * menu. Data arrives through setData, which may run before Start; the proto is then kept and
 * applied once the labels exist. If the team is enrolled, check runs once a second to tick the
 * countdown and to tear the panel down once FuBenUtil.isPeakEliminate returns false. The static
 * instance is set by the constructor and cleared in OnDestroy.
 */
using UnityEngine;
using AssemblyCSharp;

public class PeakVsEliminatePanel : MonoBehaviour {
	public static PeakVsEliminatePanel instance = null;

	private UILabel lblName;
	private UILabel lblTips;
	private UILabel lblLeft;
	private UILabel lblExp;
	private UILabel lblAlert;
	private UILabel lblLeftTime;
	private CustomInlayButton iconBtn;
	/// <summary>
	/// Last proto passed to setData; check decrements its left_tick in place once per second.
	/// </summary>
	private Proto80101506 data;
	
	public PeakVsEliminatePanel (){
		instance = this;
	}
	
	private void Start (){
		// The icon is parented to MainPanel.topRight, not to this panel, so OnDestroy has to
		// destroy it separately.
		iconBtn = MainWinUtil.getInlayIcon(MainPanel.topRight, "100000044", "icon_100000044", "click_Mask", "", 75, 75, -228, -50, true);
		iconBtn.depth = 5;
		iconBtn.setText("淘汰赛", true);
		iconBtn.onClick = open;

		UISprite taskBG = UICreate.createUISprite(gameObject, "task_bg", -6, 48);
		taskBG.SetDimensions(200, 276, 1f);
		taskBG.depth = -1;
		UISprite titleBg = UICreate.createUISprite(gameObject, "titleBg2", -1, 158);
		titleBg.SetDimensions(216, 31);

		lblName = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition = new Vector3(0, 158, 0);
		// The title is read from the scene config under the key sceneId followed by ".name", e.g.
		// scene 70101 looks up "70101.name".
		lblName.text = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("scene"), PlayerData.getInstance().data.sceneId+".name");

		lblTips = UICreate.createNormalLabel(gameObject, "", -80, 88, 200, 30, 20, 1);
		lblTips.color = Color.yellow;
		lblLeft = UICreate.createNormalLabel(gameObject, "", -80, 57, 200, 30, 20, 1);
		lblLeft.color = Color.green;
		lblAlert = UICreate.createNormalLabel(gameObject, "您的战队已被淘汰", -80, 26, 200, 30, 20, 1);
		lblAlert.color = Color.red;
		lblAlert.gameObject.SetActive(false);
		// Placed at the same spot as lblAlert; setData and check only show this label while the
		// alert is hidden, so at most one of the two is visible.
		lblLeftTime = UICreate.createNormalLabel(gameObject, "", -80, 26, 200, 30, 20, 1);
		lblLeftTime.color = Color.red;
		
		taskBG = UICreate.createUISprite(gameObject, "chatInput", -12, -56, onRecord, null, 0);
		taskBG.SetDimensions(100, 35);
		UICreate.createNormalLabel(taskBG.gameObject, "我的战绩", -40, 9, 100, 30, 20, 1);

		// setData may have run before Start, when lblTips was still null and its label updates
		// were skipped, so the stored proto is applied now.
		if (data != null) setData(data);
		// Without enrollment no timer starts and the alert text is replaced; setData shows the
		// alert whenever the team is not enrolled.
		if (PeakVSData.isEnroll)
			InvokeRepeating("check", 1, 1);
		else
			lblAlert.text = "您的战队未报名";
	}
	
	/// <summary>
	/// Stores the proto and, once Start has built the labels, fills them. The alert shows when
	/// losses reach the maximum or the team is not enrolled, e.g. knock_loss_times 3 with
	/// knock_max_loss 3 shows it. The countdown shows only while the alert is hidden and left_tick
	/// is nonzero.
	/// </summary>
	public void setData (Proto80101506 data){
		this.data = data;
		if (lblTips != null){
			lblTips.text = string.Format("输{0}场即被淘汰", data.knock_max_loss);
			lblLeft.text = string.Format("已输场次{0}/{1}", data.knock_loss_times, data.knock_max_loss);
			lblAlert.gameObject.SetActive(data.knock_loss_times == data.knock_max_loss || !PeakVSData.isEnroll);
			lblLeftTime.gameObject.SetActive(!lblAlert.gameObject.activeSelf && data.left_tick != 0);
		}
	}
	
	private void check (){
		// Trace from left_tick 2: it shows 2 and becomes 1, then shows 1 and becomes 0, then
		// writes 0 with the label hidden (only positive ticks show) and becomes -1, after which
		// this block no longer runs.
		if (data != null && data.left_tick > -1){
			lblLeftTime.text = "开启倒计时:"+TimeTransform.getInstance().transSeconds5(data.left_tick);
			lblLeftTime.gameObject.SetActive(data.left_tick > 0 && !lblAlert.gameObject.activeSelf);
			data.left_tick --;
		}

		// The icon is visible only while the player is in scene 70101.
		iconBtn.gameObject.SetActive(PlayerData.getInstance().data.sceneId == 70101);
		// When the elimination stage ends the panel destroys itself; OnDestroy then removes the
		// icon, and chatOpenClose is sent with 0.
		if (!FuBenUtil.isPeakEliminate()){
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
	
	/// <summary>
	/// Runs however the panel is destroyed; it removes the separately parented icon and clears the
	/// static handle.
	/// </summary>
	void OnDestroy (){
		iconBtn.gameObject.SetActive(false);
		GameObject.Destroy(iconBtn.gameObject);
		instance = null;
	}
}
