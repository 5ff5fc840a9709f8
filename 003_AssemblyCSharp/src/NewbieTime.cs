/*
 * Runs a timed tutorial cut-scene chosen by the static effectName. For "shenhua" it loads the
 * player model and polls until the scene actor exists, then re-parents the model onto it.
 * Otherwise it shrinks the UI, adds a skip button, and polls for the sword weapon node to attach
 * the player's weapon and three gender-specific effects. dispose runs after the static time in
 * seconds or from the skip button; it destroys the effects and button and restores the UI camera
 * or UI scale. Update ticks LoadManager.OnFrame every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewbieTime : MonoBehaviour
{
	/// <summary>
	/// Seconds until dispose; read when Start runs.
	/// </summary>
	public static float time =10;
	/// <summary>
	/// Selects the Start branch; only "shenhua" is tested.
	/// </summary>
	public static string  effectName="";
	private UICamera uiCamera;
	private Button overBtn;
	private ModelPlayer playerModel;
	private List<GameObject> listgo;
	private GameObject wea;
    private GameObject womenEffect;
	void Start ()
	{
		CancelInvoke ("dispose");
		// dispose runs after time seconds even if the skip button is never pressed.
		Invoke ("dispose", time);
		if (effectName == "shenhua") {
			// Polling starts at 0.2 s but the model is only created at 1 s, so checkPlayer cannot
			// attach it earlier.
			InvokeRepeating ("checkPlayer", 0.2f, 0.2f);
			Invoke("delayLoadPlayer",1f);
		} else {
			CancelInvoke ("checkWeapon");
			InvokeRepeating ("checkWeapon", 0.5f, 0.2f);
			GameObject go = DataUtils.getUIRootCamera.transform.Find ("Anchor").gameObject;
			Vector3 pos = MainPanel.topRight.transform.localPosition;
			overBtn = UICreate.createButton (go.transform.parent.gameObject, "", (int)pos.x-100, (int)pos.y-100, 125, 60, 24);
			overBtn.name = "over";
			overBtn.setDepth (5);
			overBtn.onClick = onSkip;
			overBtn.atlas = MyUISettings.atlas2;
			overBtn.styleName ="skipButton";
			overBtn.setSize (72, 72);
			GameObject panelGo = GameObject.Find ("Panel");
			// The UI is shrunk to a thousandth rather than deactivated; dispose restores both
			// scales to one.
			if (panelGo != null)
				panelGo.transform.localScale = Vector3.one * 0.001f;
			DataUtils.getWindowUIGo.transform.localScale = Vector3.one * 0.001f;
			// This branch returns early, so uiCamera stays null and dispose takes the
			// scale-restoring path.
			return;
		}
		// For shenhua the UI camera component is disabled; dispose re-enables it.
		uiCamera = GameObject.Find ("UI Root (2D)/Camera").GetComponent<UICamera> ();
		if (uiCamera != null)
			uiCamera.enabled = false;
	}
	void delayLoadPlayer(){
		// Stays set until dispose clears it.
		AssemblyCSharp.NewBieUtil.isIngoreName = true;
		playerModel =new ModelPlayer();
		AssemblyCSharp.RoleData r = AssemblyCSharp.PlayerData.getInstance().data;
		r.px = 50000;
		playerModel.init(gameObject, new Vector3(0,0,-50), new Vector3(0,-180,0), r,SetAction,1.5f);
	}
	/// <summary>
	/// Callback from ModelPlayer.init: keeps the avatar hidden and posed until checkPlayer finds
	/// the actor node and shows it.
	/// </summary>
	private void SetAction()
	{
		playerModel.setActive(false);
		playerModel.Avatar.transform.localScale = new Vector3(100,100,100);
		playerModel.Avatar.transform.localPosition = new Vector3(0,-12,0);
		playerModel.Avatar.transform.localEulerAngles = new Vector3(0,180,0);
		playerModel.setAction(0);
	}
	/// <summary>
	/// 检查神话指引场景是否加载完成
	/// </summary>
	void checkPlayer(){
		// Each tick also deactivates "UI Root" if found; GameObject.Find only finds active
		// objects, so later ticks get null there.
		GameObject go = GameObject.Find ("shenHuaEffectGo/actor/GameObject");
		GameObject go2 = GameObject.Find ("UI Root");
		if(go2 != null){
			go2.SetActive(false);
		}
		// Polling stops only once both the actor node and the avatar exist; the avatar then takes
		// the actor's layer and is shown under it.
		if (go != null && playerModel != null && playerModel.Avatar != null) {
			CancelInvoke ("checkPlayer");
			playerModel.Avatar.layer = go.layer;
			playerModel.Avatar.transform.parent = go.transform;
			playerModel.Avatar.transform.localPosition = new Vector3(0,-12,0);
			playerModel.Avatar.transform.localEulerAngles = new Vector3(0,0,0);
			playerModel.Avatar.transform.localScale = new Vector3(100,100,100);
			playerModel.Avatar.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// 神话指引引导武器
	/// </summary>
	void checkWeapon(){
        // For gender 2, the Helix effect is found and hidden before the weapon node appears; it is
        // turned back on below.
        if(AssemblyCSharp.PlayerData.getInstance().data.gender ==2&& womenEffect==null){
            womenEffect = GameObject.Find("shenHuaEffectGo/sword2/Helix");
            if (womenEffect != null) womenEffect.gameObject.SetActive (false);
        }
		GameObject go = GameObject.Find ("shenHuaEffectGo/sword2/weapon");
		if (go != null) {
			CancelInvoke ("checkWeapon");
            // Gender 1 uses sword2_last and other genders use the Helix object found above; it is
            // turned off and on again.
            GameObject go1 = AssemblyCSharp.PlayerData.getInstance().data.gender == 1 ? GameObject.Find("shenHuaEffectGo/sword2_last") : womenEffect;
			if(go1 !=null ){
				go1.gameObject.SetActive (false);
				go1.gameObject.SetActive (true);
			}
			// The list must exist before the loads start, because initWeaponEffect destroys any
			// effect finishing after dispose has nulled it.
			listgo = new  List<GameObject>();
			wea = AssemblyCSharp.GlobalVar.player.GetWeapon ("weapon_0", go);
			if(AssemblyCSharp.PlayerData.getInstance().data.gender ==1){
				// The three bundles load independently, and each completes through
				// initWeaponEffect.
				AssemblyCSharp.LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nan_WP_01_1", "effects/weaponEffect"), initWeaponEffect, wea, null, null, 2);
				AssemblyCSharp.LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nan_WP_01_2", "effects/weaponEffect"), initWeaponEffect, wea, null, null, 2);
				AssemblyCSharp.LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nan_WP_01_3", "effects/weaponEffect"), initWeaponEffect, wea, null, null, 2);
			}else{
				AssemblyCSharp.LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nv_WP_01_1", "effects/weaponEffect"), initWeaponEffect, wea, null, null, 2);
				AssemblyCSharp.LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nv_WP_01_2", "effects/weaponEffect"), initWeaponEffect, wea, null, null, 2);
				AssemblyCSharp.LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("nv_WP_01_3", "effects/weaponEffect"), initWeaponEffect, wea, null, null, 2);
			}
		}
	}

	private void initWeaponEffect (AssemblyCSharp.LoadParam param)
	{
		// The asset name is the file name between the last "/" and the last ".": a url ending
		// "/abc.ext" gives "abc".
		int slashIndex = param.url.LastIndexOf ("/");
		int dotIndex = param.url.LastIndexOf (".");
		string url = param.url.Substring (slashIndex + 1, dotIndex - slashIndex - 1);
		// Without a weapon to attach to, the bundle is released and nothing is instantiated.
		if (wea == null) {
			AssemblyCSharp.LoadManager.getInstance ().removeResource (param.url);
			return;
		}
		GameObject effect = Instantiate (param.assetbundle.Load (url, typeof(GameObject))) as GameObject;
		effect.name = url;
		effect.transform.parent = wea.transform;
		effect.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = new Quaternion (0f, 0f, 0f, 0f);
		EffectUitl.resetShader (effect.transform);
		AssemblyCSharp.LoadManager.getInstance ().removeResource (param.url);
		if (listgo != null)
			listgo.Add(effect);
		else
			Destroy(effect);
	}
	private void onSkip (GameObject g)
	{
		dispose ();
	}

	private void dispose ()
	{
		if (listgo != null) {
			for (int i =0; i< listgo.Count; i++) {
				Destroy(listgo[i]);
			}
			listgo.Clear();
			listgo = null;
		}
		if (overBtn != null)
			Destroy (overBtn.gameObject);
		// Each branch undoes what its Start branch changed: the camera for shenhua, the UI scales
		// otherwise.
		if (uiCamera != null)
			uiCamera.enabled = true;
		else {
			DataUtils.getWindowUIGo.transform.localScale =Vector3.one ;
			GameObject go = GameObject.Find ("Panel");
			if (go != null)
				go.transform.localScale = Vector3.one;
		}
		AssemblyCSharp.NewBieUtil.isIngoreName = false;
	
	}
	void Update(){
		// LoadManager frames are driven from here only while this object is active.
		AssemblyCSharp.LoadManager.getInstance ().OnFrame ();
	}

}
