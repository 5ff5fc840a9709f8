/*
 * Builds and runs a mount upgrade panel. On Start it lays out its widgets in code, asks for mount
 * data through an AppFacade notification, and then shows the mount model, eight property rows,
 * nine progress slots and the cost of the next grade. Button handlers send notifications out, and
 * replies come back through public methods such as setData, setPanelMoney, returnEvolution,
 * rSitOnMount and rHuanxing. Three shape IDs decide which model loads, whether it is grayed and
 * what the buttons allow: currentMountShape (previewed), currentUseMountShape (in use) and
 * trueMountShape (read from the grade config; shapes above it count as locked). Models and effects
 * load asynchronously through LoadManager callbacks, and an upgrade plays a timed chain of effects
 * through Invoke and a frame timer. dispose cancels that chain and releases what was loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class MountPanel : MonoBehaviour,ITabbed{

	private static int CreatedMountEffect;

	public void init(){
	}
	
	/// <summary>
	/// Unity calls this once before the first Update; every widget, list and loaded effect below
	/// depends on createChildren having run here.
	/// </summary>
	private void Start(){		
		this.gameObject.name = "MountPanel";
		createChildren();
	}
	
	private CustomInlayButton leftBtn = null;
	private CustomInlayButton rightBtn = null;
	private Button phantomTypeBtn = null; //幻形
	private Button sitOrOffBtn = null; //上坐骑
	private Button mountEvolutionBtn = null; //坐骑单阶
	
	private UILabel mountNameLab = null;
	private UILabel needDesLab = null;
	private UILabel succDesLab = null;
	private UILabel errorLab = null;
	private CheckBox autoBuyLab = null;
	private UILabel consumeYBLab = null;
	private UILabel mountLvlLab = null;
	private MoneyLabel moneylab = null;
	private MoneyLabel copperLab = null;
	private GameObject content;
	private GameObject imgConteng;
	private int needID = -1;
	private int needCount = 0;
	private UILabel moneyCost;
	private UISprite bgs;
	private UISprite bgs1;
	private UISprite bgs2;
	private UISprite bgs3;
	
	private List<UILabel> currProList = new List<UILabel>();
	private List<UILabel> nextProList = new List<UILabel>();
	private List<UIAtlasSimpleBg> featherList = null;
	private GameObject mountGo = null;
	/// <summary>
	/// Eight localized prefixes, matched by index with currProList; setData writes prefix plus
	/// configured value into each row.
	/// </summary>
	private string[] proList = new string[]{LanUtil.getValue("104901"),LanUtil.getValue("104902"),
		LanUtil.getValue("104903"),LanUtil.getValue("104904"),LanUtil.getValue("104905"),
		LanUtil.getValue("104906"),LanUtil.getValue("104907"),LanUtil.getValue("104908")
	};
	
	//创建游戏物体
	protected void createChildren(){
		// The static instance is set here and cleared in dispose, so it is non-null only while the
		// panel is built.
		instance = this;
		isCanClick = true;
		// The mount config dictionary; nearly every later lookup (grades, shapes, positions,
		// effects) reads from it by dotted key.
		objData = MountEvolutionConfig.getConfig();
		currentMountInfo = new MountInfoVO();
		
		// The buttons and labels go under content; the property rows, slots and backgrounds go
		// under imgConteng, which sits at z 0.1.
		content = UICreate.createGameObject(gameObject,0f,0f,0);
		content.transform.localPosition = Vector3.zero;
		
		
		imgConteng = UICreate.createGameObject(this.gameObject, 0, 0, 0f);		
		imgConteng.transform.localPosition = new Vector3(0,0,0.1f);
		featherList = new List<UIAtlasSimpleBg>();
		
		
		// Both arrows share onChangeModelHandler, which tells them apart by the GameObject names
		// "leftBtn" and "rightBtn" set here.
		rightBtn = UICreate.createCustomInlayButton(content,"rightBtn","right_arrow","right_arrow_gray","right_arrow_gray",650-25,-236,new UIEventListener.VoidDelegate(onChangeModelHandler),"mount",true);
		rightBtn.setDepth(2);
		
		leftBtn = UICreate.createCustomInlayButton(content,"leftBtn","left_arrow","left_arrow_gray","left_arrow_gray",65,-236,new UIEventListener.VoidDelegate(onChangeModelHandler),"mount",true);
		leftBtn.setDepth(2);
		
		//幻形
		phantomTypeBtn = UICreate.createButton(content,"button",0,0,125,60,24);
		phantomTypeBtn.setText(LanUtil.getValue("104909"));
		phantomTypeBtn.setLocation(115,-375,-10);
		phantomTypeBtn.setSize(125,60);
		phantomTypeBtn.name = "phantomTypeBtn";
		phantomTypeBtn.onClick = onPhantomTypeHandler;
		phantomTypeBtn.setDepth(2);
		
		//上坐骑
		sitOrOffBtn = UICreate.createButton(content,"button",0,0,125,60,24);
		sitOrOffBtn.setText(LanUtil.getValue("104910"));
		sitOrOffBtn.setLocation(575,-375,-10);
		sitOrOffBtn.setSize(125,60);
		sitOrOffBtn.name = "sitOrOffBtn";
		sitOrOffBtn.onClick = onSitOrOffHandler;
		sitOrOffBtn.setDepth(2);
		
		//进阶按钮
		mountEvolutionBtn = UICreate.createButton(content,"button",0,0,125,60,24);
		mountEvolutionBtn.setText(LanUtil.getValue("104911"));
		mountEvolutionBtn.setLocation(895,-520,-10);
		mountEvolutionBtn.setSize(125,60);
		mountEvolutionBtn.name = "mountEvolutionBtn";
		mountEvolutionBtn.onClick = onEvolutionHandler;
		
		mountNameLab = UICreate.createColorLabel(content, LanUtil.getValue("104912"), 0, 0, 100, 30, 20);
		mountNameLab.pivot = UIWidget.Pivot.TopLeft;
		mountNameLab.transform.localPosition = new Vector3(188,-80,0);
		mountNameLab.name = "mountNameLab";
		
		needDesLab = UICreate.createLabel(content,LanUtil.getValue("104913"),0,0,100,30,20);
		needDesLab.pivot = UIWidget.Pivot.TopLeft;
		needDesLab.transform.localPosition = new Vector3(50,-490,0);
		needDesLab.name = "needDesLab";
		needDesLab.effectStyle = UILabel.Effect.None;
		
		succDesLab = UICreate.createLabel(content,LanUtil.getValue("104914"),0,0,100,30,20);
		succDesLab.pivot = UIWidget.Pivot.Center;
				succDesLab.transform.localPosition = new Vector3(500,-500,0);
		succDesLab.name = "succDesLab";
		succDesLab.effectStyle = UILabel.Effect.None;
		
		// errorLab is shown and filled by changeHX when the previewed shape is above
		// trueMountShape.
		errorLab = UICreate.createLabel(content,LanUtil.getValue("104915"),0,0,100,30,20);
		errorLab.pivot = UIWidget.Pivot.Top;
		errorLab.depth = 4;
		errorLab.transform.localPosition = new Vector3(355,-325,0);		
		errorLab.name = "errorLab";
		
		// The auto-buy box starts hidden; setData shows it and restores its state from
		// MountAndPetDataCenter.mountAutoBuy unless the grade is 90.
		autoBuyLab = UICreate.createCheckBox(content,"checkbox",0,0);
		autoBuyLab.setText("[252922]" + LanUtil.getValue("104916")+"[-]");
		autoBuyLab.transform.localPosition = new Vector3(60,-535,0);
		autoBuyLab.gameObject.SetActive(false);
		autoBuyLab.onStateChange = onBoxChange;
		autoBuyLab.name = "autoBuyLab";
		autoBuyLab.setLabelEffect(UILabel.Effect.None);
		
		moneyCost = UICreate.createLabel(content, "[252922]" + LanUtil.getValue("104917")+"[-]",0,0,100,30,20);
		moneyCost.transform.localPosition = new Vector3(340,-535,0);//减去三十是为了解决gb18030 添加消费元宝导致 文字挡住
		moneyCost.name = "moneyCost";
		moneyCost.effectStyle = UILabel.Effect.None;
		moneylab = UICreate.createMoneyLabel(content,3,400,-535,-0.01f);
		moneylab.setLabelColor(Color.white);
		moneyCost.gameObject.SetActive(false);
		moneylab.name = "moneylab";
		moneylab.setLabelEffct(UILabel.Effect.None);
		
		copperLab = UICreate.createMoneyLabel(content,0,600,-535,-0.01f);
		// Places the copper cost 45 units right of succDesLab's right edge; succDesLab uses a
		// center pivot, so its edge is x plus half its width, read when this line runs.
		copperLab.transform.localPosition = new Vector3(succDesLab.transform.localPosition.x+succDesLab.width/2+45,-500,0);		
		copperLab.setLabelColor(Color.white);
		copperLab.setLabelEffct(UILabel.Effect.None);
		
		copperLab.name = "copperLab";
		
		mountLvlLab =  UICreate.createColorLabel(content, LanUtil.getValue("104918"), 0, 0, 100, 30, 20);
		mountLvlLab.pivot = UIWidget.Pivot.TopLeft;
		mountLvlLab.transform.localPosition = new Vector3(317,-80,0);
		mountLvlLab.name = "mountLvlLab";
		
		//右边属性背景图
		proBg = UICreate.createUISprite (this.gameObject, "titleBg2", 815, -93);
		proBg.SetDimensions(262, 31);
		proBg.depth = 1;
		proBg.name = "proBg";
		proBg2 = UICreate.createUISprite (this.gameObject, "defaultBaseboard6", 815, -262);
		proBg2.SetDimensions(290, 295);
		proBg2.depth = 1;
		proBg2.name = "proBg2";
		
		
		currentProLabel = UICreate.createLabel(this.gameObject, LanUtil.getValue("104919"), 700, -93,100, 30);
		nextProLabel = UICreate.createLabel(this.gameObject, LanUtil.getValue("104920"), 855, -93,100, 30);
		
		currentProLabel.name = "currentProLabel";
		nextProLabel.name = "nextProLabel";
		
		
		for(int i=0;i<8;i++){
			currentPro = UICreate.createLabel(imgConteng,"label",0,0,100,30,20);
			currentPro.pivot = UIWidget.Pivot.TopLeft;
			currentPro.transform.localPosition = new Vector3(680,-125-37*i,0);
			
			nextPro = UICreate.createLabel(imgConteng,"label",0,0,100,30,20);
			nextPro.pivot = UIWidget.Pivot.TopLeft;
			nextPro.transform.localPosition = new Vector3(870,-125-37*i,0);
			nextProList.Add(nextPro);
			currProList.Add(currentPro);
			UIAtlasSimpleBg lineBg = UICreate.createUIAtlasSimpleBg(imgConteng,UrlManager.ModuleAtlasPath("mount","line","uiatlas"),815,-125-28-37*i,280,3);
			lineBg.depth = 2 ;
		}
		
		
		//斗蓬图层
		for(int i=0;i<9;i++){
			string url = "zuoqi";
			if( i == 3){
				url = "zuoqi4";
			}else if(i == 6){
				url = "zuoqi7";
			}
			UIAtlasSimpleBg featherBg = UICreate.createUIAtlasSimpleBg(imgConteng,UrlManager.ModuleAtlasPath("mount",url,"uiatlas"),80+100*i,-455,52,48);
			featherBg.name = "hello";
			featherBg.setDepth(1);
			// Only slots 3 and 6 are enlarged and get a collider, so only they raise ClickTip;
			// their sprite names end in 4 and 7, which ClickTip reads.
			if(i == 3 || i == 6){
				featherBg.SetDimensions(76, 60);
				BoxCollider bc = featherBg.gameObject.AddComponent<BoxCollider>();
				bc.size = new Vector2(66,60);
				UIEventListener.Get(featherBg.gameObject).onClick = ClickTip ;
			}
			featherList.Add(featherBg);
		}
		
		// mountModelLvlList and mountModelList are filled from two config arrays and are read by
		// the same index in changeHX and GetMaxLevelMount, so the arrays are expected to be
		// parallel.
		mountModelNum = (JsonUtil.getMiniObject(objData,"mount.mountShapeLvl") as List<object>).Count;
		for( int i = 0 ; i < mountModelNum ; i ++)
		{
			mountModelLvlList.Add(JsonUtil.getInt(objData,"mount.mountShapeLvl."+ i));
		}
		
		int mountModelCount = (JsonUtil.getMiniObject(objData, "mount.mountStartShape") as List<object>).Count;
		for(int i = 0 ; i < mountModelCount ; i ++ )
		{
			mountModelList.Add(JsonUtil.getInt(objData, "mount.mountStartShape." + i));
		}
		
		
		bgs = UICreate.createUISprite(imgConteng,"defaultBaseboard2",410,-205);
		bgs.SetDimensions(750, 313);
		bgs.gameObject.SetActive(false);
		
		bgs1 = UICreate.createUISprite(imgConteng,"defaultBaseboard1",345,-245);
		bgs1.SetDimensions(618, 343);
		bgs1.depth = 1;
		
		bgs2 = UICreate.createUISprite(imgConteng,"defaultBaseboard2",815,-245);
		bgs2.SetDimensions(305, 343);
		bgs2.depth = 0;
		
		
		bgs3 = UICreate.createUISprite(imgConteng,"petBg",350,-326);
		bgs3.SetDimensions(296, 168);
		bgs3.depth = 2 ;
		clickDescPanel =  gameObject.AddComponent<PetMaterialPanel>();
		clickDescPanel.setType(1);
		clickDescPanel.setVPositon(new Vector3(690,-526,0));
		clickDescPanel.setColor(Color.yellow);
		clickDescPanel.setUnderLine(true);
		clickDescPanel.setEffectStyle(UILabel.Effect.Outline);
		clickDescPanel.name = "clickDescPanel" ;
		// InitEffect checks this flag, so calls that come before createChildren finishes do
		// nothing.
		iscreatedOver = true;
		
		///****升级成功 添加一些特效

		flyEffectName.Add("GUI_greenPointMotion");
		flyEffectName.Add("GUI_bluePointMotion");
		flyEffectName.Add("GUI_purplePointMotion");
		flyEffectName.Add("GUI_orangePointMotion");
		flyEffectName.Add("GUI_redPointMotion");
		isPlayingEffect = false;
		InitEffect();
	}

	/// <summary>
	/// Looks up the config shape at key "mount.mountShapeID.&lt;start shape&gt;.2" for the start
	/// shape at Index_primaryID and compares hundreds digits, the value the code treats as the
	/// step. If that digit equals the current shape's digit, it returns trueMountShape; otherwise
	/// it returns the config shape. For example, currentMountShape 600000101 gives 600000101/100 =
	/// 6000001, and 6000001 % 10 = 1.
	/// </summary>
	private int GetMaxLevelMount(int Index_primaryID = 0){
		//同一阶坐骑
		int _curr_step = currentMountShape / 100 % 10;
		int _go_to_step = JsonUtil.getInt(objData,"mount.mountShapeID." + mountModelList[Index_primaryID]+ ".2") / 100 % 10;
		int _got_index = JsonUtil.getInt(objData,"mount.mountShapeID." + mountModelList[Index_primaryID]+ ".2");
		return _curr_step == _go_to_step ? trueMountShape : _got_index;
	}
	/// <summary>
	/// The last character of the clicked slot's sprite name picks the tips mode: "4" gives mode 2
	/// and "7" gives mode 3. Any other ending is ignored. The tips window is passed the shape being
	/// previewed.
	/// </summary>
	public void ClickTip(GameObject go){
		//打开模型信息查看面板
		string _name = go .GetComponent<UISprite>().spriteName;
		_name = _name.Substring(_name.Length-1,1);
		switch(_name)
		{
			case "4":
				MountTipsWindow.getInstance().ShowPetTipsWindow(currentMountShape.ToString(), 2);
				break;
			case "7":
				MountTipsWindow.getInstance().ShowPetTipsWindow(currentMountShape.ToString(), 3);
				break;
			default:
				break;
		}
		
	}
	
	/// <summary>
	/// Requests mount info, resets the model's Animator "action" to 0, and starts the five effect
	/// loads only when updateEffcetGo is null. Once dispose has nulled it, a later call loads them
	/// again.
	/// </summary>
	public void InitEffect() {
		if(iscreatedOver){
			AppFacade.getInstance().SendNotification("sGetMountInfo");
			/** 播放待机动作 **/
			if(mountGo!=null) {
				if(mountGo.GetComponent<Animator>() != null)
					mountGo.GetComponent<Animator>().SetInteger("action",0);
			}
			
			if(updateEffcetGo == null)
			{
				LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(flyEffectName[2],"effects/petMount"),loadFlyEffectComplete,null,null,null,2);
				
				LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath("GUI_zuoqi_jinji","effects/petMount"),loadUpDateEffectComplete,null,null,null,2);
				
				LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath("GUI_zuoqi_button","effects/petMount"),loadButtonEffectComplete,null,null,null,2);
				
				LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath("GUI_zuoqi_levelUp","effects/petMount"),loadlightenEffectComplete,null,null,null,2);
				
				LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath("GUI_ZQ_levelUp","effects/petMount"),loadCompelete,null,null,null,2);
				
			}
			checkNewBie();
		}
	}
	
	/// <summary>
	/// During a guide, points at the sit button; onSitOrOffHandler then moves the guide on to the
	/// evolution button.
	/// </summary>
	private void checkNewBie(){
		if(NewBieUtil.IsGuiding()){
			NewBieUtil.ShowGuiding(sitOrOffBtn,new VoidCallback(NewBieUtil.GuideOver),1,0.01f);
		}
	}
	
	/// <summary>
	/// Tears down everything the panel scheduled or loaded: pending Invokes and frame-timer
	/// callbacks, effect objects, slot sprites, the mount model and the model URLs in modelUrlList.
	/// Last it clears instance.
	/// </summary>
	public void dispose(){
		this.CancelInvoke ("delayShowLightenEffect");
		this.CancelInvoke ("delaySetPlaying");
		isPlayingEffect = false;
		isSetDataYet = false;
		FrameTimerManager.getTimer("default").remove(ActiveClick);
		FrameTimerManager.getInstance("default").remove(itweenOver);
		if(leftBtn != null){
			leftBtn.dispose();
		}
		if(rightBtn != null){
			rightBtn.dispose();
		}
		
		if(updateEffcetGo !=null){
			GameObject.Destroy(updateEffcetGo);
			updateEffcetGo = null;
		}
		if(flyEffectGo !=null){
			GameObject.Destroy(flyEffectGo);
			flyEffectGo = null;
		}
		
		// clear up sprite
		if(featherList != null && featherList.Count > 0){
			int tempLen = featherList.Count;
			for(int i = 0; i < tempLen; i++){
				UIAtlasSimpleBg ss = featherList[i];
				ss.Clean();
				GameObject.Destroy(ss);
				ss = null;
			}
			featherList.Clear();
		}
		
		
		if(mountGo!=null){
			GameObject.Destroy(mountGo);
			mountGo = null;
		}
		
		if(clickDescPanel!=null){
			clickDescPanel.dispose();
			clickDescPanel = null;
		}
		
		// modelUrlList gathers every model URL requested by setData and setModelData, so each one
		// is released here; the list is then set to null.
		if ((modelUrlList != null) && (modelUrlList.Count > 0))
		{
			int tempLen = modelUrlList.Count;
			for (int i = 0; i < tempLen; i++)
			{
				LoadManager.getInstance().removeResource (modelUrlList [i]);
			}
			modelUrlList.Clear ();
			modelUrlList = null;
		}
		
		currentMountShape = 0;
		currentMountInfo = null;
		updateEffcetGo = null;
		lightenEffectGo = null;
		effectGo = null;
		effectGo2 = null;
		
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_ZQ_xiong_EF01","mounts/effects"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_ZQ_xiong_EF02","mounts/effects"));
		
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_ZQ_yang_EF02","mounts/effects"));
		
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("GUI_ZQ_xiongMao_EF01","mounts/effects"));

		
		LoadManager.getInstance().removeResource (UrlManager.ModelPath(currentMountShape.ToString(),"mounts"));
		
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_zuoqi_levelUp","effects/petMount"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_zuoqi_jinji","effects/petMount"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_zuoqi_button","effects/petMount"));
		for(int i=0;i<flyEffectName.Count;i++)
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(flyEffectName[i],"effects/petMount"));
		}
		flyEffectName.Clear ();
		instance = null;
	}
	
	/// <summary>
	/// Runs only after setData has set isSetDataYet. It refreshes the gold label from the last
	/// needMoney reply and the copper label from "&lt;grade&gt;.needMoney" in the config.
	/// </summary>
	public void setMoneyLabel(){
		if(isSetDataYet){
			//设置消耗元宝
			int need_count = needCount - PackListUtil.getInstance().getVoInBag(needID.ToString()).counts;
			setNeedMoneyLabel ();
			
			//设置消耗铜钱
			copperLab.setText( MoneyConfig.makeMoneyString2 (JsonUtil.getInt(objData,currentMountInfo.mount_grade+".needMoney"), 4, true));
		}
	}

	private Proto.Proto51400152 needMoney;
	/// <summary>
	/// Stores the server's cost reply so that later refreshes (setMoneyLabel, onBoxChange, setData)
	/// can show its need_gold.
	/// </summary>
	public void setPanelMoney (Proto.Proto51400152 data)
	{
		needMoney = data;
		setNeedMoneyLabel ();
	}

	/// <summary>
	/// Until setPanelMoney has supplied data, the gold label keeps whatever text it had.
	/// </summary>
	private void setNeedMoneyLabel ()
	{
		if (needMoney != null) {
			moneylab.setText ("[252922]" + MoneyConfig.makeMoneyString (needMoney.need_gold, 3, false) + "[-]");
		}
	}

	/// <summary>
	/// Acts only when a material ID is known (needID &gt; 0). It saves the choice in
	/// MountAndPetDataCenter.mountAutoBuy, where setData and returnEvolution read it back, and
	/// shows the gold cost labels only while the box is checked.
	/// </summary>
	public void onBoxChange(bool state){
		if (needID > 0) {
			//设置消耗元宝
			int need_count = needCount - PackListUtil.getInstance().getVoInBag(needID.ToString()).counts;
			setNeedMoneyLabel ();
			
			//设置消耗铜钱
			copperLab.setText( MoneyConfig.makeMoneyString2 (JsonUtil.getInt(objData,currentMountInfo.mount_grade+".needMoney"), 4, true));
			
			MountAndPetDataCenter.mountAutoBuy = state;
			moneyCost.gameObject.SetActive(autoBuyLab.Selected);
			moneylab.gameObject.SetActive(autoBuyLab.Selected);
		}
	}
	
	/// <summary>
	/// Finds the list index of the previewed, in-use and maximum shapes, then steps the preview
	/// left or right and calls setModelData.
	/// </summary>
	private void onChangeModelHandler(GameObject go){
		int index = mountModelList.IndexOf(currentMountShape);///**1(级别)00(阶)001(级别的进度)***/ 找 阶  ／100  取个位
		int _setted = currentMountShape / 100 % 10;
		
		//因可能存在时装，所以前两个数字不能用==0 != 0做验证，修改为左3位 与左2位模判断，就是剥去最后一位阶数，看是不是1
		//用最左边的数字判断当前坐骑是 三转一 or 三转二
		int _1st =  currentMountShape / 1000 % 10;//一级的当前的
		
		// Builds a config key from the hundreds digit; digit 3 gives
		// "mount.mountShapeID.600000301.0", and digit 0 gives "...600001001.0". The config value
		// is parsed and looked up in mountModelList, and the result is -1 when it is absent.
		if(_setted != 0)
		{
			index = mountModelList.IndexOf(int.Parse(JsonUtil.getString(objData,"mount.mountShapeID." +"600000" + _setted + "01.0")));
		}else{
			index = mountModelList.IndexOf(int.Parse(JsonUtil.getString(objData,"mount.mountShapeID." +"600001" + _setted + "01.0")));
		}
		int _2st =  currentUseMountShape / 100 % 10;//中间该数字
		
		if(_2st != 0)
		{
			currentUse_Index = mountModelList.IndexOf(int.Parse(JsonUtil.getString(objData,"mount.mountShapeID.600000" + _2st + "01.0")));
		}else{
			currentUse_Index = mountModelList.IndexOf(int.Parse(JsonUtil.getString(objData,"mount.mountShapeID.600001" + _2st + "01.0")));
		}
		
		
		//用最左边的数字判断当前坐骑是 三转一 or 三转二
		int _3st1st =  trueMountShape / 1000 % 10;
		//最大化坐骑所在index
		int _3st = trueMountShape / 100 % 10;
		if(_3st != 0)
		{
			MaxMountIndex = mountModelList.IndexOf(int.Parse(JsonUtil.getString(objData,"mount.mountShapeID.600000" + _3st + "01.0")));
		}else{
			MaxMountIndex = mountModelList.IndexOf(int.Parse(JsonUtil.getString(objData,"mount.mountShapeID.600001" + _3st + "01.0")));
		}
		
		// The left arrow stops when the hundreds digit is 1 (e.g. 600000101). Stepping left from
		// index 0 jumps to the in-use index instead of going below 0.
		if(go.name == "leftBtn"){
			
			if(_setted == 1){	//第一级坐骑
				OperateAlert.getInstance().show(LanUtil.getValue("104921"));
				leftBtn.showDisableState();
				return;
			}else{
				rightBtn.showNormalState();
				if(index-1 != currentUse_Index && index != 0)
					index--;
				else
					index = currentUse_Index;
			}
		}
		// The right arrow stops when the thousands digit is 1; lastId 600001003 gives
		// 600001003/1000 % 10 = 1.
		if(go.name == "rightBtn"){

			if(_1st == 1){	//最大坐骑阶数
				OperateAlert.getInstance().show(LanUtil.getValue("104922"));
				rightBtn.showDisableState();
				return;
			}else{

				leftBtn.showNormalState();
						if (index + 1 != currentUse_Index)
								index++;
						else
								index = currentUse_Index;
			}
		}
		setModelData(index);
	}
	
	/// <summary>
	/// Picks the shape for a list index: the in-use shape if the index is the in-use index, else
	/// trueMountShape if it is the maximum index, else GetMaxLevelMount. The in-use check comes
	/// first, so it wins when both indexes match.
	/// </summary>
	private void setModelData(int index){
		if (modelUrlList == null || mountModelList == null)
			return;
		if(index == currentUse_Index)
			currentMountShape = currentUseMountShape;
		else if(index ==MaxMountIndex)

			currentMountShape = trueMountShape;
		else
			currentMountShape = GetMaxLevelMount(index);
		//模型存在最大进度时候问题
		int _loaded = currentMountShape > lastId ? lastId : currentMountShape;
		LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(_loaded.ToString(),"mounts"), loadBodyComplete ,null,loadError,null,2);
		if(modelUrlList.IndexOf(UrlManager.ModelPath(currentMountShape.ToString(),"mounts")) < 0)
			modelUrlList.Add(UrlManager.ModelPath(currentMountShape.ToString(),"mounts"));
	}
	
	/// <summary>
	/// Any load failure falls back to the base shape 600000101, whose callback is
	/// loadBodyComplete; the base model's name goes with it as the asset to take.
	/// </summary>
	private void loadError (LoadRequest param){
		LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath("600000101","mounts"), loadBodyComplete ,"600000101",null,null,2);
	}
	
	/// <summary>
	/// The button stays disabled until a later loadBodyComplete or changeModelColor enables it
	/// again.
	/// </summary>
	private void onPhantomTypeHandler(GameObject go){
		phantomTypeBtn.enable = false;
		AppFacade.getInstance().SendNotification("sChooseMount", currentMountShape);
	}
	
	private void onSitOrOffHandler(GameObject go){
		
		// The button's current text decides the action: the get-on text sends sSitonMount, and any
		// other text runs changeHX and then sends sGetOffMount.
		if(sitOrOffBtn.getText() == LanUtil.getValue("104910")){
			AppFacade.getInstance().SendNotification("sSitonMount");
		}else{
			changeHX();
			AppFacade.getInstance().SendNotification("sGetOffMount");
		}
		if(NewBieUtil.IsGuiding()){
			NewBieUtil.ShowGuiding(mountEvolutionBtn,new VoidCallback(NewBieUtil.GuideOver),1,0.01f);
		}
	}
	
	/// <summary>
	/// Server confirmations swap the sit button's text, which onSitOrOffHandler later compares to
	/// decide the next action.
	/// </summary>
	public void rSitOnMount(){
		sitOrOffBtn.setText(LanUtil.getValue("104923"));
	}
	public void rGetOffMount(){
		sitOrOffBtn.setText(LanUtil.getValue("104910"));
	}
	
	/// <summary>
	/// After a confirmed phantom change, the previewed shape becomes the in-use shape used by
	/// onChangeModelHandler and setModelData.
	/// </summary>
	public void rHuanxing (){
		phantomTypeBtn.enable = false;
		currentUseMountShape = currentMountShape;
	}
	
	private bool isCanClick = true;
	
	private bool isSetDataYet = false;
	
	private List<string> modelUrlList = new List<string>();
	
	private int count = 10;
	/// <summary>
	/// Frame-timer callback that re-opens the evolution button and removes itself, so it fires once
	/// per scheduling.
	/// </summary>
	private void ActiveClick(){
		isCanClick = true;
		FrameTimerManager.getTimer("default").remove(ActiveClick);
	}
	/// <summary>
	/// Cuts short any upgrade effect chain still running: its pending Invokes, both sounds, the
	/// scale-reset timer and the three effect objects. This lets a new click start cleanly.
	/// </summary>
	private void stopAudioEffectHandler(){
		this.CancelInvoke ("delayShowLightenEffect");
		this.CancelInvoke ("delaySetPlaying");
		this.CancelInvoke ("delaySetModel");
		AudioManager.stop("mount_growup");
		AudioManager.stop("mount_lvlup");
		FrameTimerManager.getInstance("default").remove(itweenOver);
		if(lightenEffectGo != null){
			lightenEffectGo.SetActive(false);
		} 
		if(updateEffcetGo != null){
			updateEffcetGo.SetActive(false);
		}
		if(flyEffectGo != null){
			iTween.Stop(flyEffectGo);
			flyEffectGo.SetActive(false);
		}
		
	}
	/// <summary>
	/// Clicks are refused while isCanClick is false, and needID 0 is treated as the end of
	/// upgrades. Otherwise the request is sent as sMountEvolution with argument 1 (auto-buy, or
	/// after confirming the gold cost) or 0 (no gold needed).
	/// </summary>
	private void onEvolutionHandler(GameObject go){
		if(!isCanClick){
			OperateAlert.getInstance().show(LanUtil.getValue("104924"));
			return;
		}
		if(needID == 0)
		{
			OperateAlert.getInstance().show (LanUtil.getValue ("104925"));
			return;
		}
		
		stopAudioEffectHandler();
		
		// Blocks repeat clicks until ActiveClick runs from the default frame timer;
		// returnEvolution also re-opens clicks.
		isCanClick = false;
		FrameTimerManager.getTimer("default").add(1, 1, ActiveClick);
		
		if (autoBuyLab.Selected){
			yesHandler();
		}else{

			if (needMoney != null && needMoney.need_gold > 0) {
				MyAlert.getInstance().showWindow(string.Format(LanUtil.getValue ("105495"), needMoney.need_gold), yesHandler, LanUtil.getValue ("105494"), null, 0, false, 24, 400, 250);
			} else {
				AssemblyCSharp.AppFacade.getInstance().SendNotification("sMountEvolution", 0);
			}
		}

		if(buttonEffectGo!=null) {
			buttonEffectGo.SetActive(true);
		}
		// The button effect is hidden again 0.8 s later by delayCloseEffect.
		this.Invoke ("delayCloseEffect",0.8f);
	}

	private void ShowRechargeWindow(){
		if (MainWinUtil.isOpenCharge) {
			AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam("PayWindow", 0, 0));
		}else {
			OperateAlert.getInstance().show (LanUtil.getValue ("102219"));
		}
	}

	private void yesHandler(){
		AppFacade.getInstance().SendNotification("sMountEvolution", 1);
	}
	
	/// <summary>
	/// Applies a server MountInfoVO. It reads the grade's config block (material ID and count,
	/// trueMountShape, properties, success rate, lit-slot index), loads or refreshes the model,
	/// fills the rows and slots, and sets up the cost widgets. At the end it calls
	/// petUtils.requestMoney.
	/// </summary>
	public void setData(MountInfoVO infoVo){
		
		if(infoVo==null || mountModelLvlList == null)
			return ;
		
		current_mount_grade = infoVo.mount_grade;
		
		// currentUseMountShape takes the raw value before 0 is replaced with the first start
		// shape, so "no mount in use" stays 0.
		currentUseMountShape = infoVo.mount_shape;
		
		infoVo.mount_shape = infoVo.mount_shape == 0? mountModelList[0] : infoVo.mount_shape;
		
		currentMountInfo = infoVo;
		
		Dictionary<string,object> tmp = JsonUtil.getMiniObject(objData,infoVo.mount_grade.ToString()) as Dictionary<string,object>;
		
		needID = JsonUtil.getInt(tmp,"needDanMedicineID");
		
		trueMountShape = JsonUtil.getInt(tmp,"dummy");
		
		isSetDataYet = true;
		needCount = JsonUtil.getInt(tmp,"needDanMedicine");
		List<object> currentProList = tmp["currentProperty"] as List<object>;
		List<object> addProperty = tmp["addProperty"] as List<object>;
		
		succDesLab.text = JsonUtil.getString(tmp,"currentsuccessRate");
		
		// If the model on screen is already this shape, it only resets the Animator and reloads
		// the attached effects; otherwise it loads the model and records its URL for dispose.
		if(mountGo != null && infoVo.mount_shape == currentMountShape){
			if(mountGo.GetComponent<Animator>() != null)mountGo.GetComponent<Animator>().SetInteger("action",0);
			loadAllMountEffect();
		}else{
			currentMountShape = infoVo.mount_shape;
			int _loaded = currentMountShape > lastId ? lastId : currentMountShape;
			LoadManager.getInstance().LoadSceneUnity3d (UrlManager.ModelPath(_loaded.ToString(),"mounts"), loadBodyComplete ,null, new LoadRequest.ErrorDelegate(loadError),null,2);
			if(modelUrlList.IndexOf(UrlManager.ModelPath(currentMountShape.ToString(),"mounts")) < 0)
				modelUrlList.Add(UrlManager.ModelPath(currentMountShape.ToString(),"mounts"));
		}
		// While an upgrade effect plays, the level label is left alone; delaySetAmountLvl writes
		// the new name when the scale tween ends.
		if(!isPlayEffect) mountLvlLab.text = JsonUtil.getString(tmp,"name");
		// The loop covers all nine slots but fills property rows only for i < 8, the count of
		// nextProList. A slot is lit when the config "index" is above its position: index 4 lights
		// slots 0 to 3, and slot 3 uses its own lit art.
		for(int i = 0 ; i < 9; i ++){
			if(i < nextProList.Count){
				currProList[i].text = proList[i] + currentProList[i].ToString();
				nextProList[i].text = "+ " + addProperty[i].ToString();
			}
			
			featherList[i].Url = JsonUtil.getInt(tmp,"index") > i ? UrlManager.ModuleAtlasPath("mount","zuoqiLight","uiatlas") : UrlManager.ModuleAtlasPath("mount","zuoqi","uiatlas");//亮
			if(i == 3){
				featherList[i].Url = JsonUtil.getInt(tmp,"index") > 3 ? UrlManager.ModuleAtlasPath("mount","zuoqiLight4","uiatlas") : UrlManager.ModuleAtlasPath("mount","zuoqi4","uiatlas");//亮
			}
			if(i == 6){
				featherList[i].Url = JsonUtil.getInt(tmp,"index") > 6 ? UrlManager.ModuleAtlasPath("mount","zuoqiLight7","uiatlas") : UrlManager.ModuleAtlasPath("mount","zuoqi7","uiatlas");//亮
			}
		}
		currentLightPointX = JsonUtil.getInt(tmp,"index");
		// Grade 90 hides every cost widget and disables the evolution button.
		if(infoVo.mount_grade == 90)
		{
			succDesLab.text = "";
			needDesLab.text = "[252922]" + LanUtil.getValue("104925") + "[-]";
			mountEvolutionBtn.enable = false;
			moneylab.gameObject.SetActive(false);
			autoBuyLab.gameObject.SetActive(false);
			moneyCost.gameObject.SetActive(false);
			copperLab.gameObject.SetActive(false);
		}
		else
		{
			succDesLab.text = "[252922]" + LanUtil.getValue("104926") + "[-][ff0000]" + JsonUtil.getString(tmp,"currentsuccessRate") + "[-]";
			needDesLab.text = "[252922]" + LanUtil.getValue("104927") + "[-]" + ToolUtil.makeMaterialString5(needID.ToString(),needCount,needDesLab,2,true);
			int need_count = needCount - PackListUtil.getInstance().getVoInBag(needID.ToString()).counts;
			setNeedMoneyLabel ();
			
			//设置消耗铜钱
			copperLab.setText( MoneyConfig.makeMoneyString2 (JsonUtil.getInt(objData,currentMountInfo.mount_grade+".needMoney"), 4, true));
			// need_count is the number of materials still missing (required count minus the count
			// in the bag); copperLab is shown only when some are missing and auto-buy is on.
			if (need_count > 0 && autoBuyLab.Selected)
			{
				copperLab.gameObject.SetActive(true);
			}
			
			autoBuyLab.gameObject.SetActive(true);
			autoBuyLab.Selected = MountAndPetDataCenter.mountAutoBuy;
			moneyCost.gameObject.SetActive(autoBuyLab.Selected);
			moneylab.gameObject.SetActive(autoBuyLab.Selected);
		}
		sitOrOffBtn.setText(infoVo.mount_prop == 1? LanUtil.getValue("104923") : LanUtil.getValue("104910"));
		
		petUtils.requestMoney (needID,needCount,JsonUtil.getInt(objData,currentMountInfo.mount_grade+".needMoney"));
		
		isPlayEffect = false;
	}
	
	/// <summary>
	/// Updates the sit button, the error label and the name label for the previewed shape. A shape
	/// above trueMountShape is locked: the sit button is disabled except in the case trueMountShape
	/// 0 with shape 600000101. The error text then names the level that unlocks the shape.
	/// </summary>
	private void changeHX(){
		if(trueMountShape < currentMountShape){
			if(sitOrOffBtn.getText() == LanUtil.getValue("104910")){
				if(trueMountShape == 0 && currentMountShape == 600000101){
					sitOrOffBtn.enable = true;
					errorLab.gameObject.SetActive(false);
				}else{
					sitOrOffBtn.enable = false;
					errorLab.gameObject.SetActive(true);
				}
			}else{
				if (currentMountShape > trueMountShape)
					sitOrOffBtn.enable = false;
				else
					sitOrOffBtn.enable = true;
				errorLab.gameObject.SetActive(true);
			}

			// The search runs from the last step down and stops at the first step whose last shape
			// (keyed by its start shape, as GetMaxLevelMount shows it) matches, taking that step's
			// unlock level name.
			int count = (JsonUtil.getMiniObject(objData, "mount.mountShapeLvl") as List<object>).Count;
			// The search runs from the last step down and stops at the first step whose last shape
			// (keyed by its start shape, as GetMaxLevelMount shows it) matches, taking that step's
			// unlock level name.
			for( int i = count -1; i >= 0 ; i --){
				if(currentMountShape == JsonUtil.getInt(objData, "mount.mountShapeID."+mountModelList[i]+".2")){
					int level = JsonUtil.getInt(objData, "mount.mountShapeLvl."+i);
					var _data = JsonUtil.getMiniObject(objData, level.ToString()) as Dictionary<string, object>;
					errorLab.text = string.Format(LanUtil.getValue ("104928"),JsonUtil.getString(_data, "name"))+"[-]";
					break;
				}	
			}
		}else{
			sitOrOffBtn.enable = true;
			errorLab.text = "";
		}
		
		mountNameLab.text = JsonUtil.getString(objData,currentMountShape.ToString()+".name");
	}
	
	//设置皮肤透明度
	private void changeModelColor (bool bol){
		string strShader = "";
		if(!bol){
			strShader = "ty/Transparent Gray";
			phantomTypeBtn.enable = false;
		}else{
			phantomTypeBtn.enable = true;
			strShader = "Unlit/Transparent Colored";
		}
		int count = mountGo.transform.childCount;
		for( int i = 0; i < count ; i ++){
			var renderer = mountGo.transform.GetChild(i).gameObject.renderer;
			if(renderer != null){
				renderer.material.shader = Shader.Find(strShader);
			}
		}
	}
	
	/// <summary>
	/// eva_flag 1 means success. A new grade found in mountModelLvlList starts a shape change
	/// through delaySetModel after 0.4 s. Grade 1 swaps the shapes at once and runs the effect
	/// here; other grades return early and leave setData to delaySetModel.
	/// </summary>
	public void returnEvolution(Proto.Proto51400402 msg){
		autoBuyLab.Selected = MountAndPetDataCenter.mountAutoBuy;
		if(msg.eva_flag == 1){
			AudioUtil.playMountLvlUp();
			currentMountInfo.mount_grade = msg.mount_grade;
			OperateAlert.getInstance().show(LanUtil.getValue("104929"));
			if(mountModelLvlList.IndexOf(msg.mount_grade) != -1){
				tempFlag = msg.mount_grade;
				
				//只有未激活时候升1阶才直接替换模型
				if(tempFlag == 1)
				{
					GameObject.Destroy(mountGo);
					mountGo = null;
					trueMountShape = currentMountShape;
					currentMountShape = 0;
				}
				this.Invoke("delaySetModel",0.4f);
				if(tempFlag != 1)
					return;

			}
			// playEffect runs before setData, so currentLightPointX still holds the lit index of
			// the grade before the upgrade.
			playEffect();

			isPlayEffect = true;
		}else{
			OperateAlert.getInstance().show(LanUtil.getValue("104930"));
		}
		isCanClick = true;
		setData(currentMountInfo);

	}
	
	private bool isPlayEffect = false;
	/// <summary>
	/// For grades other than 1, it does the same shape swap as returnEvolution, runs playEffect
	/// with the delayed offset and then reapplies the data.
	/// </summary>
	private void delaySetModel(){
		if(tempFlag != 1)
		{
			trueMountShape = currentMountShape;
			currentMountShape = 0;
			playEffect(true);
			isPlayEffect = true;
			setData(currentMountInfo);
		}
	}
	
	public bool isCreated (){
		return true;
	}
	
	public string getTitle (){
		return LanUtil.getValue("104932");
	}
	
	public string getEnglishTitle(){
		return 	"mounts";
	}
	
	bool isPlayingEffect = false;
	int pointX = 0;
	
	/// <summary>
	/// Starts the upgrade effect chain: the lighten effect at a slot, then after 1 s the fly effect
	/// (delayShowLightenEffect), then after 0.8 s the label tween (delaySetPlaying). Nothing starts
	/// unless the lighten and update effects have loaded.
	/// </summary>
	private void playEffect (bool isDelay = false) {
		
		isPlayingEffect = true;
		FrameTimerManager.getInstance("default").remove(itweenOver);
		this.CancelInvoke("delayShowLightenEffect");
		this.CancelInvoke("delaySetPlaying");
		
		
		// Lit index 3 gives x = 100*3 + 85 = 385, or 300 in delayed mode; index 0 or 9 always
		// gives 85.
		if(currentLightPointX == 9 || currentLightPointX == 0)
		{
			pointX = 85;
		}
		else
		{
			pointX = 100* currentLightPointX + 85;
			
			//升阶不变第一阶入口，基础入口减去初始坐标
			if(isDelay){
				pointX -= 85;
			}
		}
		
		
		if(lightenEffectGo != null && updateEffcetGo != null)
		{
			lightenEffectGo.transform.localPosition = new Vector3(pointX,-455,-1);
			lightenEffectGo.SetActive(true);
			updateEffcetGo.SetActive(false);
			this.Invoke ("delayShowLightenEffect",1);
		}
	}
	
	
	/// <summary>
	/// Hides the lighten effect and starts the fly effect from the same spot, moving it over 0.8 s
	/// to (346, -76). delaySetPlaying is timed to the same 0.8 s.
	/// </summary>
	private void delayShowLightenEffect(){
		lightenEffectGo.SetActive(false);
		flyEffectGo.transform.localPosition = lightenEffectGo.transform.localPosition;
		flyEffectGo.SetActive(true);
		updateEffcetGo.SetActive(false);
		Hashtable arguments = new Hashtable();
		arguments.Add("time", .8f);
		arguments.Add("islocal", true);
		arguments.Add("position", new Vector3(346,-76,-1));
		iTween.MoveTo(flyEffectGo, arguments);
		
		this.Invoke ("delaySetPlaying",0.8f);
	}
	
	/// <summary>
	/// Stops the fly effect and shows the update effect, then scales the level label to 1.4 over
	/// 0.4 s. When the tween ends the label gets the new grade's name, and a 30-frame timer resets
	/// its scale and clears isPlayingEffect.
	/// </summary>
	private void delaySetPlaying(){
		lightenEffectGo.SetActive(false);
		flyEffectGo.SetActive(false);
		iTween.Stop(flyEffectGo);
		
		updateEffcetGo.SetActive(true);
		TweenScale t = TweenScale.Begin(mountLvlLab.gameObject,0.4f,Vector3.Scale(new Vector3(1.4f,1.4f,1.4f),Vector3.one));
		t.method = UITweener.Method.EaseInOut;
		t.onFinished.Clear();
		t.onFinished.Add (new EventDelegate(delaySetAmountLvl));
		
		//坐骑品阶的字体放大调整效果
		FrameTimerManager.getInstance("default").add(30,1,itweenOver);
		
		AudioManager.play("mount_growup");
	}
	
	private void delaySetAmountLvl(){
		if (currentMountInfo == null)
			return;
		Dictionary<string,object> _data = JsonUtil.getMiniObject(objData,currentMountInfo.mount_grade.ToString()) as Dictionary<string,object>;
		if(mountLvlLab != null)mountLvlLab.text = JsonUtil.getString(_data,"name");
		
	}
	
	/// <summary>
	/// Resets the label scale and removes itself from the timer, so it runs once per upgrade.
	/// </summary>
	private void itweenOver(){
		if (mountLvlLab != null){
			mountLvlLab.gameObject.transform.localScale = Vector3.one;
		}
		
		FrameTimerManager.getInstance("default").remove(itweenOver);
		isPlayingEffect = false;

	}

	/// <summary>
	/// Instantiates the loaded model and replaces any previous one. While it sets up,
	/// currentMountShape is clamped to lastId so the asset name and the pos, angle and scale config
	/// keys exist, and the unclamped value is put back at the end. A customParam, as sent by
	/// loadError, overrides the asset name.
	/// </summary>
	private void loadBodyComplete(LoadParam param){
		if (gameObject == null) {
			LoadManager.getInstance().removeResource (param.url);
			return;
		}
		
		if(mountGo!=null){
			GameObject.Destroy(mountGo);
			mountGo = null;
		}

		int _shape_backup = currentMountShape;
		currentMountShape = currentMountShape > lastId ? lastId : currentMountShape;
		
		mountGo =  Instantiate(param.assetbundle.Load(param.customParam != null ? param.customParam.ToString() : currentMountShape.ToString(), typeof(GameObject))) as GameObject;
		
		if(mountGo==null){
			OperateAlert.getInstance().show(LanUtil.getValue("104931")+currentMountShape);
			
			currentMountShape = _shape_backup;
			return;
		}
		
		if(effectGo!=null){
			GameObject.Destroy(effectGo);
			effectGo = null;
		}
		
		if(effectGo2!=null){
			GameObject.Destroy(effectGo2);
			effectGo2 = null;
		}
		
		// Attached effects load only for shapes within trueMountShape; higher, locked shapes are
		// grayed afterwards unless trueMountShape is 0.
		if(currentMountShape <= trueMountShape)
		{
			loadAllMountEffect();
		}
		
		mountGo.transform.parent = gameObject.transform;
		
		
		if(trueMountShape < currentMountShape && trueMountShape != 0){
			changeModelColor (false);
		}else{
			phantomTypeBtn.enable = true;
		}
		changeHX();
		
		mountGo.transform.localPosition = new Vector3(JsonUtil.getFloat(objData, currentMountShape+".posX"),JsonUtil.getFloat(objData, currentMountShape+".posY"),JsonUtil.getFloat(objData, currentMountShape+".posZ"));
		
		mountGo.transform.eulerAngles = new Vector3(JsonUtil.getFloat(objData, currentMountShape+".angleX"),JsonUtil.getFloat(objData, currentMountShape+".angleY")
		                                            ,JsonUtil.getFloat(objData, currentMountShape+".angleZ"));
		
		mountGo.transform.localScale = new Vector3(JsonUtil.getFloat(objData, currentMountShape+".scaleX"),JsonUtil.getFloat(objData, currentMountShape+".scaleY")
		                                           ,JsonUtil.getFloat(objData, currentMountShape+".scaleZ"));
		
		if(mountGo.GetComponent<Animator>() != null)mountGo.GetComponent<Animator>().SetInteger("action",0);
		currentMountShape = _shape_backup;
		LoadManager.getInstance().removeResource (param.url);
	}
	
	#region mount effects
	//ShowEff
	public void ShowEffect(bool isShow){
		for(int i = 0 ; i < effect_list.Count ; i ++){
			if(effect_list[i].gameObject) effect_list[i].gameObject.SetActive(isShow);
		}
		
		effect_light_two.gameObject.SetActive (isShow);
		effect_light_one.gameObject.SetActive (isShow);
	}
	
	/// <summary>
	/// Replaces the model's attached effects. Effects are configured only when the shape's last
	/// digit is 2 or 3 and the shape is unlocked. Each "mountPoint" entry is [attach point, effect
	/// name], entries with an empty name are skipped, and each effect asset is loaded as "GUI_ZQ_"
	/// plus the name.
	/// </summary>
	private void loadAllMountEffect(){
		List<object> _effect_list = new List<object>();
		// Old effect objects are destroyed and the list is cleared.
		for(int i = 0 ; i < effect_list.Count ; i ++ ){
			Destroy(effect_list[i].gameObject);
		}
		effect_list.Clear();
		
		int _evo = currentMountShape % 10;
		if(_evo == 2 || _evo == 3){
			if(currentMountShape <= trueMountShape){
				_effect_list = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),currentMountShape+".mountPoint") as List<object>;
				HideMountPoint (false);
				HideAnimator (false );
			}
		}else{
			_effect_list = null;
			HideMountPoint (false);
			HideAnimator (false );
		}
		
		//容错，为null时候不执行
		if (_effect_list != null){
			int _len = _effect_list.Count;
			for ( int i = 0; i < _len;i ++){
				List<object> _effect_var = _effect_list[i] as List<object>;
				
				string _effectName = _effect_var [1].ToString();
				if(_effectName != ""){
					Dictionary<string,string> _param = new Dictionary<string, string>();
					_param["effectName"] = "GUI_ZQ_" + _effectName;
					_param["effectPoint"] = _effect_var[0].ToString();
					string _url = UrlManager.ModelPath ("GUI_ZQ_" + _effectName,"mounts/effects");
					LoadManager.getInstance().LoadSceneUnity3d(_url,loadMountEffect,_param,null,null,2);
				}
				
			}
		}
		
		
		
		
	}
	
	
	/// <summary>
	/// Reads "&lt;shape&gt;.animator" entries as [point, child name] and sets each found child's
	/// Animator enabled flag to is_hide, so false turns them off.
	/// </summary>
	private void HideAnimator(bool is_hide){
		if(JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),currentMountShape+".animator") != null){
			var _list1 = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),currentMountShape+".animator") as List<object>;
			for(var i = 0 ; i < _list1.Count ; i ++){
				var _info1 = _list1[i] as List<object>;
				HideAnima((string)_info1[0],(string)_info1[1],is_hide);
			}
		}
	}
	
	private void HideAnima(string point,string name,bool is_hide){
		Transform _part;
		if(point == ""){
			_part = mountGo.transform.FindChild(name);
		}else{
			_part = mountGo.transform.FindChild(name);
		}
		if(_part != null)_part.gameObject.GetComponent<Animator>().enabled = is_hide;
	}
	
	/// <summary>
	/// Reads "&lt;shape&gt;.point" entries as [point, child name] and sets each found child active
	/// to is_hide.
	/// </summary>
	private void HideMountPoint(bool is_hide){
		if(JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),currentMountShape+".point") != null){
			var _list2 = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),currentMountShape+".point") as List<object>;
			for(var j = 0 ; j < _list2.Count ; j ++){
				var _info2 = _list2[j] as List<object>;
				HidePoint((string)_info2[0],(string)_info2[1],is_hide);
			}
		}
	}
	
	private void HidePoint(string pos,string name,bool is_hide){
		Transform _part;
		if(pos == ""){
			_part = mountGo.transform.FindChild(name);
		}else{
			_part = mountGo.transform.FindChild(name);
		}
		if(_part != null)_part.gameObject.SetActive(is_hide);
	}
	/// <summary>
	/// The attach point "" means the model root, and "rootLayer" means "root_renwu/"; any other
	/// name is looked up under "root_renwu/". The effect is parented there with a zeroed local
	/// position and unit scale, then tracked in effect_list so loadAllMountEffect can destroy it
	/// later.
	/// </summary>
	public void loadMountEffect(LoadParam param){
		Dictionary<string,string> r_param = param.customParam as Dictionary<string,string>;
		
		string _pointName = r_param["effectPoint"];
		string _name = r_param["effectName"];
		Transform _point;
		if(_pointName == ""){
			_point = mountGo.transform;
		}else if(_pointName == "rootLayer"){
			_point = mountGo.transform.Find("root_renwu/");
		}else
		{
			_point = mountGo.transform.Find("root_renwu/" + _pointName);
		}
		if(_point == null){
			Debug.Log("找到不坐骑特效挂点："+_pointName);
		}else{
			GameObject _mounmatEffect = Instantiate(param.assetbundle.Load(_name, typeof(GameObject))) as GameObject;
			
			_mounmatEffect.name = _name;
			_mounmatEffect.transform.parent = _point;
			_mounmatEffect.transform.localScale = Vector3.one;
			_mounmatEffect.transform.localPosition = Vector3.zero;
			_mounmatEffect.transform.localRotation = new Quaternion(0,0,0,0);
			effect_list.Add(_mounmatEffect);
			EffectUitl.resetShader(_mounmatEffect.transform);
		}	
		
	}
	#endregion
	
	#region new added for effect upgrade,2014年10月30日17:27:28
	/// <summary>
	/// Keeps a single fly-effect instance, hidden until delayShowLightenEffect moves it, and
	/// releases its bundle after instantiating.
	/// </summary>
	private void loadFlyEffectComplete(LoadParam param){
		if(gameObject == null){
			return;
		}
		
		if(flyEffectGo!=null){
			iTween.Stop(flyEffectGo);
			Destroy(flyEffectGo);
			flyEffectGo = null;
		}
		flyEffectGo = Instantiate(param.assetbundle.Load(flyEffectName[2])) as GameObject;
		flyEffectGo.transform.parent = transform;
		flyEffectGo.transform.localScale = Vector3.one;
		flyEffectGo.transform.eulerAngles = Vector3.zero;
		flyEffectGo.transform.localPosition = new Vector3(350, -200 ,-1);
		flyEffectGo.SetActive(false);
		LoadManager.getInstance().removeResource (param.url);
	}
	
	private void loadlightenEffectComplete(LoadParam param){
		if(gameObject == null){
			return;
		}
		
		if(lightenEffectGo!=null){
			Destroy(lightenEffectGo);
			lightenEffectGo = null;
		}
		
		lightenEffectGo = Instantiate(param.assetbundle.Load("GUI_zuoqi_levelUp")) as GameObject;
		lightenEffectGo.transform.parent = transform;
		lightenEffectGo.transform.localScale = Vector3.one;
		lightenEffectGo.transform.eulerAngles = Vector3.zero;
		lightenEffectGo.transform.localPosition = new Vector3(1, 1 ,-10);
		lightenEffectGo.SetActive(false);
		LoadManager.getInstance().removeResource (param.url);
	}

	GameObject effect_light_one;
	GameObject effect_light_two;
	/// <summary>
	/// Two copies of the same level-up effect, with render queue 3550 set on their first two
	/// children. They sit at x 380 and 684, close to the enlarged slots 3 (x 380) and 6 (x 680).
	/// </summary>
	private void loadCompelete (LoadParam param){
		if(this.transform == null)return;
		effect_light_one = Instantiate(param.assetbundle.Load("GUI_ZQ_levelUp", typeof(GameObject))) as GameObject;
		effect_light_two = Instantiate(param.assetbundle.Load("GUI_ZQ_levelUp", typeof(GameObject))) as GameObject;
		effect_light_one.transform.GetChild(0).renderer.material.renderQueue = 3550;
		effect_light_one.transform.GetChild(1).renderer.material.renderQueue = 3550;
		
		effect_light_two.transform.GetChild(0).renderer.material.renderQueue = 3550;
		effect_light_two.transform.GetChild(1).renderer.material.renderQueue = 3550;
		
		effect_light_one.transform.parent = this.transform;
		effect_light_one.transform.localScale = Vector3.one;
		effect_light_one.transform.eulerAngles = Vector3.zero;
		effect_light_one.transform.localPosition = new Vector3(380,-459,-1);
		
		effect_light_two.transform.parent = this.transform;
		effect_light_two.transform.localScale = Vector3.one;
		effect_light_two.transform.eulerAngles = Vector3.zero;
		effect_light_two.transform.localPosition = new Vector3(684,-459,-1);
	}
	/// <summary>
	/// Destroys both the old update and button effects before instantiating the update effect
	/// hidden at the level label's position.
	/// </summary>
	private void loadUpDateEffectComplete(LoadParam param){
		if(gameObject == null){
			return;
		}
		
		if(updateEffcetGo!=null){
			GameObject.Destroy(updateEffcetGo);
			updateEffcetGo = null;
		}
		if(buttonEffectGo!=null){
			GameObject.Destroy(buttonEffectGo);
			buttonEffectGo = null;
		}
		
		updateEffcetGo = Instantiate(param.assetbundle.Load("GUI_zuoqi_jinji")) as GameObject;
		updateEffcetGo.transform.parent = transform;
		updateEffcetGo.transform.localScale = Vector3.one;
		updateEffcetGo.transform.eulerAngles = new Vector3(45,180,180);
		updateEffcetGo.transform.localPosition = new Vector3(342, -76 ,-1);
		updateEffcetGo.SetActive(false);
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_zuoqi_jinji","effects/petMount"));
	}
	
	/// <summary>
	/// The button effect sits on the evolution button's position (895, -520) and is shown for 0.8 s
	/// per click.
	/// </summary>
	private void loadButtonEffectComplete(LoadParam param){
		buttonEffectGo = Instantiate(param.assetbundle.Load("GUI_zuoqi_button")) as GameObject;
		buttonEffectGo.transform.parent = transform;
		buttonEffectGo.transform.localScale = Vector3.one;
		buttonEffectGo.transform.eulerAngles = new Vector3(45,180,180);
		buttonEffectGo.transform.localPosition = new Vector3(895, -520 ,-1);
		buttonEffectGo.SetActive(false);
		LoadManager.getInstance().removeResource (UrlManager.ModelPath("GUI_zuoqi_button","effects/petMount"));
	}
	
	private void delayCloseEffect(){
		if(buttonEffectGo!=null) buttonEffectGo.SetActive(false);
	}
	//=========================rodate support=====

	private bool isHitMounter = false;

	/// <summary>
	/// Adds a 200-unit BoxCollider to "root_renwu" the first time, then raycasts up to 100 units
	/// from the UI camera at the pointer; a hit on that object starts a drag rotation.
	/// </summary>
	private void RayHit(){
		if (mountGo == null)
			return;

		if(mountGo.transform.FindChild("root_renwu").GetComponent<BoxCollider>() == null)
			mountGo.transform.FindChild("root_renwu").gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 200f);

		RaycastHit hit;
		Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit, 100f) && hit.collider.gameObject.name == "root_renwu")
		{
			isHitMounter = true;
			rotationObj = hit.collider.gameObject;
		}else{
			isHitMounter = false;
		}
	}

	
	/// <summary>
	/// While a press that began on the model is held, each frame with horizontal movement turns it
	/// 5 degrees, whatever the speed. Mouse drags rotate the hit object's parent; touch drags
	/// rotate the hit object itself.
	/// </summary>
	private void Update () {

		if (Input.GetMouseButtonDown(0))
		{
			RayHit();
		}
		
		if (isHitMounter && Input.GetMouseButton(0))
		{

			if (Input.GetAxis("Mouse X") > 0)
			{
				rotationObj.transform.parent.Rotate(Vector3.up, -5f);
			}
			if (Input.GetAxis("Mouse X") < 0)
			{
				rotationObj.transform.parent.Rotate(Vector3.up, 5f);
			}
		}

		if (Input.touchCount > 0)
		{
			tTouch = Input.GetTouch(0);
			if (tTouch.phase == TouchPhase.Began)
			{
				RayHit();
			}
			else if (isHitMounter && tTouch.phase == TouchPhase.Moved)
			{
				newx = tTouch.deltaPosition.x;
				if (newx < 0)
				{
					rotationObj.transform.Rotate(Vector3.up,-5f,Space.Self);
				}
				else if (newx > 0)
				{
					rotationObj.transform.Rotate(Vector3.up,5f,Space.Self);                                                            
				}
			}
		}
	}
	
	GameObject rotationObj;
	Touch tTouch = new Touch();
	
	float newx = 0;
	
	private List<GameObject> effect_list = new List<GameObject>();
	#endregion
	#region fields
	public static MountPanel instance;
	private int currentMountShape = 0;
	private int trueMountShape = 0;
	private int currentUseMountShape = 0;
	private int currentUse_Index;
	private int MaxMountIndex;
	private bool iscreatedOver = false;
	private List<int> mountModelList = new List<int>();
	private List<int> mountModelLvlList = new List<int>();
	#endregion
	private bool isWaiting = false;
	
	/// <summary>
	/// Highest model ID that is actually loaded; setData, setModelData and loadBodyComplete clamp
	/// larger shapes to it.
	/// </summary>
	private int lastId = 600001003;
	
	private Dictionary<string,object> objData;
	private MountInfoVO currentMountInfo;
	
	private UILabel currentPro;
	private UILabel nextPro;
	private int mountModelNum;
	
	/// <summary>
	/// Lit-slot index from the grade config, read by playEffect to place the lighten effect.
	/// </summary>
	private int currentLightPointX = 0;
	private GameObject lightenEffectGo;
	private GameObject flyEffectGo;
	private GameObject updateEffcetGo;
	private GameObject buttonEffectGo;
	private GameObject effectGo;
	private GameObject effectGo2;
	private int current_mount_grade;
	/// <summary>
	/// Grade saved by returnEvolution for delaySetModel, which acts only when it is not 1.
	/// </summary>
	private int tempFlag = 0;
	
	private UISprite proBg;
	private UISprite proBg2;
	
	private UILabel currentProLabel;
	private UILabel nextProLabel;
	private List<string> flyEffectName = new List<string>();
	
	private PetMaterialPanel clickDescPanel;
}
