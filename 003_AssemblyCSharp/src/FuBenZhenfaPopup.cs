/*
 * Popup for one "zhanfa" config entry, chosen by id and level, with an upgrade button. setData may
 * run before OnStart. In that case it buffers id and lvl, and initUI replays them once the labels
 * exist. getInstance lazily creates a GameObject-hosted singleton. onUp sends "sFubenZhenFa" with
 * the id, destroys the popup and clears instance, so the next getInstance call builds a fresh
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class FuBenZhenfaPopup : Window{
	public static FuBenZhenfaPopup instance;
	private UILabel lblName;
	private UILabel lblDesc;
	private UILabel lblNeed;
	private UILabel lblDesc2;
	private Button btnUp;
	private int id;
	private int lvl;

	protected override void OnStart(){
		initUI ();
		setBGStyle ("cellbg1");
	}
	
	private void initUI(){
		setSize (255, 180);
		lblName = UICreate.createLabel (content, "", 15, 8, 100, 30, 20);
		lblName.color = new Color (0, 1, 0);
		lblDesc = UICreate.createLabel (content, "", 15, -15, 100, 30, 20);
		lblDesc.fontSize = 15;
		lblNeed = UICreate.createLabel (content, "", 15, -38, 100, 30, 20);
		lblNeed.fontSize = 15;
		lblDesc2 = UICreate.createLabel (content, "", 15, -61, 100, 30, 20);
		lblDesc2.fontSize = 15;
		btnUp = UICreate.createButton (content, "button", 0, 0, 125, 60, 24);
		btnUp.setText (LanUtil.getValue("102633"));
		btnUp.setLocation(130, -100, -10);
		btnUp.setSize (85, 40);
		btnUp.onClick = onUp;
		// The default sound is disabled because onUp plays the click sound itself.
		btnUp.isClickSound = false;
		// An id of 0 means setData has not buffered anything yet.
		if (id != 0)
			setData (id, lvl);
	}
	
	public override void show(){
		base.show ();
	}

	public void setData(int id, int lvl){
		// A null lblName means initUI has not run yet, so the values are only stored for it to
		// replay.
		if (lblName == null) {
			this.id = id;
			this.lvl = lvl;
			return;
		}
		// The key is "id.lvl", so id 3 at level 2 reads entry "3.2". That entry must contain name,
		// desc, next and zhenlin.
		Dictionary<string, object> dic = JsonUtil.getMiniObject (ConfigManager.getInstance ().getMiniJson("zhanfa"), id + "." + lvl) as Dictionary<string, object>;
		lblName.text = dic["name"].ToString();
		lblDesc.text = LanUtil.getValue("102634")+dic["desc"];
		lblDesc2.text = LanUtil.getValue("102635")+dic["next"];
		lblNeed.text = LanUtil.getValue("102636")+dic["zhenlin"];
	}

	private void onUp(GameObject g){
		AudioUtil.playClickBtnSound ();
		AppFacade.getInstance ().SendNotification ("sFubenZhenFa", id);
		destroy ();
		// Clearing the static field makes getInstance create a new popup next time instead of
		// returning the destroyed one.
		instance = null;
	}

	public static FuBenZhenfaPopup getInstance(){
		if (instance == null) {
			GameObject obj = new GameObject();
			instance = obj.AddComponent<FuBenZhenfaPopup> ();
			obj.name="myAlert";
		}
		return instance;
	}
}
