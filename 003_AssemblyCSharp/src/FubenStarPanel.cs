/*
 * Runs a star-rating countdown inside a dungeon. Start reads two time limits from the "fuben"
 * config and, when the first is non-zero, loads the fuben atlas and registers onTimer; initUI then
 * builds a filled progress ring and three stars. Each onTimer tick drains the ring and, as a limit
 * runs out, downgrades one star, while usedTime resyncs the remaining time from outside. Both
 * onTimer and check destroy the panel once the player's scene id leaves the same hundred block,
 * and OnDestroy unhooks both ticks and shows the minimap again when FuBenUtil.isFuben is false.
 */
using UnityEngine;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class FubenStarPanel : MonoBehaviour
{
	public static FubenStarPanel instance;
	private UISprite progress;
	private UISprite star1, star2, star3;
	private UILabel lblDesc;
	public UIAtlas atlas;
	private Dictionary<string, object> config;
	private int sceneId;
	private int used = 0;
	private float p = 10, total = 0, total1 = 0, total2 = 0;
	private bool isRun = true;

	public FubenStarPanel (){
		instance = this;
	}

	void Start(){
		gameObject.AddComponent<UIPanel> ().depth = 5;
		gameObject.name = "FubenStarPanel";
		sceneId = PlayerData.getInstance ().data.sceneId;
		config = ConfigManager.getInstance ().getMiniJson ("fuben") as Dictionary<string, object>;
		// Keys use the scene id rounded down to its hundred, so scene 50123 reads 50100.star_lvl.0
		// and 50100.star_lvl.1. p counts the ticks left in the current phase and total is that
		// phase's length.
		p = total = total1 = JsonUtil.getInt (config, (sceneId / 100 * 100) + ".star_lvl.0");
		total2 = JsonUtil.getInt (config, (sceneId / 100 * 100) + ".star_lvl.1");
		if (total != 0) {
			LoadManager.getInstance ().LoadModuleResource (UrlManager.ModuleAtlasPath ("fubenAtlas", "", "uiatlas").Replace ("?", ""), initUI, null, null, null, LoadPriority.BOTTOM);
			TimeManager.add (onTimer);
		}
		TimeManager.add (check);
		MiniMapPanel.instance.gameObject.SetActive (false);
	}

	private void initUI(LoadParam param){
		atlas = param.uiatlas;
		UICreate.createUISprite (gameObject, "fuben_star_bg", -3.6f, 0.5f, null, atlas);
		UICreate.createUISprite (gameObject, "fuben_star_circle1", -74, 0, null, atlas);
		progress = UICreate.createUISprite (gameObject, "fuben_star_circle2", -74, 0, null, atlas);
		progress.name = "progress";
		progress.type = UISprite.Type.Filled;
		progress.invert = true;
		star1 = UICreate.createUISprite (gameObject, "star_1", -74, 13, null, atlas);
		star1.name = "star1";
		star1.SetDimensions (22, 22);
		star2 = UICreate.createUISprite (gameObject, "star_1", -86, -10, null, atlas);
		star2.name = "star2";
		star2.SetDimensions (22, 22);
		star3 = UICreate.createUISprite (gameObject, "star_1", -61, -10, null, atlas);
		star3.name = "star3";
		star3.SetDimensions (22, 22);
		lblDesc = UICreate.createLabel (gameObject,string.Format (LanUtil.getValue("102637"),total,3),-18,-5,100,30,20);
		lblDesc.name = "lblDesc";
		lblDesc.spacingY = 5;
		lblDesc.color = new Color (1, 1, 0);

		usedTime (used);
	}

	/// <summary>
	/// Before the atlas loads this only stores used, and initUI replays it. Past the first limit,
	/// star1 is dropped at once and p becomes what remains of the second limit: limits 60 and 120
	/// with used 90 give p 90.
	/// </summary>
	public void usedTime(int t){
		used = t;
		if (atlas == null)
			return;
		if (used > total1) {
			if (star1.spriteName == "star_1") {
				p = 0;
				onTimer ();
			}
			p = total1 + total2 - used;
		} else {
			p = total - used;
		}
	}

	public void start(){
		TimeManager.add (onTimer);
	}

	public void stop(){
		TimeManager.remove (onTimer);
	}

	private void onTimer(){
		if (FubenCountDownPanel2.instance != null)
			return; 
		if (progress != null) progress.fillAmount = p / total;
		if (p > 0)
			p--;
		else {
			if (progress == null) {
			} else if (star1.spriteName == "star_1") {
				star1.spriteName = "star_2";
				p = total = total2;
				p--;
				lblDesc.text = string.Format (LanUtil.getValue("102637"),total,2);
			} else if (star2.spriteName == "star_1") {
				star2.spriteName = "star_2";
				lblDesc.text = LanUtil.getValue("102638");
			} else {
				isRun = false;
				TimeManager.remove (onTimer);
			}
		}
		if (sceneId / 100 != PlayerData.getInstance ().data.sceneId / 100) {
			TimeManager.remove (onTimer);
			if (instance != null)
				Destroy (this.gameObject);
		}
	}

	public void setValue(float r){
		if (isRun)
			return;
		progress.fillAmount = r;
	}

	private void check(){
		if(sceneId / 100 != PlayerData.getInstance ().data.sceneId / 100){
			TimeManager.remove (check);
			if (instance != null&&this.gameObject != null)
				Destroy (this.gameObject);
		}
	}

	void OnDestroy(){
		instance = null;
		TimeManager.remove (check);
		TimeManager.remove (onTimer);
		if(!FuBenUtil.isFuben())MiniMapPanel.instance.gameObject.SetActive (true);
	}
}
