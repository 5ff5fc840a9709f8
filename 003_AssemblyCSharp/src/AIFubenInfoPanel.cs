/*
 * Shows the in-dungeon info box: a countdown, remaining monsters per kind, the wave count and the
 * health of a protected NPC. Server updates can arrive before the atlas finishes loading and
 * initUI creates the labels. So each update method also keeps its values in fields such as
 * monsterStr, strHp, wave and maxHp, and initUI builds the labels from them. setData starts a
 * once-per-tick countdown through TimeManager. The countdown stops when time runs out or the
 * object is destroyed, and it also feeds FubenStarPanel a remaining-time ratio.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class AIFubenInfoPanel : MonoBehaviour
{

	public static AIFubenInfoPanel instance;

	private UILabel firstLabel;
	private UILabel secondLabel;

	private UILabel lblBo;
	private UISprite tipSprite;

	private GameObject guideEffect;

	private UILabel lblFlag;

	private UIAtlas atlas;

	int leftCount = 0;    //剩余时间（秒）
	int wave = 0;
	/// <summary>
	/// total is the divisor in onFresh's ratio; setData replaces it with total_sec.
	/// </summary>
	int total = 1;
	int maxHp = 0;

	int totalWave = 0;

	string strHp = LanUtil.getValue ("102368");

	string monsterStr = "";

	/// <summary>
	/// The constructor publishes the static instance, and OnDestroy clears it.
	/// </summary>
	public AIFubenInfoPanel() :base(){
		instance = this;
	}

	void Start(){
		LoadManager.getInstance().LoadModuleResource (UrlManager.ModuleAtlasPath ("fubenAtlas", "").Replace("?",""), initUI, null, null, null, 2);
	}

	private void initBg(){
		UISprite bg = UICreate.createUISprite (gameObject, "fuben_titile_bg", 0, 0, null, atlas);
		bg.SetDimensions (200, 197);
		bg.depth = -1;
		UICreate.createUISprite (gameObject, "seporate", 0, -45, null, atlas);
	}

	private void initUI(LoadParam param)
	{
		atlas = param.uiatlas;
		initBg();
		//剩余时间
		firstLabel = UICreate.createLabel (gameObject, LanUtil.getValue("105300"), -81, 41, 100, 30, 20);
		firstLabel.color = new Color (49.0f/255.0f,221.0f/255.0f,101.0f/255.0f);
		//剩余怪物数量
		secondLabel = UICreate.createLabel (gameObject, monsterStr, -81, 1, 100, 30, 20);
		secondLabel.color = new Color (200.0f/255.0f,200.0f/255.0f,0.0f/255.0f);
		secondLabel.pivot = UIWidget.Pivot.TopLeft;
		// The monster list is shown only when there is no protected NPC (maxHp 0).
		secondLabel.gameObject.SetActive (maxHp == 0);
		//剩余波数
		lblBo = UICreate.createLabel (gameObject, totalWave == 0 ? "" : LanUtil.getValue("102367") + wave + "/" + totalWave, -81, 8, 100, 30, 20);
		lblBo.color = new Color (49.0f/255.0f,221.0f/255.0f,101.0f/255.0f);
		//活动帮旗剩余血量
		lblFlag = UICreate.createLabel (gameObject, maxHp == 0?"":strHp, -81, -25, 100, 30, 20);
		lblFlag.color = new Color (200.0f/255.0f,200.0f/255.0f,0.0f/255.0f);

		int sceneId = PlayerData.getInstance ().data.sceneId;

		// Scenes 29710 through 29780 inclusive get one more label, lower in the box.
		if (sceneId >= 29710 && sceneId <= 29780) {
			UICreate.createLabel (gameObject, LanUtil.getValue(107464), -81, -(2+2*34), 100, 30, 20);
		}

	}

	public void setData(Proto.Proto50400903 data){
		//剩余时间
		leftCount = data.left_sec;
		total = data.total_sec;
		// With script_status 3, only the times are stored: monsters, NPC health and the timer are
		// left untouched.
		if (data.script_status == 3) {
			return;
		}

		monsterStr = "";
		//刷新怪物
		Proto.ProtoMonster vo;
		object json = ConfigManager.getInstance ().getMiniJson ("robot");
		for(int i = 0,length = data.monster_rec.Count; i < length; i++)
		{
			vo = data.monster_rec[i];
			//获取配表
			string name = JsonUtil.getString(json, vo.sort.ToString()+".name");
			monsterStr += string.Format(LanUtil.getValue("105301"),name,vo.left_amount) + "\n";
		}
		if (secondLabel != null) {
			secondLabel.text = monsterStr;
		}

		maxHp = data.protect_npc_maxblood;
		// A non-zero max blood switches the box to NPC-health mode. If the label isn't built yet,
		// the text is kept in strHp for initUI.
		if (maxHp != 0) {
			if (lblFlag != null)
				lblFlag.text = string.Format(LanUtil.getValue ("102371"), data.protect_npc_blood, maxHp);
			else
				strHp = string.Format(LanUtil.getValue ("102371"), data.protect_npc_blood, maxHp);
			if (secondLabel != null)
				secondLabel.gameObject.SetActive (false);
		}

		startTimer();
	}

	public void updateBlood(Proto.Proto80400909 data){
		if (lblFlag != null)
			lblFlag.text = string.Format(LanUtil.getValue ("102371"),data.blood, maxHp);
		else
			strHp = string.Format(LanUtil.getValue ("102371"),data.blood, maxHp);
	}

	public void updateBo(Proto.Proto80400904 data){
		wave = data.current_wave;
		totalWave = data.total_wave;
		if (lblBo != null)
			lblBo.text = LanUtil.getValue("102370") + data.current_wave + "/" + data.total_wave;
	}

	public void updateMonster(Proto.Proto80400902 data){

		monsterStr = "";
		//刷新怪物
		Proto.ProtoMonster vo;
		object json = ConfigManager.getInstance ().getMiniJson ("robot");
		for(int i = 0,length = data.monster_rec.Count; i < length; i++)
		{
			vo = data.monster_rec[i];
			//获取配表
			string name = JsonUtil.getString(json, vo.sort.ToString()+".name");
			monsterStr += string.Format(LanUtil.getValue("105301"),name,vo.left_amount) + "\n";
		}
		if (secondLabel != null) {
			secondLabel.text = monsterStr;
		}
	}

	private void onFresh(){
		// While FubenCountDownPanel2 is open, ticks are skipped, so the countdown pauses.
		if (FubenCountDownPanel2.instance != null) {
			return;
		}
		leftCount--;
		if (firstLabel == null)
			return;
		// Seconds below 10 get a leading "0": leftCount 125 gives 2 minutes and "05".
		if (leftCount%60 < 10) {
			firstLabel.text = string.Format(LanUtil.getValue("105302"), leftCount/60, "0"+leftCount%60);
		} else {
			firstLabel.text = string.Format(LanUtil.getValue("105302"), leftCount/60, leftCount%60);
		}
		// The timer unregisters at zero, but the label and star ratio are still updated on this
		// last tick.
		if (leftCount <= 0) {
			stopTimer();
		}
		if (FubenStarPanel.instance != null) {
			FubenStarPanel.instance.setValue((float)leftCount/total);
		}
	}


	public void startTimer(){
		// Nothing is registered when no time is left.
		if (leftCount > 0){
			TimeManager.add(onFresh);
		}
	}

	public void stopTimer(){
		TimeManager.remove(onFresh);
	}

	void OnDestroy(){
		stopTimer ();
		instance = null;
	}
}
