/*
 * Plays an entrance into an instanced scene. The player avatar stays hidden until the loading
 * screen closes. A portal effect is then loaded and shown, and the player and four fixed things
 * drop in and run to the portal's position. Control passes through chained frame timers: check1,
 * load, loadBodyComplete, onEnd, then playEffect and playBlast, then destroy.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
//进入副本下降特效
public class DramaExeIntoSceneEffect {
	public UIEventListener.VoidDelegate onOver;
	private bool isLoad=false;
	private GameObject effect1;
	private GameObject effect2;
	public void start()
	{
		// A count of 0 keeps check1 running every frame until onEnd removes it. Until then the
		// avatar is hidden again on every tick.
		FrameTimerManager.getInstance ().add (1,0,check1);
	}
	private void onEnd(){
		FrameTimerManager.getInstance ().add (40, 1, playEffect);
		FrameTimerManager.getInstance ().add (40,1,playBlast);
		FrameTimerManager.getInstance ().remove (check1);
		//玩家反方向
		if (GlobalVar.player.avatar != null) {
			GlobalVar.player.direction = AssemblyCSharp.Direction2D.towards [4];
			GlobalVar.player.avatar.SetActive (true);
			GlobalVar.player.avatar.animation.Play ("jump_zs");
			//全部怪物都相同方向跑开
			for (int i=0; i<4; i++) {
				AnimalPlayer player = ThingUtil.getThingById (50001 + i) as AnimalPlayer;
				player.data.scene_id=60100;
				if (i == 0)
					player.updateSpeed (1f);
				else
					player.updateSpeed (0.6f);
				ArrayList list=MoveUtil.gotoPoint (player._currentPoint, new Vector2 (943, 2500));
				ThingUtil.thingMove(player.data.roleId,list,player.data.dir);
			}     
		}
		// The blast is loaded here but stays inactive until playBlast turns it on.
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("jq_blast", "effects"), loadBodyComplete2);
		//主界面在玩家刚进入场景马上出现
		onOver (null);
	}
	private void check1(){
		if(GlobalVar.player.avatar!=null)
			GlobalVar.player.avatar.SetActive (false);
		// isLoad lets this branch run only once, so the portal load starts a single time, 21
		// frames after the loading screen is gone.
		if (!isLoad &&!LoadingScreen.isShow) {
			isLoad = true;
			FrameTimerManager.getInstance ().add (21, 1, load);
		}
	}
	private void playBlast(){
		// effect1 is set only when jq_blast finishes loading; if that takes more than 40 frames
		// the blast is skipped.
		if (effect1 != null)
			effect1.SetActive (true);
	}
	/// <summary>
	/// 玩家掉下来以后
	/// </summary>
	private void playEffect(){
		for (int i=0; i<4; i++) {
			AnimalPlayer player = ThingUtil.getThingById (50001+i) as AnimalPlayer;
			player.avatar.animation.Play ("injury");
			player.updateSpeed (0);
		}
		ShakeUtil.beginShake (2, 3);
		//停留时间播放完特效让他消失
		FrameTimerManager.getInstance ().add (45, 1, destroy);
	}
	//加载传送点特效
	private void load(){
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("chuansong","sceneEffect"), loadBodyComplete);
	}
	private void destroy(){
		//删除怪物和角色
		for (int i=0; i<4; i++)
			ThingUtil.removeThing (50001+i);
		GameObject.Destroy (effect1);
		GameObject.Destroy (effect2);
		GlobalVar.player.avatar.animation.Play ("wait");
	}
	private void loadBodyComplete2(LoadParam param){
		GameObject go3 = GameObject.Instantiate(param.assetbundle .Load ("jq_blast")) as GameObject;
		go3.transform.localScale = new Vector3 (1, 1, 1);
		go3.transform.eulerAngles = new Vector3 (45, 180, 180);
		go3.transform.position =new Vector3 (PlayerData.getInstance().data.px, PlayerData.getInstance().data.py, 180);
		go3.SetActive (false);
		effect1 = go3;
		EffectUitl.resetShader (go3.transform);
		LoadManager.getInstance().removeResource(UrlManager.ModelPath ("jq_blast", "effects"));
	}
	/// <summary>
	/// Only the portal's chuansongDOWN child stays active; every other direct child is switched
	/// off.
	/// </summary>
	private void loadBodyComplete(LoadParam param){
		GameObject go = GameObject.Instantiate(param.assetbundle .Load ("chuansong")) as GameObject;
		go.transform.localScale = new Vector3 (1, 1, 1);
		go.transform.eulerAngles = new Vector3 (45, 180, 180);
		go.transform.position = new Vector3 (943, 2500, 180);
		go.transform.FindChild("chuansongDOWN").gameObject.SetActive(true);
		EffectUitl.resetShader (go.transform);
		for (int i=0; i<go.transform.childCount; i++) {
			if(go.transform.GetChild (i).name!="chuansongDOWN")
				go.transform.GetChild (i).gameObject.SetActive (false);
		}
		effect2=go;
		// onEnd runs 12 frames after the portal is placed. The loaded resource is released once
		// the instance exists.
		FrameTimerManager.getInstance().add(12,1,onEnd);
		AudioManager.playBeginMusic ("jq_dengchang2", AudioUtil.LEVEL_WINDOW);
		LoadManager.getInstance().removeResource(param.url);
	}
}
