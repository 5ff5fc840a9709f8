/*
 * Runs one step of an input tutorial chosen by data.step. A nearly transparent full-screen mask
 * covers the UI while tip effects point at the joystick (step 1) or at the skill buttons (other
 * steps). Effects load asynchronously, and loadTipsIconBodyComplete places them in tipEffect and
 * tipEffect2. Step 1 ends when the joystick moves; other steps end after 60 frames. Both paths go
 * through onEnd(int), which clears the static instance, removes the mask and fires onOver.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class DramaExeMask {
	public static DramaExeMask instance;
    public UIEventListener.VoidDelegate onOver;
	private GameObject touch;
    public DramaExeVO data;
    private GameObject tipEffect;
    private GameObject tipEffect2;
    private GameObject maskGo;

    public void start()
    {
        if (maskGo == null)
        {
            createBg();
        }
		if (data.step == 1) {
			touch = DataUtils.getJoyStickGo;
			// Depth 6 puts the joystick's panel above the mask panel at depth 5. check1 sets it
			// back to 1.
			touch.transform.parent.GetComponent<UIPanel> ().depth=6;
			FrameTimerManager.getInstance ().add (1, 0,check1);
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_FXJ", "effects"), loadTipsIconBodyComplete);
		} else {
			GameObject g1 = DataUtils.getSkillGo;
			// A UIPanel at depth 20 lifts the skill buttons above the mask. destroy later removes
			// this same component.
			g1.AddComponent<UIPanel> ().depth = 20;
			g1.SetActive(false);
			g1.SetActive (true);
			if (data.step == 2) {
				var skills =new   System.Collections.Generic.List<int>
				{
					0,
					0,
					0,
					0,
					0,
				};
				// Step 2 writes the same skill id into slots 1 and 2 of SkillConst.BASIC_SKILL. It
				// gives the icon panel a five-slot list with only the first slot filled.
				SkillConst.BASIC_SKILL [1]=SkillConst.BASIC_SKILL [2] = 413000001;
				skills [0] = 413000001;
				SkillIconPanel.getInstance().setSkillData (skills);
				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("yinDaoTiShi", "effects"), loadTipsIconBodyComplete);
				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_DJ", "effects"), loadTipsIconBodyComplete);
			}
			//攻击引导
			if (data.step == 3) {
				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("exyindao1", "effects"), loadTipsIconBodyComplete);
				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_BSJ", "effects"), loadTipsIconBodyComplete);
			} 
			//守护引导
			if (data.step == 4) {
				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("exyindao1", "effects"), loadTipsIconBodyComplete);
				LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_SH", "effects"), loadTipsIconBodyComplete);
			}
			FrameTimerManager.getInstance ().add (60, 1, onEnd);
		}
		instance = this;
    }
    private void check1()
    {
		// Polled every frame, step 1 ends as soon as the joystick's local x is anything but 70.
		if (touch.transform.localPosition.x != 70) {
			FrameTimerManager.getInstance ().remove (check1);
			touch.transform.parent.GetComponent<UIPanel> ().depth=1;
			onEnd (1);
		}
    }
    private void onEnd()
    {
		onEnd (data.step);
    }
    public void onEnd(int type)
    {
		instance = null;
		// Step 1 restores mainUI depth and removes its tip effect at once. Other steps keep their
		// effects for 120 more frames before destroy.
		if (data.step == 1) {
			GameObject.Find ("mainUI").GetComponent<UIPanel>().depth=0;
			
			UnityEngine.Object.DestroyObject (tipEffect2);
		} else {
			FrameTimerManager.getInstance ().add (120, 1, destroy);
		}
		FrameTimerManager.getInstance ().remove (onEnd);
		if (maskGo){
			UnityEngine.GameObject.Destroy (maskGo);
		}
		if (onOver != null)
			onOver (null);
    }
    private void destroy()
    {
		UnityEngine.GameObject.Destroy (DataUtils.getSkillGo.GetComponent<UIPanel> ());
		if (tipEffect != null)
			UnityEngine.Object.DestroyObject (tipEffect);
		if (tipEffect2 != null)
			UnityEngine.Object.DestroyObject (tipEffect2);
    }
    private void createBg()
    {
        maskGo = UICreate.createGameObject(DataUtils.getAnchorUIGo, 0, 0, 0);
        maskGo.name = "mask";
		maskGo.AddComponent<UIPanel> ().depth = 5;
		maskGo.transform.localPosition = new Vector3(0, 0, 100);
        // The sprite spans the full screen at 0.1 alpha and is given onClick, which does nothing.
        UISprite bg = UICreate.createUISprite(maskGo, "black_bg", 0, 0, onClick, null, 0);
        bg.alpha = 0.1f;
        bg.SetDimensions((int)MainWinUtil.fullScreenWidth, (int)MainWinUtil.fullScreenHeight);
    }
    public void loadTipsIconBodyComplete(LoadParam param)
    {
		// The url substring picks the effect. yinDaoTiShi and exyindao1 go into tipEffect and the
		// GUI_ effects into tipEffect2, so each step loads at most one of each. GUI_FXJ is
		// attached to the joystick and the rest to the skill buttons. The resource is released
		// after every load.
		if (param.url.IndexOf ("yinDaoTiShi") >= 0) {
			tipEffect = (GameObject)GameObject.Instantiate (param.assetbundle.Load ("yinDaoTiShi", typeof(GameObject)));
			//攻击
			createEffect(tipEffect   , DataUtils.getSkillGo.transform, new Vector3(107, -92, 0),0.6f);
		}
		else if (param.url.IndexOf ("exyindao1") >= 0) {
			tipEffect = (GameObject)GameObject.Instantiate (param.assetbundle.Load ("exyindao1", typeof(GameObject)));
			createEffect(tipEffect   , DataUtils.getSkillGo.transform, new Vector3(-75 , 102, 0));
		} else if (param.url.IndexOf ("GUI_BSJ") >= 0) {
			tipEffect2 = (GameObject)GameObject.Instantiate (param.assetbundle.Load ("GUI_BSJ", typeof(GameObject)));
			createEffect(tipEffect2   , DataUtils.getSkillGo.transform, new Vector3( 23, 151, 0));
		} else if (param.url.IndexOf ("GUI_DJ") >= 0) {
			tipEffect2 = (GameObject)GameObject.Instantiate (param.assetbundle.Load ("GUI_DJ", typeof(GameObject)));
			createEffect(tipEffect2   , DataUtils.getSkillGo.transform, new Vector3(-150,-90, 0));
		} 
		//移动
		else if (param.url.IndexOf ("GUI_FXJ") >= 0) {
			tipEffect2 = (GameObject)GameObject.Instantiate (param.assetbundle.Load ("GUI_FXJ", typeof(GameObject)));
			createEffect(tipEffect2   , touch.transform, new Vector3( 0,130, 0));
		} else if (param.url.IndexOf ("GUI_SH") >= 0) {
			tipEffect2 = (GameObject)GameObject.Instantiate (param.assetbundle.Load ("GUI_SH", typeof(GameObject)));
			createEffect(tipEffect2   , DataUtils.getSkillGo.transform, new Vector3(23, 151, 0));
		}
        LoadManager.getInstance().removeResource(param.url);
		
    }
	private void createEffect(GameObject tipEffect, Transform parent,Vector3 position,float size=1f){
		tipEffect.transform.parent = parent;
		tipEffect.transform.localPosition = position;
		tipEffect.transform.localScale = new Vector3(1,1,1);
		EffectUitl.resetShader (tipEffect.transform);
		// A size of 1 leaves the particles as authored. Any other size, such as 0.6 for
		// yinDaoTiShi, is set as startSize on the ParticleSystem of each direct child only.
		if (size == 1)
			return;
		for (int i = 0; i < tipEffect.transform.childCount; i++) {
				GameObject gTmp=tipEffect.transform.GetChild(i).gameObject;
				if(gTmp!=null){
					ParticleSystem pTmp=gTmp.GetComponent<ParticleSystem>();
					if(pTmp!=null){
						pTmp.startSize =size;
					}
				}
		}
	}
    private void onClick(GameObject g)
    {
    }
}
