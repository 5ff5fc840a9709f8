/*
 * Plays the full-screen evolution cutscene as a singleton step machine. Type 0 evolves a mount
 * into the next id. Type 1 shows a pet hatching from an egg. Show loads the scene bundle, and its
 * load callback starts the step chain. Each step then schedules the next one after a fixed number
 * of ticks on the "default" FrameTimerManager. The chain runs START, RUN, STAND, EVOLUTION, JUMP,
 * BORN, FINISH. The skip button jumps straight to FINISH. FinishAnimation tears down every object
 * and bundle the steps created, restores the camera, UI and audio, and fires the callback once.
 * isFinish makes loads that finish late discard themselves.
 */
using AssemblyCSharp;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpiritBeastAnimation {

	private enum AnimationStep
	{
		START = 0,
		RUN = 1,
		STAND = 2,
		EVOLUTION = 3,
		JUMP = 4,
		BORN = 5,
		FINISH = 6,
	}
	private static SpiritBeastAnimation instance;
	public static SpiritBeastAnimation Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SpiritBeastAnimation();
			}
			return instance;
		}
	}

	private int animationType;
	private GameObject animationEffect;
	private bool isFinish;

	private GameObject uiAnchor;
	private List<GameObject> particleList;
	private AnimationStep curStep;
	Button overBtn;
	/// <summary>
	/// Fired once at FINISH and then cleared.
	/// </summary>
	public VoidCallback onFinishAnimation;
	/// <summary>
	/// Kept as a string, because it doubles as the model asset name. Type 0 increments it at BORN.
	/// </summary>
	private string mountID;
	private GameObject mountObj;
	private Dictionary<string, object> config;
	/// <summary>
	/// Holds the second half of a split wait, used by AddCallBack.
	/// </summary>
	private int delay;
	/// <summary>
	/// A callback passed while an earlier one is still pending is ignored, because only a null
	/// onFinishAnimation is replaced. type 0 selects the mount config, and any other type the pet
	/// config.
	/// </summary>
	public void Show(int type,string curMountID,VoidCallback callBack = null)
	{
		animationType = type;
		mountID = curMountID.ToString();
		if (onFinishAnimation == null) onFinishAnimation = callBack;
		mountObj = null;
		config = (type == 0) ? MountEvolutionConfig.getConfig() : MountEvolutionConfig.getPetConfig();
		PlayAnimaton(AnimationStep.START);
	}

	/// <summary>
	/// A zero delay cancels a pending first-stage timer and runs the step at once; the skip path
	/// uses this. Otherwise the wait is split: a timer of 1 runs AddCallBack, which adds a timer of
	/// delayTime-1 for the step. Example: 78 gives 1 then 77.
	/// </summary>
	private void PlayAnimaton(AnimationStep step,int delayTime = 0)
	{
		curStep = step;
		if (delayTime == 0) {
			FrameTimerManager.getInstance ("default").remove (new FrameTimeItem.OnTick0 (AddCallBack));
			PlayNextAnimation ();	
		}
		else {
			delay = delayTime - 1;
			FrameTimerManager.getInstance ("default").add (1, 1, new FrameTimeItem.OnTick0 (AddCallBack), null, -1);
		}
	}

	private void AddCallBack()
	{
		FrameTimerManager.getInstance ("default").add (delay, 1, new FrameTimeItem.OnTick0 (PlayNextAnimation), null, -1);
	}

	private void PlayNextAnimation()
	{
		switch (curStep)
		{

			case AnimationStep.START :

			StartAnimation ();

			break;

			// Moves the skip button to the top-right corner and sets its click handler. It
			// disables the main camera and moves the UI anchor 5000 units aside, so the cutscene's
			// own camera shows. FinishAnimation undoes both.
			case AnimationStep.RUN :
			{
				Vector3 v2 = MainPanel.topRight.transform.localPosition;
				overBtn.setLocation ((int)v2.x-100, (int)v2.y-100, -10);
				overBtn.onClick = OverEvolutionAnimation;
				GameWorld.main_camera.enabled = false;
				uiAnchor.transform.localPosition = new Vector3(5000,0,0);
				if (mountObj != null && mountObj.GetComponent<Animator>() != null)
				{
					mountObj.GetComponent<Animator>().SetInteger ("action",1);
				}
				PlayAnimaton(AnimationStep.STAND,78);
			}
			break;

			case AnimationStep.STAND :

			// A pet gets the egg particle, the egg model and the closing caption. A mount's
			// Animator parameter is reset, and the caption comes from "<mountID>.describe".
			if (animationType == 1)
			{
				LoadParticle("eggShow");
				LoadMount("petegg");
				SetDescribe(JsonUtil.getString(config,"finishEvloution.describe"),JsonUtil.getInt(config,"finishEvloution.time"));
			}
			else
			{
				if (mountObj != null && mountObj.GetComponent<Animator>() != null)
				{
					mountObj.GetComponent<Animator>().SetInteger ("action",0);
				}
				SetDescribe(JsonUtil.getString(config,mountID+".describe"),JsonUtil.getInt(config,mountID+".time"));
			}
			PlayAnimaton(AnimationStep.EVOLUTION,422);
			break;

			case AnimationStep.EVOLUTION :
			SetDescribe(JsonUtil.getString(config,"evolution.describe"),JsonUtil.getInt(config,"evolution.time"));
			PlayAnimaton(AnimationStep.JUMP,123);
			break;

			case AnimationStep.JUMP :
			if (mountObj != null && mountObj.GetComponent<Animator>() != null)
			{
				mountObj.GetComponent<Animator>().SetInteger ("action",5);
			}
			PlayAnimaton(AnimationStep.BORN,28);
			break;

			// For a mount, the id is incremented (for example "1203" becomes "1204"), and the next
			// form is loaded and named. A pet loads its own model over the egg.
			case AnimationStep.BORN :
			LoadParticle("chongWu_zuoQi_Ending");
			if (animationType == 0)
			{
				mountID = (int.Parse(mountID)+1).ToString();
				LoadMount(mountID);
				SetDescribe(JsonUtil.getString(config,"finishEvloution.describe"),JsonUtil.getInt(config,"finishEvloution.time"));
			}
			else
			{
				LoadMount(mountID);
				SetDescribe(JsonUtil.getString(config,mountID+".describe"),JsonUtil.getInt(config,mountID+".time"));
			}
			ShowMountName();
			PlayAnimaton(AnimationStep.FINISH,100);
			break;

			// Reached by the timer chain or by the skip button. The callback is cleared after it
			// runs, so it fires at most once per pending callback.
			case AnimationStep.FINISH :
			FinishAnimation();
			if (onFinishAnimation != null)
			{
					onFinishAnimation();
					onFinishAnimation = null;
			}
			break;
		}
	}

	/// <summary>
	/// Sets up the cutscene before its scene bundle arrives. The step chain starts only in
	/// OnLoadAnimation.
	/// </summary>
	private void StartAnimation()
	{
		isFinish = false;
		uiAnchor = DataUtils.getUIRootCamera.transform.Find("Anchor").gameObject;

		Vector3 v2 = MainPanel.topRight.transform.localPosition;
		overBtn = UICreate.createButton(uiAnchor.transform.parent.gameObject,"",(int)v2.x-100, (int)v2.y-100, 125, 60, 24);
		overBtn.name = "over";
		overBtn.atlas = MyUISettings.atlas2;
		overBtn.styleName = "skipButton";
		overBtn.setSize (72,72);
		// Creates the caption label early, so later steps only change its text.
		SetDescribe("",0);
		particleList = new List<GameObject>();
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("chongWu_zuoQi_zhanShi_ALLobj","sceneEffect"),OnLoadAnimation, null, null, null, 2);
		// Music is muted only when sound effects are on. FinishAnimation restores it under the
		// same test.
		if (SettingData.getInstance().VoData.IsSound_Effect)
		{
			AudioManager.muteAllMusic();
			AudioManager.play("SpiritBeastAnimation",false);
			AudioUtil.isAllMute = true;
		}
	}

	/// <summary>
	/// Sets isFinish first, so mount or particle loads still in flight release their bundles
	/// instead of instantiating. Both timer stages are removed, so no queued step runs after
	/// teardown.
	/// </summary>
	private void FinishAnimation()
	{
		isFinish = true;

		FrameTimerManager.getInstance ("default").remove (new FrameTimeItem.OnTick0 (AddCallBack));
		FrameTimerManager.getInstance ("default").remove (new FrameTimeItem.OnTick0 (PlayNextAnimation));

		if (SettingData.getInstance().VoData.IsSound_Effect)
		{
			AudioUtil.isAllMute = false;
			AudioManager.playAllMusic();
			AudioManager.stop(UrlManager.GetAudioPath("SpiritBeastAnimation"));
		}

		GameObject.Destroy(describe.gameObject);
		describe = null;
		if (mountName != null)
		{
			GameObject.Destroy(mountName.gameObject);
			mountName = null;
		}
		if (mountObj != null)
		{
			GameObject.Destroy(mountObj);
			mountObj = null;
		}
		if (particleList != null)
		{
			GameObject go;
			int len = particleList.Count;
			for (int i = 0;i < len;i++)
			{
				go = particleList[i];
				// Each particle GameObject is named after its bundle, so the name rebuilds the URL
				// to release.
				particleName = go.name;
				GameObject.Destroy(go);
				LoadManager.getInstance ().removeResource (UrlManager.ModelPath(particleName,"sceneEffect"));
				go = null;
			}
			particleList.Clear();
			particleList = null;
		}
		GameObject.Destroy(overBtn.gameObject);
		overBtn = null;
		FrameTimerManager.getTimer("default").remove(ClearDescribe);
		GameObject.Destroy(animationEffect);
		animationEffect = null;
		// Restores what the RUN step hid: the main camera and the UI anchor's position.
		GameWorld.main_camera.enabled = true;
		uiAnchor.transform.localPosition = Vector3.zero;
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath("petegg","mounts"));
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath("chongWu_zuoQi_zhanShi_ALLobj","sceneEffect"));
	}

	private UILabel mountName;
	/// <summary>
	/// The name label is created once and reused. Its text is the "&lt;mountID&gt;.name" config
	/// entry.
	/// </summary>
	private void ShowMountName()
	{
		if (mountName == null)
		{
            mountName = UICreate.createLabel(uiAnchor.transform.parent.gameObject, "", 0, 0, 100, 30, 20);
			mountName.name = "mountName";
			mountName.fontSize = 60;
			mountName.pivot = UIWidget.Pivot.Left;
			mountName.overflowMethod = UILabel.Overflow.ResizeHeight;
			mountName.spacingY = 17;
			mountName.effectStyle = UILabel.Effect.Outline;
			mountName.SetDimensions(100,100);
			mountName.transform.localPosition = new Vector3(-450,38,0);
			mountName.applyGradient = true;
			mountName.gradientBottom = new Color(0.4117647f,0.3529412f,0.15294118f);
		}
		mountName.text = JsonUtil.getString(config,mountID+".name");
	}

	private UILabel describe;
	private void SetDescribe(string content,int stayTime)
	{
		if (describe == null)
		{
            describe = UICreate.createLabel(uiAnchor.transform.parent.gameObject, "", 0, 0, 100, 30, 20);
			describe.name = "describe";
			describe.fontSize = 25;
			describe.pivot = UIWidget.Pivot.Left;
			describe.overflowMethod = UILabel.Overflow.ResizeHeight;
			describe.effectStyle = UILabel.Effect.Outline;
			describe.SetDimensions(585,100);
			describe.transform.localPosition = new Vector3(-292,-250,0);
		}
		describe.text = content;
		// A stayTime above zero clears the caption after that many seconds. Zero leaves the text
		// until it is replaced.
		if (stayTime > 0)
			FrameTimerManager.getTimer("default").add(stayTime,1,ClearDescribe);
	}

	private void OverEvolutionAnimation(GameObject go)
	{
		PlayAnimaton(AnimationStep.FINISH);
	}

	private void ClearDescribe()
	{
		describe.text = "";
	}

	/// <summary>
	/// Replaces any earlier instance, and places the scene at z 8000, away from the UI. The
	/// embedded camera's AudioListener is destroyed, because Unity expects a single active listener
	/// in a scene. A pet starts with the spirit particle and a mount with its model. RUN follows
	/// after 6 ticks.
	/// </summary>
	private void OnLoadAnimation(LoadParam param)
	{
		if (animationEffect != null)
		{
			GameObject.Destroy(animationEffect);
			animationEffect = null;
		}
		animationEffect = GameObject.Instantiate(param.assetbundle.Load("chongWu_zuoQi_zhanShi_ALLobj")) as GameObject;
		if (animationEffect == null) return;
		animationEffect.transform.parent = null;
		animationEffect.transform.position = new Vector3(0,0,8000);
		animationEffect.transform.localEulerAngles = Vector3.zero;
		animationEffect.transform.localScale = Vector3.one;
		Transform cam = animationEffect.transform.Find("camMove02/Point002/camSping/Main Camera");
		GameObject.Destroy(cam.GetComponent<AudioListener>());
		if (animationType == 1)
		{
			LoadParticle("chongWu_jingLing");
		}
		else
		{
			LoadMount(mountID);
		}
		PlayAnimaton(AnimationStep.RUN,6);

		LoadManager.getInstance().removeResource(param.url);
	}

	private string lastMountID;
	/// <summary>
	/// The previous model is destroyed and its bundle released under lastMountID. The new id then
	/// becomes lastMountID, which OnLoadMount uses as the asset name.
	/// </summary>
	private void LoadMount(string id)
	{
		if (mountObj != null) {
			GameObject.Destroy (mountObj);
			mountObj = null;	
            LoadManager.getInstance().removeResource(UrlManager.ModelPath(lastMountID, "mounts"));
		}
		lastMountID = id;
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath(lastMountID,"mounts"),OnLoadMount, null, null, null, 2);
	}
	private void OnLoadMount(LoadParam param)
	{
		// A late load after the cutscene has ended, or before the scene exists, is ignored and its
		// bundle released.
		if (!isFinish && animationEffect != null) {
			// The model sits on the pedestal node inside the scene. The egg model is scaled by
			// 350, and other models keep a scale of 1.
			mountObj = GameObject.Instantiate (param.assetbundle.Load (lastMountID,typeof(GameObject))) as GameObject;
			Transform mountPos = animationEffect.transform.Find ("chongWu_zuoQi_taizi01/T1Motion/tai zi1/AnimalMotionGRP");
            if (mountObj != null)
            {
                mountObj.transform.parent = mountPos;
                mountObj.transform.localPosition = Vector3.zero;
                mountObj.transform.localEulerAngles = new Vector3(0, 0, -4);
                mountObj.transform.localScale = Vector3.one * (lastMountID.Equals("petegg") ? 350 : 1);
                if (mountObj.GetComponent<Animator>() != null)
                {
                    mountObj.GetComponent<Animator>().SetInteger("action", 0);
                }
            }
		}
		LoadManager.getInstance().removeResource(param.url);
	}

	private string particleName;
	/// <summary>
	/// particleName is shared with OnLoadParticle, which reads it to pick the asset and its
	/// placement.
	/// </summary>
	private void LoadParticle(string name)
	{
		particleName = name;
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(particleName,"sceneEffect"),OnLoadParticle, null, null, null, 2);
	}
	private void OnLoadParticle(LoadParam param)
	{
		if (isFinish || particleList == null)
		{
			LoadManager.getInstance().removeResource(param.url);
			return;
		}
		GameObject effect = GameObject.Instantiate(param.assetbundle.Load(particleName)) as GameObject;
		particleList.Add(effect);
		// The ending particle attaches to the scene's change node. Other particles are placed at
		// world z 8000, where the scene is.
		if (particleName.Equals("chongWu_zuoQi_Ending"))
		{
			effect.transform.parent = animationEffect.transform.Find("powerGRP/changeOBJ");
			effect.transform.localPosition = Vector3.zero;
		}
		else
		{
			effect.transform.parent = null;
			effect.transform.localPosition = new Vector3(0,0,8000);
		}
		effect.name = particleName;
		effect.transform.localScale = Vector3.one;
		effect.transform.localEulerAngles = Vector3.zero;
		LoadManager.getInstance().removeResource(param.url);
	}
}
