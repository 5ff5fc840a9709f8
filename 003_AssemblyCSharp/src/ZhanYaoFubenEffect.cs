/*
 * Plays a scripted scene that hides the map, the things and the main UI while an effect bundle and
 * a chain of models are shown. start flags the drama and registers check on the default timer
 * manager. check waits until the loading screen is gone, then loads the effect, and loadCompleted
 * sets up the scene, a skip button, its music and two timers. It then starts a chain of loads:
 * loadCompleted2 handles one model at a time and requests the next. dispose can be reached from
 * the timer, the skip button or a load error, but isDispose makes it act once. It restores what
 * was hidden and the music setting, then releases the loaded resources.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using AssemblyCSharp;

public class ZhanYaoFubenEffect
{
	public ZhanYaoFubenEffect ()
	{
		List<string> array = new List<string> ();
		// The empty first entry is never loaded. It is removed before the first monster request,
		// which keeps 6 - list.Count in loadCompleted2 running from 1 to 5.
		array.Add ("");
		array.Add ("500000011");
		array.Add ("500000011");
		array.Add ("500000011");
		array.Add ("500000011");
		array.Add ("500000011");
		list = array;
		urls = new List<string> ();
		mosterList = new List<GameObject> ();
		isDispose = false;
	}

	public void start ()
	{
		GlobalVar.isDramaing = true;
		map = DataUtils.getMapGo;
		map.gameObject.SetActive (false);
		// check removes itself from the timer manager once it fires its load, so the effect is
		// requested only once.
		FrameTimerManager.getInstance ("default").add (2, 0, check, null, -1);
	}
	
	
	private void check ()
	{
		if (!LoadingScreen.isShow) {
			FrameTimerManager.getInstance ("default").remove (check);
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("ZYFML", "effects"), loadCompleted, null, onError, null, 2);
		}
	}

	private void loadCompleted (LoadParam param)
	{
		thing = DataUtils.getThingGo;
		thing.gameObject.SetActive (false);
		ui = DataUtils.getMainUIGo;
		ui.SetActive (false);
		effect = UnityEngine.Object.Instantiate (param.assetbundle.Load ("ZYFML")) as GameObject;
		effect.name = "dramaEffect";
		effect.transform.parent = null;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3 (0f, 0f, 0f);
		EffectUitl.resetShader (effect.transform);
		// The effect carries its own camera. Its AudioListener is removed so it does not join the
		// scene's existing listener.
		AudioListener _lr = effect.transform.FindChild ("cam/camera1/Main Camera").GetComponent<AudioListener> ();
		if (_lr != null) {
			UnityEngine.Object.Destroy (_lr);
		}
		
		// ui
		GameObject _parent = DataUtils.getUIRootCamera.transform.FindChild ("Anchor").gameObject;
		Vector3 vec = MainPanel.topRight.transform.localPosition;
		// The skip button sits 100 units left of and below the top-right panel. It stays hidden
		// until delayShow runs.
		overBtn = UICreate.createButton (_parent.transform.parent.gameObject, "", (int)vec.x - 100, (int)vec.y - 100, 125, 60);
		overBtn.name = "over";
		overBtn.setDepth (5);
		overBtn.onClick = onSkip;
		overBtn.atlas = MyUISettings.atlas2;
		overBtn.styleName = "skipButton";
		overBtn.setSize (72, 72);
		overBtn.gameObject.SetActive (false);


		// The player's music setting is saved here and switched off, then reapplied through
		// SettingUtil.rSetting before the scene's own track starts. dispose restores the saved
		// value.
		isMusic = SettingData.getInstance ().VoData.IsMusic;
		SettingData.getInstance ().VoData.IsMusic = false;
		
		SettingUtil.rSetting ();
		
		AudioManager.playBeginMusic ("yindao_zhanyao", AudioUtil.LEVEL_WINDOW);
		
		LoadManager.getInstance ().removeResource (param.url);
		currentName = "801010010";
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (currentName, "npc"), loadCompleted2, null, onError, null, 2);
		
		// onSkip removes this dispose timer before calling dispose directly.
		FrameTimerManager.getInstance ("default").add (750, 1, dispose, null, -1);
		FrameTimerManager.getInstance ("default").add (100, 1, delayShow, null, -1);
	}

	private void delayShow ()
	{
		overBtn.gameObject.SetActive (true);
	}

	private void loadCompleted2 (LoadParam param)
	{
		// A load that finishes after dispose is released straight away instead of being
		// instantiated.
		if (isDispose) {
			LoadManager.getInstance ().removeResource (param.url);
			return;
		}
		GameObject _npc = UnityEngine.Object.Instantiate (param.assetbundle.Load (currentName, typeof(GameObject))) as GameObject;
		// The first model is the npc. It stays at the scene root and is destroyed by dispose. Each
		// later monster is parented inside the effect, so it goes when the effect is destroyed.
		// For example, with list.Count 5 the path is fengMo/boss01/BOSS01.
		if (currentName == "801010010") {
			_npc.transform.parent = null;
			_npc.transform.localScale = Vector3.one;
			npc = _npc;
		} else {
			_npc.transform.parent = effect.transform.FindChild ("fengMo/boss0" + (6 - this.list.Count) + "/BOSS0" + (6 - this.list.Count));
			_npc.transform.parent.gameObject.SetActive (true);
			_npc.transform.localScale = Vector3.one * 0.01f;
		}
		_npc.transform.localPosition = Vector3.zero;
		_npc.transform.localRotation = new Quaternion (0f, 0f, 0f, 0f);
		_npc.GetComponent<Animator> ().SetInteger ("action", 0);
		// Every loaded url is kept so dispose can release it. The npc and the monsters are all
		// tracked in mosterList.
		urls.Add (param.url);
		mosterList.Add (_npc);

		// With 6 entries after the npc, each pass removes the head and loads the next name. The
		// chain stops once a single entry remains, after the model for boss05.
		if (this.list.Count > 1) {
			this.list.RemoveAt (0);
			currentName = this.list [0];
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath (currentName, "monster"), loadCompleted2, null, onError, null, 2);
		}


	}

	private void check2 ()
	{
		// Restarts the wait animation on each tracked model that is not already playing it.
		for (int i =0; i < mosterList.Count; i ++) {
			if (!mosterList [i].animation.IsPlaying ("wait"))
				mosterList [i].animation.Play ("wait");
		}
	}

	private void onSkip (GameObject g)
	{
		FrameTimerManager.getInstance ("default").remove (dispose);
		dispose ();
	}

	private void onError (LoadRequest request)
	{
		dispose ();
	}

	public void dispose ()
	{
		// Only the first call does any work, whichever of the timer, skip or error paths gets
		// there first.
		if (isDispose)
			return;
		
		isDispose = true;
		if (overBtn != null)
			UnityEngine.Object.Destroy (overBtn.gameObject);

		if (effect != null)
			UnityEngine.Object.Destroy (effect);

		if (npc != null)
			UnityEngine.Object.Destroy (npc);

		if (ui != null)
			ui.SetActive (true);
		if (thing != null)
			thing.gameObject.SetActive (true);
		map.gameObject.SetActive (true);
		AudioManager.stop ("yindao_zhanyao");
		FuBenUtil.dramaEffect = null;
		GlobalVar.isDramaing = false;
		SettingData.getInstance ().VoData.IsMusic = isMusic;
		SettingUtil.rSetting ();
		// The sStartFuben notification is sent only after the map, things, UI and music have been
		// restored.
		AppFacade.getInstance ().SendNotification ("sStartFuben");
		checkNewBie ();
		for (int i =0; i < urls.Count; i ++)
			LoadManager.getInstance ().removeResource (urls [i]);
	}

	private void checkNewBie ()
	{
		// Guidance runs only if a newbie guide is active, the scene id is above 20000 and
		// fuben_zhanyao_index is 0. It then points at the hook icon unless hooking is already on.
		if (NewBieUtil.IsGuiding () && PlayerData.getInstance ().data.sceneId > 20000 && NewBieUtil.fuben_zhanyao_index == 0) {
			NewBieUtil.closeAllWin ();
			if (!GlobalVar.hooking)
				NewBieUtil.ShowGuiding (TopRightPanel.instance.hookIcon, NewBieUtil.GuideOver, 1, 0.01f);
		}
	}

	/// <summary>
	/// Names of the models still to load. The head entry is consumed by each step of
	/// loadCompleted2.
	/// </summary>
	private List<string> list;

	private List<string> urls;

	private GameObject effect;

	private GameObject map;

	private GameObject ui;

	private GameObject thing;

	private GameObject npc;

	/// <summary>
	/// Every model instantiated by loadCompleted2, in load order.
	/// </summary>
	private List<GameObject> mosterList;

	private Button overBtn;

	private string currentName;

	private bool isMusic;

	private bool isDispose;
}
