/*
 * Drives a pet growth tab: init builds the widgets once, clears leftover effects and sends
 * "sGetPetGrowUp", and setGrowUpValue then fills the progress bar, the material and cost labels
 * and four title cells in a paged drag list. The grow button sends "sPromotoPetGrowUp" with 0, or
 * with 1 after auto-buy or a confirmed gold cost, and rGrowUpHandler shows the result. On a
 * level-up it plays a fill effect, and after a frame delay playUpdateEffect calls effect(true),
 * which for a title level starts a load chain: model, then the chengHao animation, then the fly
 * and lighten effects. A timed Invoke chain follows: loadlightenEffectDelay at 3s, delayShowOther
 * 1s later, then delayHideImg 2s later. isPlayOver blocks new grow requests until that chain ends,
 * and dispose releases every object and bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

/// <summary>
/// Besides the growth panel, the class answers the ITabbed queries through isCreated, getTitle and
/// getEnglishTitle.
/// </summary>
public class PetGrowUp:MonoBehaviour,ITabbed
{

	/// <summary>
	/// Holds "0" until setGrowUpValue reads the current level's material ID. While it is "0",
	/// sendGrowUpHandler shows an alert instead of sending, and onBoxChange keeps the gold cost
	/// labels hidden.
	/// </summary>
	private string needID = "0";
	/// <summary>
	/// Material count for the current level, compared with the bag count and passed to
	/// petUtils.requestMoney.
	/// </summary>
	private int needCount = 0;
	private GameObject lightenEffectGo;
	private PetGrowUpItem currentGrowUpGO;
	private PetGrowUpItem nextGrowUpGO;
	private GameObject effectUpAni;
	private GameObject effectTxtUpAni;
	private ProgressBar growUpProgress;
	private Button growUpBtn;
	private int growUpValue;
	/// <summary>
	/// Latest data from setGrowUpValue and null before the first call. rGrowUpHandler,
	/// playUpdateEffect, effect and setMoney all read its growth_level, so they need setGrowUpValue
	/// to have run first.
	/// </summary>
	private PetGrowUpVO currentVO;
	/// <summary>
	/// Set by createUI so that init builds the widgets only on its first call.
	/// </summary>
	private bool isCreate=false;

	/// <summary>
	/// Holds the interactive widgets; imgConteng below holds the backgrounds and arrows one step
	/// further back on z (0.1).
	/// </summary>
	private GameObject content;
	private GameObject imgConteng;

	private UILabel desLab;
	private MoneyLabel copperLab;
	/// <summary>
	/// Growth config read with keys such as "&lt;level&gt;.needGrowUpValue",
	/// "&lt;level&gt;.needDanMedicineID", "title.&lt;i&gt;" and "maxLvl". It is loaded in createUI,
	/// so init must run before any data arrives.
	/// </summary>
	private Dictionary<string ,object> growData;

	private CheckBox buySomething;
	private MoneyLabel moneylab;
	private UILabel moneyCost;

	/// <summary>
	/// Passed to dragList.dragable and never changed in this class, so the title list only moves
	/// through the arrows and goToPage.
	/// </summary>
	private bool isDragEnable = false;
	private CustomInlayButton arrow_left;
	private CustomInlayButton arrow_right;
	private DragList2 dragList ;
	private float barLocation = 0;

	private int tempGrowUp = -1;



	/// <summary>
	/// Effect name chosen by effect() and loaded in chengHaoAniComplete. loadlightenEffectComplete
	/// resets it to "" so a later effect(true) on the same title passes the inequality check again.
	/// </summary>
	private string effectName;
	private int totalValue;
	/// <summary>
	/// X position for the fly and lighten effects: 200 by default, 495 when effect() matches title
	/// index 3.
	/// </summary>
	private float effectX = 200;
	/// <summary>
	/// One lighten effect per title index 0..3, indexed by effect().
	/// </summary>
	private List<string> effectNameList = new List<string>(){ "GUI_chongWu_chengHao_green","GUI_chongWu_chengHao_blue",
		"GUI_chongWu_chengHao_purple","GUI_chongWu_chengHao_orange"};
	private UISprite bgs3;
	private UIAtlasSimpleBg rightfigure;
	private UIAtlasSimpleBg leftfigure;
	private UISprite bgs4;

	PetMaterialPanel clickDescPanel;

	/// <summary>
	/// False while the level-up animation chain runs. sendGrowUpHandler then returns right after
	/// the press effect. It becomes true again in delayHideImg, in init, and in effect() when the
	/// level matches no title.
	/// </summary>
	bool isPlayOver=true;

	private Image growTxtImage;
	private GameObject  flyEffectGo;
	/// <summary>
	/// Filled in createUI and indexed by currEffectIndex when the fly effect is loaded.
	/// </summary>
	private List<string> flyEffectName = new List<string>();
	private GameObject  growupButtonEffectGo;
	private GameObject  growUpEffectGo;
	private GameObject  progressLoadingUpGo;
	private GameObject  chengzhangEffectGo;
	/// <summary>
	/// Set on a grow press and consumed by the first of rGrowUpHandler, playUpdateEffect or
	/// setGrowUpValue to reach its check. This shows the chengzhang effect once per player press
	/// and not for data that arrives without a press.
	/// </summary>
	bool isGrowUpButtonClick = false;
	/// <summary>
	/// Each distinct model name that has been loaded, so dispose can release every model bundle.
	/// </summary>
	List<string> modelNameList = new List<string>();

	string petModelName;
	//创建模型
	GameObject petModel;
	//动画
	private GameObject  lightenEffectAniGo;
	/// <summary>
	/// Four PetGrowUpVO cells, one per title index. They are rebuilt when the level changes and
	/// handed to dragList on the first data and again in delayShowOther.
	/// </summary>
	List<object> tempValueList;

	/// <summary>
	/// Gold cost reply stored by setPanelMoney. If need_gold &gt; 0, a grow press without auto-buy
	/// asks for confirmation first.
	/// </summary>
	Proto51400152 needMoney;

	/// <summary>
	/// Points at the last constructed component and is cleared in dispose.
	/// </summary>
	public static PetGrowUp instance;

	public PetGrowUp()
	{
		instance=this;
	}
	/// <summary>
	/// Marks the next setGrowUpValue as the first, so it pushes the title cells into the drag list.
	/// </summary>
	void Start(){
		gameObject.name="PetGrowUp";
		transform.localScale=Vector3.one;
		isFirstSetData=true;
	}

	private bool isFirstSetData = true;

	/// <summary>
	/// Runs once from init, guarded by isCreate. The four effect loads at the end have callbacks
	/// that parent their objects to growUpBtn, growUpProgress and content, so those widgets must
	/// exist before the loads are started.
	/// </summary>
	private void createUI()
	{
		growData =  MountEvolutionConfig.getGrowUpConfig();
		content = UICreate.createGameObject(gameObject,0,0,0);
		UIPanel panel = content.AddComponent<UIPanel>();
		panel.depth = CutePetWindow.depth;
		content.transform.localPosition = new Vector3(0,10.6f,0);

		imgConteng = UICreate.createGameObject(gameObject,0,0,0);
		UIPanel panel2 = imgConteng.AddComponent<UIPanel>();
		panel2.depth = CutePetWindow.depth;
		imgConteng.transform.localPosition = new Vector3(0,0,0.1f);



		growUpBtn = UICreate.createButton(content,
		                                  LanUtil.getValue("105429"),
		                                  620,-280,125,60,24);
		growUpBtn.setSize(104,52);
		growUpBtn.name = "growUpBtn";
		growUpBtn.onClick = sendGrowUpHandler;
		
		desLab = UICreate.createLabel(content,"",0,0,100,30);
		desLab.transform.localPosition = new Vector3(45,-260,0);
		desLab.effectStyle = UILabel.Effect.None;

		//金钱标签
		copperLab = UICreate.createMoneyLabel(content,0,345,-260);
		copperLab.setLabelEffct(UILabel.Effect.None);
		copperLab.setIconVisible(false);
		copperLab.name = "copperLab";
		
		moneylab = UICreate.createMoneyLabel(content,3,415,-296);
		moneylab.setLabelEffct(UILabel.Effect.None);
		moneylab.name = "moneylab";
		
		moneyCost = UICreate.createBlackLabel(content,LanUtil.getValue("105405"),0,0,100,30);
		moneyCost.transform.localPosition = new Vector3(355,-297,0);
		moneyCost.name = "moneyCost";
		moneyCost.gameObject.SetActive(false);
		moneylab.gameObject.SetActive(false);
		
		buySomething = UICreate.createCheckBox(content, "checkbox", 0, 0);
		buySomething.name="autoUseBox";
		buySomething.setLocation(60, -295, 0);
		buySomething.setLabelEffect(UILabel.Effect.None);
		buySomething.setText("[1A251B]"+LanUtil.getValue("105407")+"[-]");
		buySomething.onStateChange = onBoxChange;
		buySomething.gameObject.SetActive(false);
		growUpProgress = UICreate.createProgressBar(content);
		growUpProgress.setLocation(48,-228);
		growUpProgress.styleName = "ProgressBarGreen";
		growUpProgress.setSize(600,26);
		growUpProgress.setMax(200);
		growUpProgress.setValue(0);
		growUpProgress.setText("");
		growUpProgress.name="growUpProgress";

		GameObject upGO = new GameObject();
		currentGrowUpGO = upGO.AddComponent<PetGrowUpItem>();
		upGO.transform.parent = content.transform;
		upGO.transform.localPosition = new Vector3(145f,-105,-1);
		upGO.name = "leftGrowPanel";
		upGO.transform.localScale = Vector3.one;

		GameObject downGO = new GameObject();
		nextGrowUpGO = downGO.AddComponent<PetGrowUpItem>();
		downGO.transform.parent = content.transform;
		downGO.transform.localPosition = new Vector3(545f,-105,-1);
		downGO.name = "rightGrowPanel";
		downGO.transform.localScale = Vector3.one;
		// The clip window is 575 wide and each title cell is 290 wide, with the first page
		// starting at x=144. The arrow handlers and goToPage move the window in 290 steps.
		dragList = new DragList2(content,new Vector4(144,0 ,575,100),DragList.Vertical,"dragList2");
		dragList.setCell<PetTitle>(95,290,1,1,0,0);
		dragList.setLocation(198,-377,-1);
		dragList.setBarVisible(false);
		dragList.depth=CutePetWindow.depth+1;

		bgs3=UICreate.createUISprite(imgConteng,"rightArrow",345,-100,null,null,0);
		bgs3.SetDimensions(110,60);
		bgs3.depth=1;



		bgs4=UICreate.createUISprite(imgConteng,"defaultBaseboard3",343,-363);
		bgs4.SetDimensions(690, 125);
		bgs4.name = "bgs4";
		bgs4.depth=-1;

		leftfigure=UICreate.createUIAtlasSimpleBg(imgConteng,UrlManager.ModuleAtlasPath("pet","leftFigure","uiatlas"),35,-362,56,110,0);
		leftfigure.name="leftfigure";

		rightfigure=UICreate.createUIAtlasSimpleBg(imgConteng,UrlManager.ModuleAtlasPath("pet","rightFigure","uiatlas"),651,-362,56,110,0);
		rightfigure.name="rightfigure";

		arrow_left = UICreate.createCustomInlayButton(imgConteng, "left_arrow","left_arrow", "left_arrow_gray", "left_arrow_gray",
		                                  35,-363,onLeftClick);
		arrow_right= UICreate.createCustomInlayButton(imgConteng, "right_arrow", "right_arrow", "right_arrow_gray", "right_arrow_gray",
		                                  655,-363,onRightClick);

		arrow_left.onClick = onLeftClick;
		arrow_right.onClick = onRightClick;
		arrow_left.setDepth(1);
		arrow_right.setDepth(1);

		// Material description panel added on this GameObject and released in dispose.
		clickDescPanel=gameObject.AddComponent<PetMaterialPanel>();
		clickDescPanel.setType(2);
		clickDescPanel.setVPositon(new Vector3(303,-170,0));
		clickDescPanel.name="clickDescPanel";

		isCreate = true;

		// Order matches the title indexes 0..3 used for effectNameList, so currEffectIndex selects
		// the same title's fly effect.
		flyEffectName.Add("GUI_greenPointMotion");
		flyEffectName.Add("GUI_bluePointMotion");
		flyEffectName.Add("GUI_purplePointMotion");
		flyEffectName.Add("GUI_orangePointMotion");
		flyEffectName.Add("GUI_redPointMotion");

		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_buttonHLight_Middle","effects/petMount"),loadButtonEffectComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_VIP_ButtonDown","effects/vip"),loadGrowUpEffectComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_VIP_loadingUp","effects/vip"),progressLoadingUpComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_CW_chengZhang","effects/petMount"),loadChengZhangComplete,null,null,null,2);

		// During the newbie guide, the grow button is the guided target.
		if(NewBieUtil.IsGuiding())
		{
			NewBieUtil.ShowGuiding (growUpBtn, NewBieUtil.GuideOver);


		}      

	}
	void onLeftClick( GameObject go)
	{

		onLeftMove(1);
	}

	/// <summary>
	/// The visible left edge is baseClipRegion.x plus clipOffset.x. From 434, 434-290 = 144 is
	/// allowed and the window moves one page. At 144, 144-290 is below 144, so it returns. The
	/// window shifts left by 290*step while the list transform shifts right by the same amount.
	/// </summary>
	void onLeftMove(int step)
	{

		int baseClipRegionX = (int)(dragList.uiPanel.baseClipRegion.x+dragList.uiPanel.clipOffset.x);
		if(baseClipRegionX-290 < 144){
			return ;
		}
		dragList.uiPanel.baseClipRegion = new Vector4(dragList.uiPanel.baseClipRegion.x-290*step,
		                                              0.0f, 575.0f, 100.0f);
		Transform tf = dragList.myDragScrollList.transform;
		tf.localPosition = new  Vector3(tf.localPosition.x+290*step,0,0);
	}
	/// <summary>
	/// Index is the page 0..3. Each clip x is 290 past the previous one, and each list x is 290
	/// lower.
	/// </summary>
	static float[] baseClipRegionX = new float[]{144, 434, 724, 1014};
	static float[] transPostionX = new float[]{1,-289,-579, -869};
	/// <summary>
	/// Sets absolute positions instead of stepping, so page must be within 0..3.
	/// </summary>
	void goToPage(int page)
	{
		dragList.uiPanel.baseClipRegion = new Vector4(baseClipRegionX[page],
		                                              0.0f, 575.0f, 100.0f);
		Transform tf = dragList.myDragScrollList.transform;
		tf.localPosition = new  Vector3(transPostionX[page],0,0);
	}
	void onRightClick( GameObject go)
	{
		onRightMove(1);
	}
	/// <summary>
	/// From 434, 434+290 = 724 is not above 724, so the window moves to 724. At 724, 1014 exceeds
	/// the limit and the call returns.
	/// </summary>
	void onRightMove(int step)
	{
		int baseClipRegionX = (int)(dragList.uiPanel.baseClipRegion.x+dragList.uiPanel.clipOffset.x);
		if(baseClipRegionX+290 > 724)
		{return ;}
		dragList.uiPanel.baseClipRegion = new Vector4(dragList.uiPanel.baseClipRegion.x+290*step,
		                                              0.0f, 575.0f, 100.0f);
		Transform tf = dragList.myDragScrollList.transform;
		tf.localPosition = new  Vector3(tf.localPosition.x-290*step,0,0);

	}
	/// <summary>
	/// The choice is stored in MountAndPetDataCenter.petGrowAutoBuy, and setGrowUpValue restores it
	/// from there. The gold cost labels follow the box only when the level needs a material.
	/// </summary>
	void onBoxChange( bool state )
	{
		setNeedMoneyLabel();
		MountAndPetDataCenter.petGrowAutoBuy=state;
		if(needID != "0")
		{
			moneyCost.gameObject.SetActive(buySomething.Selected);
			moneylab.gameObject.SetActive(buySomething.Selected);
		}
	}

	/// <summary>
	/// Third link in the level-up chain, started by effect(). It replaces any earlier model, keeps
	/// the new one hidden and idle at animation speed 0.8, releases the bundle and then loads the
	/// chengHao animation.
	/// </summary>
	void loadMountsComplete(LoadParam param)
	{
		if(petModel != null) 
		{
			UnityEngine.Object.Destroy(petModel);
		}

		// petModelName must still hold the name set by effect() before the load started.
		petModel = UnityEngine.Object.Instantiate(param.assetbundle.Load(petModelName,typeof(GameObject)),transform.localPosition,Quaternion.identity) as GameObject;
		petModel.SetActive(false);
		petModel.transform.parent = gameObject.transform;
		petModel.transform.localScale = Vector3.one;
		petModel.transform.localPosition = new Vector3(200 ,-188,-40);
		petModel.transform.eulerAngles = new Vector3(0,120,0);
		petModel.SetActive(false);
		if(petModel != null) 
		{
			Animator ani = petModel.GetComponent<Animator>();
			ani.SetInteger("action",0);
			ani.speed = 0.8f;
		}
		
		LoadManager.getInstance().removeResource(param.url);

		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chengHao_ani","effects/petMount"),chengHaoAniComplete,null,null,null,2);
	}

	/// <summary>
	/// The press effect plays and is hidden 0.8s later even when the request is blocked.
	/// stopAudioEffectHandler runs before the request so leftover title effects and sounds do not
	/// overlap the new result.
	/// </summary>
	void sendGrowUpHandler(GameObject go)
	{

		if(growUpEffectGo!=null)growUpEffectGo.SetActive(true);
		Invoke("delayStopGrowUpEffect",0.8f);
		if(!isPlayOver)return ;

		if(needID == "0")
		{
			OperateAlert.getInstance().show(LanUtil.getValue("105430"));
			return;
		}
		//新功能  自动购买
		isGrowUpButtonClick = true;
		stopAudioEffectHandler();
		// With auto-buy, or with no gold cost, no dialog is shown. The two paths send 1 and 0
		// respectively, and a confirmed dialog sends 1 through yesHandler.
		if(buySomething.Selected)
			yesHandler();
		else
		{
			if(needMoney!= null && needMoney.need_gold > 0)
			{
				MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue("105495"),needMoney.need_gold),yesHandler,LanUtil.getValue("105494"));
			}else{
				AppFacade.getInstance().SendNotification("sPromotoPetGrowUp",0);
			}
		}
	}
	void yesHandler()
	{
		AppFacade.getInstance().SendNotification("sPromotoPetGrowUp",1);
	}

	/// <summary>
	/// Reports the result of a grow request. On failure change_value is negated for display, so -3
	/// shows as 3. An upgrade_flag of 1 blocks new presses, hides and cancels any running title
	/// sequence, and plays the fill effect. It then shows a full bar and schedules playUpdateEffect
	/// on the frame timer to show the real value.
	/// </summary>
	public void rGrowUpHandler(PetGrowUpVO vo)
	{


		if(vo.success_flag == 1)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("105431") + vo.change_value + LanUtil.getValue("105433"));
		}else
			OperateAlert.getInstance().show(LanUtil.getValue("105432")  + (-vo.change_value) + LanUtil.getValue("105433"));

		if(vo.upgrade_flag == 1)
		{

			isPlayOver = false;
			if(null != growTxtImage && null != growTxtImage.gameObject)
			{
				growTxtImage.gameObject.SetActive(false);
			}

			if(petModel != null) 
			{
				petModel.SetActive(false);
			}
			
			if(lightenEffectAniGo != null) 
			{
				lightenEffectAniGo.SetActive(false);
			}

			CancelInvoke("loadlightenEffectDelay");
			CancelInvoke("delayHideImg");
			CancelInvoke("delayShowOther");

			
			if(effectUpAni == null)
			{
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chongwu_loading","effects/petMount"),loadUpdataEffectComplete,null,null,null,2);
			}else
			{
				// Toggling off then on restarts the already loaded effect from its beginning.
				effectUpAni.SetActive(false);
				effectUpAni.SetActive(true);
				AudioManager.play("pet_grow_full");

			}

			if(effectTxtUpAni == null)
			{
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_chengZhang_tiShengZITI","effects/petMount"),loadUpdataEffectTxtComplete,null,null,null,2);
			}else
			{
				effectTxtUpAni.SetActive(false);
				effectTxtUpAni.SetActive(true);
			}

			// Both read the same key, so the bar shows full, for example 120/120 for a need of
			// 120.
			int defalutMax = JsonUtil.getInt(growData,currentVO.growth_level+".needGrowUpValue");
			int value = JsonUtil.getInt(growData,currentVO.growth_level+".needGrowUpValue");

			growUpProgress.setMax(defalutMax);
			growUpProgress.setValue(value);
			growUpProgress.setText(value + "/" + defalutMax);

			// Marker x = 3 + fraction × (bg width − 7). With a width of 600 and a half-full bar, 3
			// + 0.5 × 593 = 299.5.
			if(progressLoadingUpGo != null) progressLoadingUpGo.transform.localPosition = new Vector3(3 + 1f* value/defalutMax * (growUpProgress.bg.width - 7),0,0);

			if(chengzhangEffectGo != null && isGrowUpButtonClick)
			{
				isGrowUpButtonClick = false;
				chengzhangEffectGo.SetActive(true);
				Invoke("delayStoChengZhangEffect",0.8f);
			}
			FrameTimerManager.getInstance().add(60,1,playUpdateEffect);
		}
	}

	/// <summary>
	/// Removes itself first so it runs only once. It hides the fill effects, shows
	/// currentVO.growth_value on the bar and calls effect(true), which starts the title sequence if
	/// the level equals a title threshold.
	/// </summary>
	void playUpdateEffect()
	{
		FrameTimerManager.getInstance().remove(playUpdateEffect);
		if(effectUpAni != null)
		{
			effectUpAni.SetActive(false);
		}
		if(effectTxtUpAni != null)
		{
			effectTxtUpAni.SetActive(false);
		}
		int defalutMax = JsonUtil.getInt(growData,currentVO.growth_level+".needGrowUpValue");
		int value = currentVO.growth_value;

		growUpProgress.setMax(defalutMax);
		growUpProgress.setValue(value);
		growUpProgress.setText(value + "/" + defalutMax);
		
		if(progressLoadingUpGo != null) progressLoadingUpGo.transform.localPosition = new Vector3(3 + 1f* value/defalutMax * (growUpProgress.bg.width - 7),0,0);

		if(chengzhangEffectGo != null && isGrowUpButtonClick)
		{
			isGrowUpButtonClick = false;
			chengzhangEffectGo.SetActive(true);
			Invoke("delayStoChengZhangEffect",0.8f);
		}
		effect(true);
	}

	/// <summary>
	/// Attaches the highlight effect to the grow button. Its child "plane 1" gets the named shader,
	/// and a MeshRenderer is added first if it has none.
	/// </summary>
	void loadButtonEffectComplete(LoadParam param)
	{
		growupButtonEffectGo = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_buttonHLight_Middle",typeof(GameObject))) as GameObject;
		growupButtonEffectGo.transform.parent = growUpBtn.transform;
		growupButtonEffectGo.transform.localScale = new Vector3(0.75f,1,1);
		growupButtonEffectGo.transform.eulerAngles = new Vector3(45 ,180,180);
		growupButtonEffectGo.transform.localPosition = new Vector3(0,2,0);

		Transform tmp = growupButtonEffectGo.transform.Find("plane 1");
		if(tmp != null)
		{
			GameObject go = tmp.gameObject;
			MeshRenderer mRenderer = go.GetComponent<MeshRenderer>();
			if(mRenderer == null)
			{
				mRenderer = go.AddComponent<MeshRenderer>();
			}
			mRenderer.renderer.material.shader   = Shader.Find("Custom/Particles/Alpha Blended_4k");
		}

	}

	/// <summary>
	/// Places the bar marker from the slider's current value with the same formula used elsewhere,
	/// because the bar may already be filled when this load finishes.
	/// </summary>
	void progressLoadingUpComplete(LoadParam param)
	{
		progressLoadingUpGo = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_VIP_loadingUp",typeof(GameObject))) as GameObject;
		progressLoadingUpGo.transform.parent = growUpProgress.transform;
		progressLoadingUpGo.transform.localScale = Vector3.one;
		progressLoadingUpGo.transform.eulerAngles = new Vector3(45 ,180,180);
		if(growUpProgress.uiSlider != null) progressLoadingUpGo.transform.localPosition = new Vector3(3 + growUpProgress.uiSlider.value * (growUpProgress.bg.width - 7),0,0);
	}

	void delayStopGrowUpEffect()
	{
		if(growUpEffectGo!=null)growUpEffectGo.SetActive(false);
	}

	/// <summary>
	/// Press effect under the grow button. It stays hidden until sendGrowUpHandler shows it for
	/// 0.8s.
	/// </summary>
	void loadGrowUpEffectComplete(LoadParam param)
	{
		growUpEffectGo = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_VIP_ButtonDown",typeof(GameObject))) as GameObject;
		growUpEffectGo.transform.parent = growUpBtn.transform;
		growUpEffectGo.transform.localScale = Vector3.one;
		growUpEffectGo.transform.eulerAngles = new Vector3(45 ,180,180);
		growUpEffectGo.transform.localPosition = Vector3.zero;
		growUpEffectGo.SetActive(false);//默认隐藏
	}

	void delayStoChengZhangEffect()
	{
		if(chengzhangEffectGo != null) chengzhangEffectGo.SetActive(false);
	}

	/// <summary>
	/// Placed at the progress bar's row (y −228). setGrowUpValue, rGrowUpHandler and
	/// playUpdateEffect show it for 0.8s after a player press.
	/// </summary>
	void loadChengZhangComplete(LoadParam param)
	{
		chengzhangEffectGo = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_CW_chengZhang",typeof(GameObject))) as GameObject;
		chengzhangEffectGo.transform.parent = content.transform;
		chengzhangEffectGo.transform.localScale = Vector3.one;
		chengzhangEffectGo.transform.eulerAngles = new Vector3(45 ,180,180);
		chengzhangEffectGo.transform.localPosition = new Vector3(344 ,-228,0);
		chengzhangEffectGo.SetActive(false);//默认隐藏
	}

	/// <summary>
	/// Replaces any earlier instance. The sound plays here on the first load; later level-ups
	/// replay it when rGrowUpHandler restarts the existing object.
	/// </summary>
	void loadUpdataEffectComplete(LoadParam param)
	{
		if(effectUpAni != null)
		{
			UnityEngine.Object.Destroy(effectUpAni);
		}
		effectUpAni = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_chongwu_loading")) as GameObject;
		effectUpAni.transform.parent = transform;
		effectUpAni.transform.localScale = Vector3.one;
		effectUpAni.transform.eulerAngles = new Vector3(45 ,0,180);
		effectUpAni.transform.localPosition = new Vector3(40 ,-218,-10);

		AudioManager.play("pet_grow_full");
		
		LoadManager.getInstance().removeResource(param.url);
	}
	
	void loadUpdataEffectTxtComplete(LoadParam param)
	{
		if(effectTxtUpAni != null)
		{
			UnityEngine.Object.Destroy(effectTxtUpAni);
		}
		effectTxtUpAni = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_chengZhang_tiShengZITI")) as GameObject;
		effectTxtUpAni.transform.parent = transform;
		effectTxtUpAni.transform.localScale = Vector3.one;
		effectTxtUpAni.transform.eulerAngles = Vector3.zero;
		effectTxtUpAni.transform.localPosition = new Vector3(160 ,-180,-10);
		
		LoadManager.getInstance().removeResource(param.url);
	}

	/// <summary>
	/// Creates the hidden chengHao animation and plays its sound. It then starts the fly effect
	/// load for currEffectIndex and the lighten effect load for effectName. loadlightenEffectDelay,
	/// due 3s later, uses the objects those two callbacks create.
	/// </summary>
	void chengHaoAniComplete(LoadParam param)
	{
		if(lightenEffectAniGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectAniGo);
		}
		lightenEffectAniGo = UnityEngine.Object.Instantiate(param.assetbundle.Load("GUI_chengHao_ani",typeof(GameObject))) as GameObject;
		lightenEffectAniGo.transform.parent = transform;
        lightenEffectAniGo.transform.localScale = Vector3.one;
		lightenEffectAniGo.transform.eulerAngles = Vector3.zero;
		lightenEffectAniGo.transform.localPosition = new Vector3(200 ,-180,-10);
		lightenEffectAniGo.SetActive(false);

		AudioManager.play("pet_chenghao");

		LoadManager.getInstance().removeResource(param.url);
		Invoke("loadlightenEffectDelay",3.0f);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(flyEffectName[currEffectIndex],"effects/petMount"),loadFlyEffectComplete,null,null,null,2);
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName,"effects/petMount"),loadlightenEffectComplete,null,null,null,2);
	}

	/// <summary>
	/// Any earlier fly effect is destroyed first. The new one waits hidden at effectX, −338 until
	/// loadlightenEffectDelay moves and shows it.
	/// </summary>
	void loadFlyEffectComplete(LoadParam param)
	{

		if(flyEffectGo != null)
		{
			UnityEngine.Object.Destroy(flyEffectGo);
			flyEffectGo = null;
		}
		flyEffectGo = UnityEngine.Object.Instantiate(param.assetbundle.Load(flyEffectName[currEffectIndex],typeof(GameObject))) as GameObject;
		flyEffectGo.SetActive(false);
		flyEffectGo.transform.parent = transform;
		flyEffectGo.transform.localScale = Vector3.one;
		flyEffectGo.transform.eulerAngles = new Vector3(45 ,180,180);
		flyEffectGo.transform.localPosition = new Vector3(effectX,-338,-10);

		LoadManager.getInstance().removeResource(param.url);


	}

	/// <summary>
	/// Any earlier lighten effect is destroyed first. The new one is placed at the same spot as the
	/// fly effect's later target and stays hidden until delayShowOther.
	/// </summary>
	void loadlightenEffectComplete(LoadParam param)
	{

		if(lightenEffectGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectGo);
			lightenEffectGo = null;
		}
		lightenEffectGo = UnityEngine.Object.Instantiate(param.assetbundle.Load(effectName,typeof(GameObject))) as GameObject;
		lightenEffectGo.SetActive(false);
		lightenEffectGo.transform.parent = transform;
		lightenEffectGo.transform.localScale = Vector3.one;
		lightenEffectGo.transform.eulerAngles = new Vector3(0 ,180,0);
		lightenEffectGo.transform.localPosition = new Vector3(effectX,-338,-10);

		effectName = "";
		LoadManager.getInstance().removeResource(param.url);
	}

	/// <summary>
	/// Shows the fly effect at (200, 0, 0). When the model and animation exist, it hides them,
	/// shows the title image and tweens the fly effect over 1s toward the lighten effect.
	/// delayShowOther is due after the same 1s, so the next step begins as the tween ends.
	/// </summary>
	void loadlightenEffectDelay()
	{

		flyEffectGo.transform.localPosition = new Vector3(200,0 ,0);
		flyEffectGo.SetActive(true);

		if(petModel != null && lightenEffectAniGo != null) 
		{
			petModel.SetActive(false);
			lightenEffectAniGo.SetActive(false);
			if(lightenEffectGo != null) lightenEffectGo.SetActive(false);
			growTxtImage.gameObject.SetActive(true);
			Invoke("delayShowOther",1.0f);
			Hashtable ht = new Hashtable();
			ht.Add("time",1.0f);
			ht.Add("islocal",true);
			// Falls back to the lighten effect's own placement if that effect has not been
			// created.
			ht.Add("position",lightenEffectGo != null ? lightenEffectGo.transform.localPosition : new Vector3(effectX,-338,-10));
			
			iTween.MoveTo(flyEffectGo,ht);
		}
	}

	/// <summary>
	/// Hides the fly effect, refreshes the title cells with the new level, reveals the lighten
	/// effect and queues the last step 2s later.
	/// </summary>
	void delayShowOther()
	{
		flyEffectGo.SetActive(false);
		dragList.setListData(tempValueList,false);
		dragList.dragable(isDragEnable);
		
		if(lightenEffectGo != null) 
		{
			lightenEffectGo.SetActive(true);
		}
		
		if(growTxtImage && null != growTxtImage.gameObject)
		{
			growTxtImage.gameObject.SetActive(false);
		}

		Invoke("delayHideImg",2.0f);
	}

	/// <summary>
	/// Last step of the chain: setting isPlayOver lets the grow button send requests again.
	/// </summary>
	void delayHideImg()
	{
		if(growTxtImage && null != growTxtImage.gameObject)
		{
			growTxtImage.gameObject.SetActive(false);
		}
		isPlayOver = true;
	}
	/// <summary>
	/// Count of title thresholds the level has reached (0..4). It is reset on every setGrowUpValue
	/// call but counted only when the level changed, so unchanged levels leave it at 0 and the page
	/// stays put.
	/// </summary>
	private int growLvl = 0;

	/// <summary>
	/// Main data entry, which needs init and createUI to have run because it uses growData and
	/// every widget. It updates the bar, the item panels, the material and cost labels and the
	/// auto-buy box, then moves to the current title page and asks petUtils for the gold cost.
	/// </summary>
	public void setGrowUpValue(PetGrowUpVO vo)
	{
		growLvl = 0;
		// Runs on the first data and on each level change. It rebuilds the four title cells,
		// counts reached titles, and schedules waitFun to set effectX and isPlayOver for the new
		// level.
		if(currentVO == null || currentVO.growth_level != vo.growth_level)
		{


			if(tempValueList == null)
			{
				tempValueList = new List<object>();
			}
			tempValueList.Clear();
			for(int i=0;i<4;i++)
			{
				PetGrowUpVO titleVo = new PetGrowUpVO();
				titleVo.growth_level =  vo.growth_level;
    			titleVo.index = i;
				tempValueList.Add(titleVo);

				// With thresholds title.0..title.3 of 1, 5, 10, 20, level 6 meets the first two,
				// so growLvl ends at 2.
				if(vo.growth_level >= JsonUtil.getInt(growData,"title."+i))
				{
					growLvl++;
				}

			}
			// Only the first data goes to the list directly. Later level changes reach it in
			// delayShowOther after the animation.
			if(isFirstSetData)
			{
				isFirstSetData = false;
				dragList.setListData(tempValueList,true);
				dragList.dragable(isDragEnable);
			}
			//5帧后延迟
			FrameTimerManager.getInstance().add(5,1,waitFun);

		}

		// Assigned after the level comparison above, which needs the previous value.
		currentVO = vo;
		totalValue = vo.growth_value;
		
		int defalutMax = JsonUtil.getInt(growData,currentVO.growth_level+".needGrowUpValue");
		int value = vo.growth_value;
		
		growUpProgress.setMax(defalutMax);
		growUpProgress.setValue(value);
		growUpProgress.setText(value + "/" + defalutMax);
		
		if(progressLoadingUpGo != null && null != growUpProgress.bg) progressLoadingUpGo.transform.localPosition = new Vector3(3 + 1f* value/defalutMax * (growUpProgress.bg.width - 7),0,0);


		if(chengzhangEffectGo != null && isGrowUpButtonClick)
		{
			isGrowUpButtonClick = false;
			chengzhangEffectGo.SetActive(true);
			Invoke("delayStoChengZhangEffect",0.8f);
		}

		currentGrowUpGO.setData(vo,"currentLvl");
		nextGrowUpGO.setData(vo,"nextLvl");

		// Re-enabled on every call and disabled again below at the configured maxLvl.
		growUpBtn.enable = true;
		///满级时候切换到满级的UI显示没有小的长条
		if(JsonUtil.getInt(MountEvolutionConfig.getGrowUpConfig(),"maxLvl") == vo.growth_level)
		{
			growUpBtn.enable = false;
			defalutMax = JsonUtil.getInt(growData,currentVO.growth_level+".needGrowUpValue");
			value = JsonUtil.getInt(growData,currentVO.growth_level+".needGrowUpValue");
			growUpProgress.setMax(defalutMax);
			growUpProgress.setValue(value);
			growUpProgress.setText(value + "/" + defalutMax);
			
			if(progressLoadingUpGo != null) progressLoadingUpGo.transform.localPosition = new Vector3(3 + 1f* value/defalutMax * (growUpProgress.bg.width - 7),0,0);

			if(chengzhangEffectGo != null && isGrowUpButtonClick)
			{
				isGrowUpButtonClick = false;
				chengzhangEffectGo.SetActive(true);
				Invoke("delayStoChengZhangEffect",0.8f);
			}
		}


		//物品材料
		needID = JsonUtil.getString(growData,currentVO.growth_level+".needDanMedicineID");
		needCount = JsonUtil.getInt(growData,currentVO.growth_level+".needDanMedicine");
		
		desLab.text = "[1A251B]" + LanUtil.getValue("105434") + "[-]" + ToolUtil.makeMaterialString5(needID,needCount,desLab,HorAligment.Right);
		copperLab.setText(MoneyConfig.makeMoneyString2(JsonUtil.getInt(growData,currentVO.growth_level+".needMoney"),4));

		// Places the copper label 30 past desLab's right edge. With desLab at x=45 and 100 wide,
		// it lands at 175.
		float locX=desLab.transform.localPosition.x+desLab.width+30;

		copperLab.transform.localPosition = new Vector3(locX ,-260,0);

		setNeedMoneyLabel();

		buySomething.gameObject.SetActive(true);
		buySomething.Selected = MountAndPetDataCenter.petGrowAutoBuy;

		// Shows the material and copper labels when the bag holds fewer than needCount and
		// auto-buy is on.
		if(PackListUtil.getInstance().getVoInBag(needID).counts < needCount && buySomething.Selected)
		{
			desLab.gameObject.SetActive(true);
			copperLab.gameObject.SetActive(true);
		}
		
		moneyCost.gameObject.SetActive(buySomething.Selected);
		moneylab.gameObject.SetActive(buySomething.Selected);
		
		///0是不需要道具的
		if(needID == "0")
		{
			copperLab.setIconVisible(false);
		}else
		{
			copperLab.setIconVisible(true);
		}

		//自动定位到现在的等级
		if(growLvl == 4){
			goToPage(3);
		}else if(growLvl == 3){
			goToPage(2);
		}else if(growLvl == 2){
			goToPage(1);
		}else if(growLvl == 1){
			goToPage(0);
		}

		// needID is parsed as an integer here, so the config value must be numeric text.
		petUtils.requestMoney(int.Parse(needID),needCount,JsonUtil.getInt(growData,currentVO.growth_level+".needMoney"));

	}
	/// <summary>
	/// Runs 5 frames after a level change. effect(false) loads nothing; it only sets effectX, and
	/// sets isPlayOver when the level matches no title.
	/// </summary>
	void waitFun()
	{
		effect(false);
	}

	/// <summary>
	/// Cancels any pending step of the animation chain and destroys leftover effects. Unity's ==
	/// null treats destroyed objects as missing, so later checks recreate them. It builds the UI on
	/// first use, hides the button effects, and requests data only when a pet is selected.
	/// </summary>
	public void init()
	{
		CancelInvoke("delayHideImg");
		CancelInvoke("loadlightenEffectDelay");
		CancelInvoke("delayShowOther");
		FrameTimerManager.getInstance().remove(waitFun);
		
		isFirstSetData = true;
		isPlayOver = true;
		if(lightenEffectGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectGo);
		}
		if(lightenEffectAniGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectAniGo);
		}
		if(petModel != null)
		{
			UnityEngine.Object.Destroy(petModel);
		}
		if(growTxtImage != null)
		{
			growTxtImage.dispose();
			UnityEngine.Object.Destroy(growTxtImage);

		}
		if(flyEffectGo != null)
		{
			UnityEngine.Object.Destroy(flyEffectGo);
		}

		if(effectUpAni != null)
		{
			UnityEngine.Object.Destroy(effectUpAni);
		}
		if(effectTxtUpAni != null)
		{
			UnityEngine.Object.Destroy(effectTxtUpAni);
		}

		if(!isCreate)
		{
			createUI();
		}
		if(growupButtonEffectGo!=null)
		{
			growupButtonEffectGo.SetActive(false);
		}
		if(chengzhangEffectGo!=null)
		{
			chengzhangEffectGo.SetActive(false);
		}

		if(MountAndPetDataCenter.currentSelectPet!=0)
		{
			AppFacade.getInstance().SendNotification("sGetPetGrowUp");
		}
	}
	/// <summary>
	/// Same teardown as init, plus it stops both sounds. It is called before every grow request so
	/// a running title sequence cannot overlap the new result.
	/// </summary>
	void stopAudioEffectHandler()
	{
		CancelInvoke("delayHideImg");
		CancelInvoke("loadlightenEffectDelay");
		CancelInvoke("delayShowOther");
		AudioManager.stop("pet_grow_full");
		AudioManager.stop("pet_chenghao");
		FrameTimerManager.getInstance().remove(waitFun);
		if(lightenEffectGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectGo);
		}
		if(lightenEffectAniGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectAniGo);
		}
		if(petModel != null)
		{
			UnityEngine.Object.Destroy(petModel);
		}
		if(growTxtImage != null)
		{
			growTxtImage.dispose();
			UnityEngine.Object.Destroy(growTxtImage);
		}
		
		if(flyEffectGo != null)
		{
			UnityEngine.Object.Destroy(flyEffectGo);
		}
		
		if(effectUpAni != null)
		{
			UnityEngine.Object.Destroy(effectUpAni);
		}
		if(effectTxtUpAni != null)
		{
			UnityEngine.Object.Destroy(effectTxtUpAni);
		}
	}

	/// <summary>
	/// Title index 0..3 chosen by effect(), and −1 before any match. It indexes flyEffectName in
	/// chengHaoAniComplete and loadFlyEffectComplete.
	/// </summary>
	private int currEffectIndex = -1;
	/// <summary>
	/// Checks titles from 3 down to 0 and stops at the first whose threshold equals the current
	/// level exactly, so a level between thresholds matches none. On a match with isShowEffect true
	/// and a new effect name, it prepares the title image and model name and starts the model load.
	/// </summary>
	private void effect(bool isShowEffect)
	{

		effectX = 200;
		for (int i=3; i>=0; i--) {
			if (currentVO.growth_level == JsonUtil.getInt (growData, "title." + i)) {
				if (i == 3) {
					effectX = 495;
				}
				if(effectName != effectNameList[i] && isShowEffect)
				{
					effectName = effectNameList[i];
					var dict =  MountEvolutionConfig.getPetConfig();
                    // The model comes from the pet config entry for this pet type, not from the
                    // growth config.
                    petModelName = JsonUtil.getString(dict,currentVO.petTypeID+".modelID");

					if(modelNameList.IndexOf(petModelName)== -1)
                    {
                        modelNameList.Add(petModelName);
                    }

                    if(growTxtImage == null)
                    {
                        growTxtImage = UICreate.createImage(content,"",270,-180,500,70);
                        growTxtImage.gameObject.SetActive(false);
                        growTxtImage.name = "txtImage";
                        growTxtImage.setDepth(1);
                    }
                    // Image number is i+1, so title indexes 0..3 map to images 1..4.
                    growTxtImage.Url = UrlManager.GetImagesPath("petGrow/"+(i+1)+".png");


					currEffectIndex = i;
                    LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(petModelName,"mounts"),loadMountsComplete,null,null,null,2);

				}
				return ;
			}
		}

		// Reached only when the level equals no title threshold, so no animation will run to clear
		// the flag later.
		isPlayOver = true;
	}

	/// <summary>
	/// Clears the static instance, cancels every timer and Invoke, releases widgets and effect
	/// objects, and removes the bundles for every effect name and every model in modelNameList.
	/// </summary>
	public void dispose()
	{
		instance=null;
		CancelInvoke("delayHideImg");
		CancelInvoke("loadlightenEffectDelay");
		CancelInvoke("delayShowOther");
		FrameTimerManager.getInstance().remove(playUpdateEffect);
		FrameTimerManager.getInstance().remove(waitFun);
		isFirstSetData = true;


		if(leftfigure!=null)
		{
			leftfigure.Clean();leftfigure=null;
		}
		if(rightfigure!=null)
		{
			rightfigure.Clean();rightfigure=null;
		}
		if(dragList!=null)
		{
			dragList.dispose();dragList=null;
		}

		if(growUpProgress != null)
		{
			growUpProgress.setMax(1);
			growUpProgress.setValue(0);
			growUpProgress.setText("");
			// Multiplying by 0 puts the marker at x=3, the bar's start.
			if(progressLoadingUpGo != null)	progressLoadingUpGo.transform.localPosition = new Vector3(3 + 0f * (growUpProgress.bg.width - 7),0,0);

		}
		if(lightenEffectGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectGo);
		}
		if(growupButtonEffectGo != null)
		{
			UnityEngine.Object.Destroy(growupButtonEffectGo);
			growupButtonEffectGo = null;
		}
		
		if(growUpEffectGo != null)
		{
			UnityEngine.Object.Destroy(growUpEffectGo);
			growUpEffectGo = null;
		}
		if(progressLoadingUpGo != null)
		{
			UnityEngine.Object.Destroy(progressLoadingUpGo);
			progressLoadingUpGo = null;
		}
		
		if(chengzhangEffectGo != null)
		{
			UnityEngine.Object.Destroy(chengzhangEffectGo);
			chengzhangEffectGo = null;
		}
		if(lightenEffectAniGo != null)
		{
			UnityEngine.Object.Destroy(lightenEffectAniGo);
		}
		if(petModel != null)
		{
			UnityEngine.Object.Destroy(petModel);
		}
		if(growTxtImage != null)
		{
			growTxtImage.dispose();
		}
		if(currentGrowUpGO != null)
		{
			currentGrowUpGO.dispose();
		}
		// Destroy runs whether or not the reference is null.
		UnityEngine.Object.Destroy(currentGrowUpGO);
		currentGrowUpGO = null;
		if(nextGrowUpGO != null)
		{
			nextGrowUpGO.dispose();
		}
		UnityEngine.Object.Destroy(nextGrowUpGO);
		nextGrowUpGO = null;
		if(arrow_left != null)
		{
			UnityEngine.Object.Destroy(arrow_left);
			arrow_left = null;
		}
		if(arrow_right != null)
		{
			UnityEngine.Object.Destroy(arrow_right);
			arrow_right = null;
		}
		if(clickDescPanel!=null)
		{
			clickDescPanel.dispose();clickDescPanel=null;
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chongwu_loading","effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_chengZhang_tiShengZITI","effects/petMount"));
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_buttonHLight_Middle","effects/petMount"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_VIP_ButtonDown","effects/vip"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_VIP_loadingUp","effects/vip"));

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_CW_chengZhang","effects/petMount"));
		
		// Releases all four title effect bundles, since any of them may have been loaded.
		for(int i=3;i>=0;i--)
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(effectNameList[i],"effects/petMount"));
		}
		for(int i=0;i<modelNameList.Count;i++)
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(modelNameList[i],"mounts"));

		}
		for(int i=0;i<flyEffectName.Count;i++)
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(flyEffectName[i],"effects/petMount"));
		}
		flyEffectName.Clear();
		isGrowUpButtonClick = false;
	}

	/// <summary>
	/// Returns true whether or not createUI has run.
	/// </summary>
	public bool isCreated()
	{
		return true;
	}
	public string getTitle()
	{
		return LanUtil.getValue("105435");
	}
	public string getEnglishTitle()
	{ return "PetGrowUp"; }

	/// <summary>
	/// Shows the gold cost from the last setPanelMoney reply. It does nothing before a reply
	/// arrives or before the label exists.
	/// </summary>
	private void setNeedMoneyLabel()
	{
		if(needMoney != null && moneylab!= null)
		{
			moneylab.setText(MoneyConfig.makeMoneyString2(needMoney.need_gold,3));
		}
	}

	/// <summary>
	/// Rebuilds the copper label from currentVO's level, so currentVO must already be set whenever
	/// copperLab exists.
	/// </summary>
	public void setMoney()
	{
		if(copperLab!= null)
		copperLab.setText(MoneyConfig.makeMoneyString2(JsonUtil.getInt(growData,currentVO.growth_level+".needMoney"),4));
		setNeedMoneyLabel();
	}
	/// <summary>
	/// Stores the gold cost reply; its need_gold decides whether a grow press opens the
	/// confirmation dialog.
	/// </summary>
	public void setPanelMoney(Proto51400152 data)
	{
		needMoney = data;
		setNeedMoneyLabel();
	}

	/// <summary>
	/// Returns early before createUI has made the item panels; otherwise it resets both panels.
	/// </summary>
	public void Clean()
	{
		if(nextGrowUpGO == null) return;
		nextGrowUpGO.resetData("");
		currentGrowUpGO.resetData("");
	}
}
