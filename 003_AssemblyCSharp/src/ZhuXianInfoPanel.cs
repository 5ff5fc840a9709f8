/*
 * Runs an in-dungeon info panel that loads an atlas and builds labels for the scene name, floor,
 * remaining time and monsters. Server records passed to setData, updateMonster and updateReveive
 * keep these labels current. setData keeps the record even before the UI exists, and initUI
 * replays it once loading finishes. An onFresh callback registered with TimeManager counts down
 * left_sec, updates the clock and the star panel's bar, and removes itself at zero. stopTimer and
 * startTimer pause and resume that callback, and stopTimer also starts repeating atlas and route
 * checks.
 */
using System;
using UnityEngine;
using Proto;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class ZhuXianInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Set in the constructor and cleared in OnDestroy; the static Num is read by initUI to set the
	/// reward text.
	/// </summary>
	public static ZhuXianInfoPanel instance;
	UILabel lblName;
	UILabel lblLeftTime;
	UILabel lblRevive;
	UILabel lblFloor;
	UILabel lblKillInfo;
	UILabel lblMonsterInfo;

	NumberImage imgNum;
	public static int Num;
	UIAtlas atlas;
	UISprite bg;
	UILabel lblLiveTime;
	Proto50400903 data;
	int floor;
	int leftCount;

	UILabel lblAward;
	UISprite taskbg;
	UISprite titleBg;


	public ZhuXianInfoPanel ()
	{
		instance = this;
	}

	void Start ()
	{
		
		this.Invoke ("Delay",0.5f);
		// initUI runs only when the module atlas finishes loading; until then every label is null.
		LoadManager.getInstance ().LoadModuleResource (UrlManager.ModuleAtlasPath ("fubenAtlas", "").Replace("?",""), initUI, null, null, null, 2);
	}
	void Delay(){

	}

	private void initBg ()
	{
		bg = UICreate.createUISprite (gameObject, "task_bg", -10, 39, null, MyUISettings.atlas, 0); 
		bg.SetDimensions (220, 274, 1);
		bg.depth = -1;

		bg.depth = -1;

		titleBg = UICreate.createUISprite (gameObject, "titleBg2", -1, 158);
		titleBg.SetDimensions (216, 31, 1);
		titleBg.type = UISprite.Type.Sliced;
	}

	void initUI (LoadParam param)
	{
		atlas = param.uiatlas;

		initBg ();

		lblName = UICreate.createLabel (this.gameObject, "", 0, 0, 100, 30, 20);
		lblName.pivot = UIWidget.Pivot.Center;
		lblName.transform.localPosition = new Vector3 (0, 157, 0);
		lblName.text = JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), PlayerData.getInstance ().data.sceneId + ".name");
		lblLeftTime = UICreate.createLabel (gameObject, LanUtil.getValue ("102303") + "0:00", -81, 38, 100, 30, 20);
		lblLeftTime.color = new Color (49f / 255f, 221f / 255f, 101f / 255f);
		lblFloor = UICreate.createLabel (gameObject, "", -81, 71, 100, 30, 20);
		lblFloor.color = new Color (1f, 253f / 255f, 74f / 255f);
		lblKillInfo = UICreate.createLabel (gameObject, LanUtil.getValue ("102628"), -80, -20, 100, 30, 20);
		lblKillInfo.color = new Color (1f, 253f / 255f, 74f / 255f);
		lblKillInfo.pivot = UIWidget.Pivot.TopLeft;
		imgNum = UICreate.create<NumberImage> (gameObject, 0, -56, 0);
		imgNum.prefix = "a";

		// Example: sceneId 28005 / 1000 = 28 takes this branch, which adds a revive label and a
		// reward label and hides the monster count.
		if (PlayerData.getInstance ().data.sceneId / 1000 == 28) {
	
			lblLiveTime = UICreate.createLabel (gameObject);
			lblLiveTime.gameObject.transform.localPosition = new Vector3 (-80, 9, 0);
			lblLiveTime.color = new Color (49f / 255f, 221f / 255f, 101f / 255f);
		
		
			imgNum.gameObject.SetActive (false);
			lblKillInfo.gameObject.SetActive (false);

		
			lblAward = UICreate.createLabel (gameObject);
			lblAward.pivot = UIWidget.Pivot.Left;
		
			lblAward.gameObject.transform.localPosition = new Vector3 (-80, -25);
		
		}


		// Replays a record that arrived through setData before the atlas loaded.
		if (data != null)
			setData (data);
		SetAward (Num);
	}

	public void SetAward (int num)
	{
		// Only scenes where sceneId / 1000 == 28 have lblAward; num above zero shows the red
		// message, and zero or less shows the green one.
		if (PlayerData.getInstance ().data.sceneId / 1000 == 28) {
			if (lblAward != null) {
		
				if (num > 0)
					lblAward.text = "[ff0000]本层奖励已获取[-]";
				else
					lblAward.text = "[00ff00]本层奖励未获取[-]";



			}
		}
	}

	public void setData (Proto50400903 data)
	{

		this.data = data;
		// Before initUI only the record is kept; imgNum being null marks the UI as not yet built.
		if (imgNum == null)
			return;
		lblName.text = JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("scene"), PlayerData.getInstance ().data.sceneId + ".name");
		leftCount = data.left_sec;
		string moninfo = "";
		int tal = 0;
		int len = data.monster_rec.Count;
		// Sums left_amount over every monster record; for example, records holding 3 and 5 show 8.
		for (int i = 0; i < len; i++) {
			ProtoMonster monrec = data.monster_rec [i];
			moninfo = LanUtil.getValue ("102628") + monrec.left_amount;
			tal += monrec.left_amount;
		}
		if (imgNum != null) {
		
			imgNum.setNum (tal);
			// The floor total depends on sceneId: sceneId / 10 == 2083 (e.g. 20831) gives /3,
			// sceneId / 1000 == 28 gives /7, and any other scene gives /5.
			if (PlayerData.getInstance ().data.sceneId / 10 == 2083)
				lblFloor.text = LanUtil.getValue ("102629") + data.current_floor + "/3";
			else if (PlayerData.getInstance ().data.sceneId / 1000 == 28) {
				lblFloor.text = LanUtil.getValue ("102629") + data.current_floor + "/7";
				lblLiveTime.text = string.Format ("本层复活次数:{0}/{1}", data.left_relive, data.total_relive);
			} else
				lblFloor.text = LanUtil.getValue ("102629") + data.current_floor + "/5";
		}
		FuBenUtil.left_relive = data.left_relive;
		if (leftCount > 0){TimeManager.add (onFresh);}
		// addThing runs only when the floor number changes in a ZhuXian dungeon; floor starts at
		// 0.
		if (floor != data.current_floor && FuBenUtil.isZhuXianFuBen ()) {
			floor = data.current_floor;
			addThing ();
		}

		// In a ZhanYao dungeon the floor label is replaced by a stage name looked up with piece
		// and chapter - 1; for example, piece 2 with chapter 3 reads key 2.2.guanka.
		if (FuBenUtil.isZhanYaoFuBen () && lblFloor != null) {
				FuBenUtil.chapter = data.chapter;
				FuBenUtil.piece = data.piece;
				lblFloor.text = LanUtil.getValue ("102630") + 
				JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("zhanyao_fuben"), data.piece + "." + (data.chapter - 1) + ".guanka");
		}
	}

	public void updateReveive (Proto80400903 data)
	{
		FuBenUtil.left_relive = data.left_relive;
		if (lblLiveTime != null)
			lblLiveTime.text = string.Format ("本层复活次数:{0}/{1}", data.left_relive, data.total_relive);
	}

	public void updateMonster (Proto80400902 data)
	{
		string moninfo = "";
		int tal = 0;
		int len = data.monster_rec.Count;
		for (int i = 0; i < len; i++) {
			ProtoMonster monrec = data.monster_rec [i];
			moninfo = LanUtil.getValue ("102628") + monrec.left_amount;
			tal += monrec.left_amount;
		}
		// Shows the server's left_monster total, not the summed tal.
		if (imgNum != null && imgNum.transform != null)
			imgNum.setNum (data.left_monster);
	}

	void addThing (){
	}

	public void updateThing (int floor)
	{
	}

	public void stopTimer ()
	{//暂停
		if (FubenStarPanel.instance != null)
			FubenStarPanel.instance.stop ();
		TimeManager.remove (onFresh);
		// Both checks repeat until cancelled, starting after 1 s: checkAtlas every 0.5 s and
		// checkRoute every second.
		InvokeRepeating ("checkAtlas", 1, 0.5f);
		InvokeRepeating ("checkRoute", 1, 1);
	}

	public void startTimer ()
	{//继续
		// Resumes the countdown only while time remains.
		if (leftCount > 0)
			TimeManager.add (onFresh);
		if (FubenStarPanel.instance != null)
			FubenStarPanel.instance.start ();
	}

	void checkAtlas ()
	{
		// If the background has no texture and the star panel exists, its atlas is borrowed.
		// CancelInvoke with no name then stops every pending Invoke on this component, checkRoute
		// included.
		if (FubenStarPanel.instance != null &&
			bg != null && (bg.atlas == null || bg.atlas.texture == null)) {
			transform.localScale = Vector3.one;
			bg.atlas = FubenStarPanel.instance.atlas;
			CancelInvoke ();
		} else {
			// Otherwise the panel shrinks to 1% scale while its background has no texture, and
			// returns to full scale once it has one.
			if (bg == null || bg.atlas == null || bg.atlas.texture == null) 
				transform.localScale = Vector3.one * 0.01f;
			else 
				transform.localScale = Vector3.one;

		}
	}
	bool draw = false;
	/// <summary>
	/// TimeManager calls this on every tick. While FubenCountDownPanel2 is open it does nothing and
	/// clears draw, so the map redraw happens once more afterwards.
	/// </summary>
	void onFresh ()
	{
		if (FubenCountDownPanel2.instance != null) {
			draw = false;
			return;
		}
		if (bg.atlas == null || bg.atlas.texture == null) {
			if (FubenStarPanel.instance != null) {
				bg.atlas = FubenStarPanel.instance.atlas;
				transform.localScale = Vector3.one;
			}
		}
		if (!draw) {
			draw = true;
			GlobalVar.map.drawNow();	
		}		
		// Decrements first: with leftCount 1 the clock shows 0:00, and the callback is removed at
		// the leftCount < 1 check.
		leftCount--;
		if (leftCount < 0) {
			TimeManager.remove (onFresh);
			return;
		}
		if (lblLeftTime == null)
			return;
		// Pads seconds under ten: 125 shows 2:05, and 70 shows 1:10.
		if (leftCount % 60 >= 10) {
			lblLeftTime.text = LanUtil.getValue ("102303") + string.Format ("{0}:{1}", leftCount / 60, leftCount % 60);

		} else {
			lblLeftTime.text = LanUtil.getValue ("102303") + string.Format ("{0}:{1}", leftCount / 60, "0" + leftCount % 60);
		}
		if (leftCount < 1) {
			TimeManager.remove (onFresh);
		}
		if ((FuBenUtil.isZhanYaoFuBen () || FuBenUtil.isZhenMoFuben()) && FubenStarPanel.instance != null) {
			// Fraction of time left; for example, 30 of 120 seconds gives 0.25.
			FubenStarPanel.instance.setValue ((float)leftCount / data.total_sec);
		}
	}

	void checkRoute ()
	{
		if (ThingUtil.getThingById (50) != null && 
			ThingUtil.getThingById (50).avatar != null && ThingUtil.getThingById (50).avatar.activeSelf) {
			// While GlobalVar.hooking is set and the player stands still, a move to thing 50 is
			// queued three seconds later. checkRoute stops once that thing or its active avatar is
			// gone.
			if (GlobalVar.hooking && !GlobalVar.player.isMove ())
				this.Invoke ("goExit", 3);
	
		} else {
			this.CancelInvoke ("checkRoute");
		}
	}

	void goExit ()
	{
		if (ThingUtil.getThingById (50) != null) {
			GlobalVar.player.moveToObject (ThingUtil.getThingById (50),RolePlayer.SCENE);
		}
	}

	/// <summary>
	/// Releases the loaded atlas texture and removes the tick callback, so TimeManager no longer
	/// calls a destroyed panel.
	/// </summary>
	void OnDestroy ()
	{
		instance = null;
		if (atlas != null) {
			Resources.UnloadAsset (atlas.texture);
			Destroy (atlas.texture);
		}
		TimeManager.remove (onFresh);
		TopRightPanel.instance.refreshIconPos ();
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("fubenAtlas", "uiatlas"));
	}
}
