/*
 * Runs a wing-cultivation panel with two alternative layouts: one for a wing not yet activated and
 * one for an activated wing. It fills them from the wing's WingConfig entry and from the player's
 * bag and money, and sends level-up and equip requests through AppFacade. Start creates the two
 * hidden containers, and CreateChildren must then build the widgets before SetData can fill them;
 * until then SetData only stores the wing and requests S_GetWingInfo. SetData compares
 * WingVO.lastLvl with the new level to start a chain of loaded effects, which removeEffect tears
 * down and advances on FrameTimerManager callbacks. Every loaded effect and its URL is recorded in
 * effectList and urlList so dispose can release them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Holds every widget in a field so CreateChildren can skip the ones already built; what is shown
/// comes from data plus the static WingVO values.
/// </summary>
public class WingPanel : MonoBehaviour, ITabbed
{
	
	/// <summary>
	/// Local (x, y) of the three stage item cells, one row per cell; row i places imageArr[i], and
	/// the effect code reuses these rows to put the absorb and gain effects on a stage cell.
	/// </summary>
	private readonly float[,] itemPos = new float[,]{{234f,-72f},{365f,-263f},{97f,-263f}};
	protected RotationPlayer rotationPlayer;//造型

	private UISprite leftBg;//左背景

	private List<UISprite> baseFrame;
	private UISprite rightTitle;//右边展示框
	/// <summary>
	/// The wing being shown; set by SetData and read by every later handler and effect callback.
	/// </summary>
	public WingInfo data;
	private UISprite playerBg;//背景
	private UISprite currentBg;//技能加成
	private UILabel currentLabel;
	private UISprite rightBg;//展示背景
	private UISprite frameBg;//显示是控外框
	private UILabel tipsLabel;
	private UILabel skillName;//技能名称
	private UISprite cutOff;//分割线
	private UIAtlasSimpleBg skillBg;//原图
	private UISprite gouSprite;
	private UILabel skillDes;//技能描述
	private UILabel describeLabel;//技能激活描述
	protected Button activityBtn;//激活按钮
	private GameObject unActivityObj;
	
	//右边激活布局
	private UIAtlasSimpleBg wingBg;//进度条底图
	private UIAtlasSimpleBg progress1;//进度条1
	private UIAtlasSimpleBg progress2;//进度条2
	private UIAtlasSimpleBg progress3;

	/// <summary>
	/// Its GameObject name is switched between "hideBtn" and "equipBtn" by SetData and rChangeWing,
	/// and that name selects what OnBtnClick does on a click.
	/// </summary>
	protected Button hideBtn;//展示隐藏按钮
	private UISprite titleBg;
	private UILabel title;//标题(羽化等级)
	private UISprite proBg;
	private UILabel proTitle;//属性标题
	private UILabel currentProLabel;//当前属性列表
	private UILabel nextProLabel;//下一属性列表
	
	private UILabel skillDes1;//技能描述
	
	private ProgressBar bar;//升级进度条
	private UILabel itemCostLabel;//羽化材料
	private MoneyLabel moneyLabel;
	private MoneyLabel moneyLabel2;
	private CheckBox autoBuyBox;//自动购买
	protected Button lvlUpBtn;//升级按钮

	private GameObject activityObj;

	private ToolImage itemImage;//跳蚤市场图片
	private List<ToolImage> imageArr;//跳蚤市场图片
	
	/// <summary>
	/// This wing's entry in WingConfig, keyed by the wing id as a string; SetData reads name,
	/// property, active_skill, cost_item, wingItem, level and lvlCondiction from it.
	/// </summary>
	protected Dictionary<string,object> configData;//配置数据
	/// <summary>
	/// Cost table indexed by wing level: entry n holds the item (path n.0.0 is the code, n.0.1 the
	/// count) and the money (n.1.1) for the step from level n, so entry 0 is the activation cost.
	/// </summary>
	private List<object> costItem;//消耗的物品组
	/// <summary>
	/// Set only in SetData's activated branch when a next level exists; OnBtnClick reads it,
	/// together with itemCount and itemVo, to decide on the buy prompt.
	/// </summary>
	private bool IsMaterialEnough;//升级材料是否足够
	private string itemName;//材料名字
	private int itemCount;//升级材料个数
	private ToolVO itemVo;//材料Vo
	/// <summary>
	/// URLs of loaded effect bundles, each handed to LoadManager.removeResource again in dispose.
	/// </summary>
	private List<string> urlList;
	/// <summary>
	/// Every instantiated effect; dispose destroys whatever is still alive here.
	/// </summary>
	private List<GameObject> effectList;//暂时保存背包中的特效
	private GameObject activeEffect;//激活特效
	private GameObject xiShouEffect;//吸收特效
	private GameObject rotationEffect;//旋转特效
	private GameObject getWingEffect;//获得羽毛特效
	private GameObject wingEffect;//显示的羽翼特效
	private GameObject skillLvlUpEffect;//技能升级特效

	private Transform uiAnchor;

	/// <summary>
	/// Stage thresholds from the config's level list: cell i stops being gray once the level
	/// reaches entry i. Entry 0 drives the activation animation, and entries 1 and 2 start the
	/// second and third bar, so SetData, IsWingLvlUp and the effect code read at least three
	/// entries while SetGray walks one entry per cell.
	/// </summary>
	private List<object> jieList;//调藻几次的配置
	/// <summary>
	/// Layout is [skill code, level, level, ...]; entry 1 is the level from which the checkmark and
	/// the ungrayed skill icon apply.
	/// </summary>
	private List<object> activeSkill;
	/// <summary>
	/// True when the last level-up click went through the buy prompt; sendLvlUpNotic then reports
	/// autoBuy as 1 even with the box unchecked.
	/// </summary>
	private bool isClickNoMore=false;//是否点击了不在自动弹出购买

	/// <summary>
	/// Full-size model shown only during the activation animation; created in loadEffectComplete,
	/// swapped by UpdateModel and destroyed by removeEffect.
	/// </summary>
	private ModelPlayer playerModel;
	/// <summary>
	/// Creates the lists and the two layout containers, both hidden until SetIsActivity picks one,
	/// then calls OnStart so a subclass can continue setup.
	/// </summary>
	protected void Start () {
		urlList = new List<string>();
		effectList=new List<GameObject>();
		imageArr=new List<ToolImage>();
		jieList=new List<object>();
		activeSkill=new List<object>();
		costItem=new List<object>();
		unActivityObj=UICreate.createGameObject(gameObject,0,0, 0);
		unActivityObj.name="unActivityObj";
		activityObj=UICreate.createGameObject(gameObject,0,0, 0);
		activityObj.name="activityObj";
		unActivityObj.gameObject.SetActive(false);

		// Shifts the whole unactivated layout by (93, -15) from the coordinates its widgets are
		// created with.
		unActivityObj.transform.localPosition = new Vector3(93,-15);
		activityObj.gameObject.SetActive(false);
		
		gameObject.transform.localScale = Vector3.one;
		OnStart();
	}

	protected virtual void OnStart(){
	}

	/// <summary>
	/// Each block runs only while its field is null, so a second call leaves existing widgets alone
	/// and only redoes the resets (isFirstOpen, a hidden moneyLabel2, a cleared auto-buy state) and
	/// reloads the rotation effect. Widgets under unActivityObj or activityObj appear only with
	/// their layout; those on gameObject are shared by both and are moved by SetIsActivity.
	/// </summary>
	protected void  CreateChildren () {

	    // Lets SetIsActivity do its first-show work once; SetGray clears it again.
	    isFirstOpen = true;

		if (currentBg == null) {
			currentBg = UICreate.createUISprite (unActivityObj, "titleBg2", 141, -370,null,null);
			currentBg.SetDimensions (385, 40);
			currentBg.depth = 2;
		}
		if(currentLabel==null){
			currentLabel= UICreate.createLabel(unActivityObj,"",10,-370,100,30,20);
			currentLabel.name="CurrentLabel";
			currentLabel.fontSize=20;
			currentLabel.depth=2;
		}

		if(tipsLabel==null){
			// Two labels are created in this block; the field ends on the second one, which
			// SetData fills with the property text, while the first keeps its fixed text and is no
			// longer held by any field.
			tipsLabel= UICreate.createBlackLabel(unActivityObj,LanUtil.getValue(106501),436,-42,100,30,20);//更换护体羽
			tipsLabel.name="tipsLabel1";
			tipsLabel.fontSize=20;
			tipsLabel.depth=2;

			tipsLabel= UICreate.createLabel(unActivityObj,"",436,-73,100,30,20);
			tipsLabel.name="tipsLabel2";
			tipsLabel.fontSize=20;
			tipsLabel.depth=2;
		}

		if(cutOff==null){
			cutOff = UICreate.createUISprite (unActivityObj, "cutoffRule", 597, -125,null,null);
			cutOff.type=UISprite.Type.Sliced;
			cutOff.SetDimensions (322, 4);
			cutOff.depth=2;
			cutOff.name="cutOff";
		}
		
		if(skillDes==null){
			skillDes= UICreate.createBlackLabel(unActivityObj,"",534,-151,100,30,20);
			skillDes.name="skillDes";
			skillDes.pivot=UIWidget.Pivot.TopLeft;
			skillDes.overflowMethod=UILabel.Overflow.ResizeHeight;
			skillDes.SetDimensions (210, 20);
			skillDes.fontSize=20;
			skillDes.depth=2;
		}

		if(describeLabel==null){
			describeLabel = UICreate.createLabel (unActivityObj, "", 411, -264, 100, 30, 20);
			describeLabel.name="describeLabel";
			describeLabel.fontSize=20;
			describeLabel.pivot=UIWidget.Pivot.TopLeft;
			describeLabel.spacingY=5;
			describeLabel.depth=2;
		}

		if(activityBtn==null){
			//寻仙羽
			activityBtn = UICreate.createButton(unActivityObj,LanUtil.getValue(106503),706,-336,125,60,22);
			activityBtn.name="activityBtn";
			activityBtn.onClick = OnBtnClick;
			activityBtn.setDepth(2);
		}

		
		//模拟玩家
		if(rotationPlayer==null){
			// Preview model of the player, placed by career; careers other than 1 to 3 keep the
			// constructor's default position.
			rotationPlayer=new RotationPlayer(gameObject, "", null, null, null);
			switch (PlayerData.getInstance().data.career)
			{
			case 1:
				rotationPlayer.setLocation(230f, -370f, -200f);
				break;
			case 2:
				rotationPlayer.setLocation(227f, -370f, -200f);
				break;
			case 3:
                rotationPlayer.setLocation(228f, -372f, -200f);
				break;
			}
		}

		if(playerBg==null){
			playerBg= UICreate.createUISprite(gameObject,"playerBg",230,-172);//玩家背景图
			playerBg.MakePixelPerfect();
			playerBg.depth=3;
			playerBg.name="PlayerBg";
		}

		if(leftBg==null){
			leftBg= UICreate.createUISprite(gameObject,"defaultBaseboard1",231,-219);//左背景图
			leftBg.SetDimensions (456, 400);
			leftBg.depth = 1;
			leftBg.name="leftBg";
		}

		if(rightBg==null){
			rightBg = UICreate.createUISprite(gameObject,"defaultBaseboard3",691,-291);//右边背景图
			rightBg.type=UISprite.Type.Sliced;
			rightBg.SetDimensions (448, 254);
			rightBg.depth=0;
			rightBg.name="rightBg";
		}

		if(frameBg == null){
			frameBg = UICreate.createUISprite (unActivityObj, "defaultBaseboard5", 600, -128);
			frameBg.type = UISprite.Type.Sliced;
			frameBg.SetDimensions (424, 226);
			frameBg.depth = 1;
			frameBg.name="frameBg";
		}

		if(skillName==null){
			skillName= UICreate.createLabel(gameObject,"",581,-189,100,30,20);
			skillName.name="skillName";
			skillName.fontSize=20;
			skillName.color=Color.yellow;
			skillName.depth=2;
		}
		
		if (skillBg == null) {
			skillBg = UICreate.createUIAtlasSimpleBg (gameObject, "", 523, -222,85,85,0);
			skillBg.setDepth(2);
		}

		if (wingBg == null) {
			wingBg = UICreate.createUIAtlasSimpleBg (activityObj, UrlManager.ModuleAtlasPath("wing","progressBg"), 237, -215, 378,376, 0);
			wingBg.setDepth(2);
		}
		if (progress1 == null) {
			// progress1, progress2 and progress3 are the three stage fills over wingBg, hidden
			// until SetData shows those up to the current stage; progress3 uses the same art as
			// progress1, turned 180 degrees about Y and placed at the opposite x.
			progress1 = UICreate.createUIAtlasSimpleBg (activityObj, UrlManager.ModuleAtlasPath("wing","progress"), 330, -146, 110,158, 0);
			progress1.type=UISprite.Type.Filled;
			progress1.fillDirection = UISprite.FillDirection.Vertical;
			progress1.invert=true;
			progress1.setDepth(2);
			progress1.gameObject.SetActive(false);
		}
		if (progress2 == null) {
			progress2 = UICreate.createUIAtlasSimpleBg (activityObj, UrlManager.ModuleAtlasPath("wing","progress2"), 237, -333, 248,66, 0);
			progress2.type=UISprite.Type.Filled;
			progress2.fillDirection = UISprite.FillDirection.Horizontal;
			progress2.invert=true;
			progress2.setDepth(2);
			progress2.gameObject.SetActive(false);
		}
		if(progress3 == null){
			progress3 = UICreate.createUIAtlasSimpleBg (activityObj, UrlManager.ModuleAtlasPath("wing","progress"), 140, -146, 110,158, 0);
			progress3.type=UISprite.Type.Filled;
			progress3.fillDirection = UISprite.FillDirection.Vertical;
			progress3.transform.localEulerAngles=new Vector3(0,-180,0);
			progress3.invert=false;
			progress3.setDepth(2);
			progress3.gameObject.SetActive(false);
		}

		if(hideBtn==null){
			hideBtn = UICreate.createButton(activityObj,LanUtil.getValue(106504),70,-375,125,60,22);
			hideBtn.name="hideBtn";
			hideBtn.setSize(109,52);
			hideBtn.onClick = OnBtnClick;
			hideBtn.setDepth(2);
		}
		
		if(itemImage==null){
			// Creates the three stage cells at the rows of itemPos; imageArr keeps all of them and
			// itemImage is left on the last one, so the itemImage null check is what stops a
			// second batch.
			for(int i=0;i<3;i++){
				itemImage = UICreate.create<ToolImage>(activityObj, 0,0, 0);
				itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
				itemImage.cellType =12 ;
				itemImage.name="ItemImage_"+i;
				itemImage.setPackImageDepth(NGUITools.CalculateNextDepth(gameObject));
				itemImage.transform.localPosition = new Vector3(itemPos[i,0],itemPos[i,1],0); 
				imageArr.Add(itemImage);
			}
		}

		if(baseFrame==null){
			baseFrame=new List<UISprite>();
			for(int i=0;i<3;i++){
				// Three row backgrounds stacked 34 apart, so y is -76, -110 and -144.
				baseFrame.Add(UICreate.createUISprite(activityObj,"ComboBox_defaultImage",691,-76-i*34));//底图
				baseFrame[i].name="baseFrame"+i;
				baseFrame[i].SetDimensions(444,26);
			}
		}
		
		if(rightTitle==null){
			rightTitle = UICreate.createUISprite(activityObj,"titleBg2",693,-36);//标题栏背景图
			rightTitle.SetDimensions(336,36);
		}
		if (titleBg == null) {
			titleBg = UICreate.createUISprite (activityObj, "titleBg4", 568, -35,null,null);
			titleBg.type=UISprite.Type.Sliced;
			titleBg.SetDimensions (340, 35);
			titleBg.depth = 1;
			titleBg.name="titleBg";
			titleBg.gameObject.SetActive(false);
		}
		
		if(title==null){
			title= UICreate.createColorLabel(activityObj,"",688,-36,100,30,20);//羽化  登天
			title.name="title";
			title.pivot=UIWidget.Pivot.Center;
			title.effectStyle = UILabel.Effect.None;
			title.fontSize=24;
			title.depth=2;
			title.gradientBottom=Color.white;
		}
		
		if (proBg == null) {
			proBg = UICreate.createUISprite (activityObj, "defaultBaseboard6", 568, -100,null,null);
			proBg.type=UISprite.Type.Sliced;
			proBg.SetDimensions (340, 85);
			proBg.depth = 1;
			proBg.name="proBg";
			proBg.gameObject.SetActive(false);
		}

		if(proTitle==null){
			proTitle= UICreate.createLabel(activityObj,LanUtil.getValue(106506),516-32,-77,100,30,20);
			proTitle.name="proTitle";
			proTitle.effectStyle=UILabel.Effect.None;
			proTitle.pivot=UIWidget.Pivot.Left;
			proTitle.fontSize=20;
			proTitle.depth=2;
		}
		
		if(currentProLabel==null){
			currentProLabel= UICreate.createBlackLabel(activityObj,"",516-33,-136,100,30,20);
			currentProLabel.name="currentProLabel";
			currentProLabel.fontSize=20;
			currentProLabel.depth=2;
			currentProLabel.color=Color.white;
			currentProLabel.spacingY=15;
			
		}

		if(nextProLabel==null){
			nextProLabel= UICreate.createBlackLabel(activityObj,"",835,-136,100,30,20);
			nextProLabel.name="nextProLabel";
			nextProLabel.fontSize=20;
			nextProLabel.depth=2;
			nextProLabel.color=Color.white;
			nextProLabel.spacingY=15;
		}
		
		if(gouSprite==null){		//勾勾
			gouSprite= UICreate.createUISprite(activityObj,"CheckBox_selectedImage",490,-230,null,null);
			gouSprite.SetDimensions(34,34);
			gouSprite.depth=3;
			gouSprite.name="gouSprite";
			gouSprite.gameObject.SetActive(false);
		}

		if(skillDes1==null){
			skillDes1= UICreate.createLabel(activityObj,"",580,-215,100,30,20);
			skillDes1.name="skillDes1";
			skillDes1.pivot=UIWidget.Pivot.TopLeft;
			skillDes1.overflowMethod=UILabel.Overflow.ResizeHeight;
			skillDes1.SetDimensions (210, 20);
			skillDes1.effectStyle = UILabel.Effect.None;
			skillDes1.fontSize=20;
			skillDes1.depth=2;
		}
		if(bar==null){
			bar= UICreate.createProgressBar(activityObj);
			bar.name="bar";
			bar.setLocation(510,-291);
			bar.setSize(370,25);
			bar.setDepth(2);
			bar.styleName="ProgressBarGreen";
		}
		if(itemCostLabel==null){
			itemCostLabel = UICreate.createLabel(activityObj, "", 507, -328, 100, 30, 20);//培养丹x 
			itemCostLabel.name="itemCostLabel";
			itemCostLabel.fontSize=20;
			itemCostLabel.depth=2;
		}

		if(moneyLabel==null){
			moneyLabel= UICreate.createMoneyLabel(activityObj,0,696,-328,-0.01f);
			moneyLabel.setDepth(2);
		}
		if(moneyLabel2==null){
			// Total cost of an auto-bought level-up in money type 3, shown only while autoBuyBox
			// is checked; it is hidden again on every call so a rebuilt panel matches the
			// unchecked box below.
			moneyLabel2= UICreate.createMoneyLabel(activityObj,3,563,-397,-0.01f);
			moneyLabel2.setDepth(2);
			moneyLabel2.gameObject.SetActive(false);
		}

		if (moneyLabel2 != null)
		    moneyLabel2.gameObject.SetActive(false);

		if(autoBuyBox==null){
			autoBuyBox= UICreate.createCheckBox(activityObj,LanUtil.getValue(106507),513,-365);//自动购买
			autoBuyBox.name="autoBuyBox";
			autoBuyBox.onStateChange =OnClickAutoBuy;
		}

		if (autoBuyBox != null) {
			// Clears the shared "WingLvlUp" flag together with the checkbox, so each rebuild
			// starts with buy prompts enabled.
			NoMoreTipsWindow.tipsDic2 ["WingLvlUp"] = false;
			autoBuyBox.Selected = false;
		}

		if(lvlUpBtn==null){
			lvlUpBtn= UICreate.createButton(activityObj,LanUtil.getValue(106508),844,-378,125,60,22);
			lvlUpBtn.name="lvlUpBtn";
			lvlUpBtn.onClick = OnBtnClick;
			lvlUpBtn.setDepth(2);
		}
        
		//动态加载GUI_xianYu_rotation显示背景图
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xianYu_rotation", "effects/wingEffect"), loadRotationEffect,null,null,null,2);
	}


	/// <summary>
	/// Load callback for the rotation effect: replaces any earlier instance and keeps the new one
	/// hidden until removeEffect reveals it after an absorb effect. It records the instance and URL
	/// for dispose, and hands the bundle back to LoadManager right after instantiating it.
	/// </summary>
	private void loadRotationEffect(LoadParam param){
		if (rotationEffect != null) {
			Destroy(rotationEffect);
			rotationEffect=null;
		}
		
		rotationEffect = Instantiate(param.assetbundle.Load("GUI_xianYu_rotation", typeof(GameObject))) as GameObject;
		rotationEffect.gameObject.SetActive(false);
		rotationEffect.name="rotationEffect";
		rotationEffect.transform.parent = gameObject.transform;
		rotationEffect.transform.localPosition = new Vector3(180,-180,-200);
		rotationEffect.transform.localScale = Vector3.one;
		effectList.Add(rotationEffect);
		urlList.Add(param.url);
		EffectUitl.resetShader(rotationEffect.transform);
		LoadManager.getInstance().removeResource(param.url);
	}
	
	/// <summary>
	/// Keeps the shared "WingLvlUp" flag equal to the checkbox's Selected value and shows the
	/// auto-buy total only while it is checked.
	/// </summary>
	private void OnClickAutoBuy(bool state){
		NoMoreTipsWindow.tipsDic2 ["WingLvlUp"] = autoBuyBox.Selected;
		moneyLabel2.gameObject.SetActive(autoBuyBox.Selected);
	}

	/// <summary>
	/// b is true for an activated wing (level above 0). Both branches build a preview UsData from
	/// the player's current look with this wing. The activated branch keeps the real level and
	/// rebuilds the model only while isFirstOpen is set; the unactivated branch always rebuilds it
	/// at WingVO.maxLvl. The shared widgets are then moved into the chosen layout, the skill icon
	/// is grayed for an unactivated wing, and exactly one container is shown.
	/// </summary>
	private void SetIsActivity(bool b){
		if (b) {
			UsData rData = new UsData();
			rData.cid = PlayerData.getInstance().data.cid;
			rData.srcCid =  PlayerData.getInstance().data.srcCid;
			rData.category =  PlayerData.getInstance().data.category;
			rData.nickname = "";
			rData.hp = 1;
			rData.kind = AnKind.USER;
			rData.fashionList =  PlayerData.getInstance().data.fashionList;
			rData.equipList =  PlayerData.getInstance().data.equipList;
			rData.wingId = data.wingId;
			rData.wingLvl =data.wingLvl;
			// Back to the activated spot of CreateChildren, which the unactivated preview left.
			switch (PlayerData.getInstance().data.career)
			{
			case 1:
				rotationPlayer.setLocation(230f, -370f, -200f);
				break;
			case 2:
				rotationPlayer.setLocation(227f, -370f, -200f);
				break;
			case 3:
				rotationPlayer.setLocation(228f, -372f, -200f);
				break;
			}
			// Only the first show after CreateChildren rebuilds the model here; later SetData
			// calls leave that to the level-up path or rChangeWing.
			if(isFirstOpen)
				rotationPlayer.updateModel(rData);

			playerBg.transform.localPosition=new Vector3(237,-239);
			skillName.transform.localPosition=new Vector3(581,-189);
			skillBg.setLocation(524,-221,0);
			skillBg.setSize(80,80);
			rightBg.transform.localPosition=new Vector3(691,-291);
			rightBg.SetDimensions (448, 254);
		} else {
			UsData rData = new UsData();
			rData.cid = PlayerData.getInstance().data.cid;
			rData.srcCid =  PlayerData.getInstance().data.srcCid;
			rData.category =  PlayerData.getInstance().data.category;
			rData.nickname = "";
			rData.hp = 1;
			rData.kind = AnKind.USER;
			rData.fashionList =  PlayerData.getInstance().data.fashionList;
			rData.equipList =  PlayerData.getInstance().data.equipList;
			rData.wingId = data.wingId;
			// An unactivated wing is previewed at the top level rather than at its real level 0.
			rData.wingLvl =WingVO.maxLvl;
			switch (PlayerData.getInstance().data.career)
			{
			case 1:
				rotationPlayer.setLocation(222f, -335f, -200f);
				break;
			case 2:
				rotationPlayer.setLocation(215f, -335f, -200f);
				break;
			case 3:
				rotationPlayer.setLocation(222f, -335f, -200f);
				break;
			}
			
			rotationPlayer.updateModel(rData);

			playerBg.transform.localPosition=new Vector3(230,-202);
			skillName.transform.localPosition=new Vector3(530,-119);
			skillBg.setLocation(575,-189,0);
			skillBg.setSize(85,85);
			rightBg.transform.localPosition=new Vector3(691,-218);
			rightBg.SetDimensions (448, 400);
		}
		skillBg.setGray(!b);
		unActivityObj.gameObject.SetActive(!b);//未激活
		activityObj.gameObject.SetActive (b);//激活的布局
	}

	private int lastId=0;
	/// <summary>
	/// Handles all three buttons by GameObject name; lastId records the worn wing at click time for
	/// the activation animation. Activation and level-up share one path. With auto-buy off, a short
	/// item count at level 0, or IsMaterialEnough false above level 0, opens a buy prompt whose
	/// confirmation calls sendLvlUpNotic, unless the "WingLvlUp" flag is already set. Otherwise the
	/// request goes straight out.
	/// </summary>
	void OnBtnClick(GameObject go){
		lastId =WingVO.currentWingId;
		switch (go.name){
		case "activityBtn":
		case "lvlUpBtn":
			string itemCode=JsonUtil.getString(costItem ,"0.0.0");
			// At level 0 the cost is entry 0 of costItem, checked straight against the bag; above
			// level 0 the itemCount, itemVo and itemName prepared by SetData are used, so SetData
			// must have run for the current level.
			if ((data.wingLvl==0 && PackListUtil.getInstance().getVoInBag(itemCode).counts<JsonUtil.getInt(costItem ,"0.0.1"))&& autoBuyBox.Selected==false) {//数量不足且购买勾选没有勾选
				bool b=false;
				NoMoreTipsWindow.tipsDic2.TryGetValue ("WingLvlUp", out b);
				if (!b){
					isClickNoMore=true;

					ToolVO goodsVo = MoreUtil.PackVo(itemCode);
					// Only the missing amount is priced: needing 5 with 2 in the bag gives
					// buyCount 3 and a price of 3 × goldPrice.
					int buyCount =JsonUtil.getInt(costItem ,"0.0.1")-PackListUtil.getInstance().getVoInBag(itemCode).counts;
					
					int tempMoney = buyCount * goodsVo.goldPrice;
					NoMoreTipsWindow.boxShow=false;
					string infoStr = string.Format(LanUtil.getValue("100525"),tempMoney, MoneyConfig.MONEY_TYPE_ARR[3], buyCount,FontConfig.makeColorStr(goodsVo.name,ToolUtil.QuasInt[goodsVo.color]));
					NoMoreTipsWindow.showPopup("WingLvlUp", infoStr, sendLvlUpNotic,null, null, goodsVo.name+LanUtil.getValue(21));
				}
			}else if((!IsMaterialEnough) && autoBuyBox.Selected==false && data.wingLvl!=0){//没有自动购买 材料不足  升级
				bool b=false;
				NoMoreTipsWindow.tipsDic2.TryGetValue ("WingLvlUp", out b);
				if (!b){
					isClickNoMore=true;

					int buyCount =itemCount-PackListUtil.getInstance().getVoInBag(JsonUtil.getString(costItem ,data.wingLvl+".0.0")).counts;
					int tempMoney = buyCount * itemVo.goldPrice;
					NoMoreTipsWindow.boxShow=false;
					string infoStr = string.Format(LanUtil.getValue("100525"),tempMoney, MoneyConfig.MONEY_TYPE_ARR[3], buyCount,FontConfig.makeColorStr(itemName,ToolUtil.QuasInt[itemVo.color]));
					NoMoreTipsWindow.showPopup("WingLvlUp", infoStr, sendLvlUpNotic,null, null, itemName+LanUtil.getValue(21));
				}
			}else{
				// With enough material or auto-buy checked, the request is sent without prompting
				// and without the prompt's implied auto-buy.
				isClickNoMore=false;
				sendLvlUpNotic();
			}
	
			break;
		case "hideBtn":
		    // hideBtn takes the wing off by asking for wing 0, while equipBtn asks for this wing.
		    AppFacade.getInstance().SendNotification("S_ChangeWing",0);
			break;
		case "equipBtn":
			AppFacade.getInstance().SendNotification("S_ChangeWing",data.wingId);
			break;
		}
	}
	
	/// <summary>
	/// Sends S_LvlUpWing with the wing id, the current level and autoBuy as 0 or 1.
	/// Convert.ToInt32(true) is 1, so a confirmed prompt (isClickNoMore) asks to buy the missing
	/// material even with the box unchecked.
	/// </summary>
	private void sendLvlUpNotic(){
		Hashtable ht=new Hashtable();
		ht["id"]=data.wingId;
		ht["autoBuy"]=Convert.ToInt32(autoBuyBox.Selected||isClickNoMore);
		ht["wingLevel"]=data.wingLvl;
		AppFacade.getInstance().SendNotification("S_LvlUpWing",ht);
	}
	
	/// <summary>
	/// After CreateChildren, picks the layout, reads this wing's config and fills either the
	/// activation requirements (level 0) or the stage bars, property comparison, next-level cost
	/// and equip button. The activated branch also starts the level-up effects by comparing
	/// WingVO.lastLvl with the new level, and updates lastLvl when one fires.
	/// </summary>
	public virtual void SetData(WingInfo info){
		data=info;
		if(lvlUpBtn==null){
			AppFacade.getInstance().SendNotification("S_GetWingInfo");
			return;
		}

		autoBuyBox.gameObject.SetActive(true);
		moneyLabel.gameObject.SetActive(true);
		moneyLabel2.gameObject.SetActive(autoBuyBox.Selected);
		
		SetIsActivity(data.wingLvl!=0);//激活界面区分
		// The as casts here give null when the config entry has a different shape.
		configData=JsonUtil.getMiniObject(WingConfig.getConfig(),data.wingId.ToString()) as Dictionary<string, object>;
		activeSkill=JsonUtil.getMiniObject(configData ,"active_skill") as List<object>;
		// activeSkill[0] is the skill code; the entries after it are the levels at which the skill
		// unlocks or upgrades.
		string skillCode=JsonUtil.getString(activeSkill,"0");
		string skillname= JsonUtil.getString(SkillConfig.getConfig(),skillCode+".name");
		int activeSkillCount=  activeSkill.Count;//技能

		for (int i = 1, len = activeSkill.Count; i < len; i++)
		{

			// Finds the next skill milestone. With active_skill [code, 5, 10, 20], level 0 shows
			// the unlock text for 5 (106509), levels 5 and 7 both show the upgrade text for 10
			// (106510), and level 20 matches the last entry and shows 106511. A level above the
			// last entry matches nothing, so the label keeps its previous text.
			if (data.wingLvl < Convert.ToInt32(activeSkill[1]))
			{
				skillName.text = string.Format(LanUtil.getValue(106509), activeSkill[i],(skillname));
				break;
			}

			if (data.wingLvl < Convert.ToInt32(activeSkill[i]))
			{
				string str = activeSkill[i].ToString();
				skillName.text = string.Format(LanUtil.getValue(106510), (str),(skillname));
				break;
			}
			if (i + 1 < len && data.wingLvl == Convert.ToInt32(activeSkill[i]))
			{
				string str = activeSkill[i + 1].ToString();
				skillName.text = string.Format(LanUtil.getValue(106510), (str),(skillname));
				break;
			}
			if (data.wingLvl == Convert.ToInt32(activeSkill[len - 1]))
			{
				skillName.text = string.Format(LanUtil.getValue(106511), (skillname));
				break;
			}
		}
		
		string wingname=JsonUtil.getString(configData,"name");
		// The wing's two property names, used in the unactivated tips and as prefixes in the
		// activated property list.
		string pro1=IntensifyUtil.switchProStringToName(JsonUtil.getString(configData ["property"],"0"));
		string pro2=IntensifyUtil.switchProStringToName(JsonUtil.getString(configData ["property"],"1"));
		
		// costItem is replaced on each SetData, so OnBtnClick prices the wing shown last.
		costItem = JsonUtil.getMiniObject(configData ,"cost_item") as List<object>;//升级材料组
		
		//技能原图
		skillBg.Url=UrlManager.ModuleAtlasPath("skill",skillCode,"uiatlas");

		// Level 0 lists what activating requires: an optional prerequisite taken from
		// active_wing_level (entry 0 is looked up as a wing id for its name, and entry 1 is shown
		// beside it), plus the entry-0 material.
		if (data.wingLvl == 0){
			//未激活
			currentLabel.text = string.Format(LanUtil.getValue(106512),(wingname) , (wingname));
			tipsLabel.text=string.Format(LanUtil.getValue(106502),(pro1),(pro2));
			skillDes.text=JsonUtil.getString(configData,"skillDes");
			describeLabel.text="";
			describeLabel.text+=LanUtil.getValue(106513);//["description"] = "激活说明"
			
			string activeItemCode=JsonUtil.getString(costItem ,"0.0.0");
			int counts= PackListUtil.getInstance().getVoInBag(activeItemCode).counts;
			// When the config lists a prerequisite wing, the requirement lines are numbered 1 and
			// 2; otherwise the material line alone is numbered 1.
			if((JsonUtil.getMiniObject(configData ,"active_wing_level") as List<object>).Count>0){
				
				string activeLevelCode=JsonUtil.getString(configData ,"active_wing_level.0");
				string lwingname=JsonUtil.getString(WingConfig.getConfig(),activeLevelCode+".name");
				
				describeLabel.text +="\n1."+string.Format(LanUtil.getValue(106514),(lwingname),(JsonUtil.getString(configData ,"active_wing_level.1")));
				describeLabel.text +="\n2."+LanUtil.getValue(106515)+ToolUtil.makeMaterialString(activeItemCode,JsonUtil.getInt(costItem ,"0.0.1"),describeLabel);
			}
			else
				describeLabel.text +="\n1. "+LanUtil.getValue(106515)+ToolUtil.makeMaterialString(activeItemCode,JsonUtil.getInt(costItem ,"0.0.1"),describeLabel);
		}else{//已激活
			// The wingItem entries fill the stage cells in order with zero counts; each cell's
			// current gray state is reapplied, and SetGray sets the right one later.
			List<object>imageItemArr= JsonUtil.getMiniObject(configData,"wingItem") as List<object>;
			jieList= JsonUtil.getMiniObject(configData,"level") as List<object>;//阶段转折点
			int currentWingCount=   WingVO.wingInfoList.Count;
			
			
			for(int i=0;i<imageItemArr.Count;i++){
				ToolVO vo = MoreUtil.getVoById(imageItemArr[i].ToString());
				vo.counts=0;
				imageArr[i].Value=vo;
				imageArr[i].setToGray(imageArr[i].isGray);
			}
			
			//升级条件
			List<object>wingArr = JsonUtil.getMiniObject(configData,"lvlCondiction") as List<object>;
			title.text=wingname + " "+string.Format(LanUtil.getValue(102800), data.wingLvl.ToString());
			// Only the bar for the current stage gets a new fill; earlier stage bars are only
			// switched on and keep their last fill. With jieList[1] = 10, jieList[2] = 20 and
			// maxLvl 30, level 4 fills progress1 to 0.4, level 15 fills progress2 to
			// (15-10)/(20-10) = 0.5, and level 25 fills progress3 to (25-20)/(30-20) = 0.5.
			if(data.wingLvl<= Convert.ToInt32(jieList[1])){
				progress1.gameObject.SetActive(true);
				progress2.gameObject.SetActive(false);
				progress3.gameObject.SetActive(false);
				progress1.fillAmount=data.wingLvl*1f/Convert.ToInt32(jieList[1]);
			}else if(data.wingLvl> Convert.ToInt32(jieList[1])&&data.wingLvl<= Convert.ToInt32(jieList[2])){
				progress1.gameObject.SetActive(true);
				progress2.gameObject.SetActive(true);
				progress3.gameObject.SetActive(false);
				int temp=data.wingLvl-Convert.ToInt32(jieList[1]);
				int count=Convert.ToInt32(jieList[2])-Convert.ToInt32(jieList[1]);
				progress2.fillAmount=temp*1f/count;

			}else if(data.wingLvl> Convert.ToInt32(jieList[2])){
				progress1.gameObject.SetActive(true);
				progress2.gameObject.SetActive(true);
				progress3.gameObject.SetActive(true);
				int temp=data.wingLvl-Convert.ToInt32(jieList[2]);
				int count=WingVO.maxLvl-Convert.ToInt32(jieList[2]);
				progress3.fillAmount=temp*1f/count;
			}

			// lvlCondiction entry wingLvl-1 describes the current level, so level 1 reads entry 0;
			// entry wingLvl, when it exists, gives the next level's values, and past the end
			// 106516 is shown instead.
			currentProLabel.text=pro1+"："+ JsonUtil.getString(wingArr[data.wingLvl-1],"pro.0")+"\n"+pro2+"："+JsonUtil.getString(wingArr[data.wingLvl-1],"pro.1");//当前羽化属性加成
				if(data.wingLvl < wingArr.Count){
					Dictionary<string, object>nextWingLvl= JsonUtil.getMiniObject(wingArr, data.wingLvl.ToString()) as Dictionary<string, object>;
				nextProLabel.text=JsonUtil.getString(nextWingLvl,"pro.0")+"\n"+JsonUtil.getString(nextWingLvl,"pro.1");//下一级羽化属性加成
			}else
				nextProLabel.text=LanUtil.getValue(106516);
			
			skillDes1.text=JsonUtil.getString(wingArr[data.wingLvl-1],"content");

			// process is the growth needed to finish the current level and is the bar maximum in
			// both branches below.
			int process=JsonUtil.getInt(wingArr[data.wingLvl-1],"process");
			
			// costItem entry n prices the step from level n, so with a 10-entry table levels 1 to
			// 9 show a cost; level 10 shows the capped state, with auto-buy and money hidden, the
			// level-up button disabled and the bar full.
			if(data.wingLvl<costItem.Count){
				

				string itemCode=JsonUtil.getString(costItem ,data.wingLvl+".0.0");
				itemVo= MoreUtil.PackVo(itemCode);
				itemName=itemVo.name;
				itemCount=JsonUtil.getInt(costItem ,data.wingLvl+".0.1");
				int needMaterialMoney=JsonUtil.getInt(costItem ,data.wingLvl+".1.0");
				int needMoney=JsonUtil.getInt(costItem ,data.wingLvl+".1.1");//需要的金额

				itemCostLabel.text=LanUtil.getValue(106515)+ToolUtil.makeMaterialString(itemCode,itemCount,itemCostLabel);
				lvlUpBtn.enable=true;
				moneyLabel.setText(MoneyConfig.makeMoneyString(needMoney, 4, true));
				
				IsMaterialEnough =ToolUtil.isMaterialEnough(itemCode, itemCount);

				// The coin shortfall is converted at 1000 to 1 and rounded up: needing 25000 with
				// 22500 bound plus unbound coins leaves 2500, giving 3. Missing material adds
				// count × goldPrice, so 3 missing items at 10 plus that 3 show 33 in moneyLabel2.
				int bindCopper=PlayerData.getInstance().data.moneyData.bind_coppper+ PlayerData.getInstance().data.moneyData.copper;
				int restMoney=needMoney>bindCopper ? (Mathf.CeilToInt ((needMoney - bindCopper)/1000f)):0;
				int PackCount=PackListUtil.getInstance().getVoInBag(itemCode).counts;

				int materialCount=itemCount>PackCount ? itemCount-PackCount:0;		//材料数量
				moneyLabel2.setText("[00ff00]"+MoneyConfig.makeMoneyString(materialCount*itemVo.goldPrice+restMoney, 3, false)+"[-]");
				
				bar.setValue(data.wingProcess);
				bar.setText(data.wingProcess.ToString()+"/"+process.ToString());
				bar.setMax(process);
			}else{
				moneyLabel2.gameObject.SetActive(false);
				itemCostLabel.text=LanUtil.getValue(106517);//下一级材料：无
				autoBuyBox.gameObject.SetActive(false);
				moneyLabel.gameObject.SetActive(false);
				lvlUpBtn.enable=false;
				bar.setValue(process);
				bar.setText(process.ToString()+"/"+process.ToString());
				bar.setMax(process);
			}
			
			// The button's name becomes its action: "hideBtn" when this wing is the one worn,
			// "equipBtn" otherwise.
			if(WingVO.currentWingId==data.wingId){//区分羽翼展示
				hideBtn.name="hideBtn";
				hideBtn.setText(LanUtil.getValue(106505));
			}else if(WingVO.currentWingId==0 || WingVO.currentWingId!=data.wingId){
				hideBtn.name="equipBtn";
				hideBtn.setText(LanUtil.getValue(106504));
			}

			// With a wing skill set, the checkmark shows on the wing whose skill code matches it.
			// With none, it shows only on the player's own wing and only once activeSkill[1] is
			// reached; in any other case it keeps its previous state.
			if(WingVO.wingSkillId!=0)
				gouSprite.gameObject.SetActive((skillCode==WingVO.wingSkillId.ToString()));
			else if(WingVO.wingSkillId==0 && data.wingId == PlayerData.getInstance().data.wingId)
				gouSprite.gameObject.SetActive(data.wingLvl>=Convert.ToInt32(activeSkill[1]));

			// Delayed so that the item cells set up just above are filled before the stage gray
			// state is applied.
			Invoke ("SetGray", 0.25f);
		 
			//技能升级或翅膀升级时的特效
			if(WingVO.lastLvl == Convert.ToInt32(jieList[0])-1 && data.wingLvl == Convert.ToInt32(jieList[0])){
				// A one-level step onto jieList[0] plays the full-screen activation animation;
				// lastLvl is updated at once, so a repeated SetData does not replay it.
				WingVO.lastLvl= data.wingLvl;
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("wingAnimationGRP", "effects/newbie"), loadEffectComplete,null,null,null,2);
			}

			// A one-level step onto jieList[1] or jieList[2] (for example lastLvl 9 to level 10
			// with jieList[1] = 10) regrays the cells at once, rebuilds the preview model at the
			// new level and starts the absorb, gain and wing effect chain.
			if(IsWingLvlUp()){
				int count= jieList.Count;
				for(int i=0;i<count;i++){
					imageArr[i].setToGray(data.wingLvl<Convert.ToInt32(jieList[i]));
				}
				WingVO.lastLvl= data.wingLvl;
				UsData rData = new UsData();
				rData.cid = PlayerData.getInstance().data.cid;
				rData.srcCid =  PlayerData.getInstance().data.srcCid;
				rData.category =  PlayerData.getInstance().data.category;
				rData.nickname = "";
				rData.hp = 1;
				rData.kind = AnKind.USER;
				rData.fashionList =  PlayerData.getInstance().data.fashionList;
				rData.equipList =  PlayerData.getInstance().data.equipList;
				rData.wingId = data.wingId;
				rData.wingLvl = data.wingLvl;
				rData.IsUI=true;
				rotationPlayer.updateModel(rData);
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xianYu_xiShou", "effects/wingEffect"), loadEffectComplete,null,null,null,2);
			}//羽翼升级

			// Checked after the branches above may have set lastLvl to the new level, so a level
			// that is also a stage start plays only the stage effects, not the skill effect.
			if(IsSkillLvlUp()){
				WingVO.lastLvl= data.wingLvl;
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xianYu_skill", "effects/wingEffect"), loadEffectComplete,null,null,null,2);
			}//技能升级

		    // The skill icon stays gray below the first unlock level.
		    skillBg.setGray(data.wingLvl < Convert.ToInt32(activeSkill[1]));
		}
	}

    /// <summary>
    /// Runs 0.25 s after SetData. Cell i is gray while the level is below jieList[i], so level 12
    /// with thresholds [1, 10, 20] leaves only cell 2 gray. Clearing isFirstOpen here stops
    /// SetIsActivity from rebuilding the model on later SetData calls.
    /// </summary>
    private void SetGray()
    {
        if (data.wingLvl != 0)
        {
            int count = jieList.Count;
            for (int i = 0; i < count; i++)
            {
                imageArr[i].setToGray(data.wingLvl < Convert.ToInt32(jieList[i]));
            }
        }
        isFirstOpen = false;
    }
	
	/// <summary>
	/// Shared load callback that tells the effects apart by a name inside the URL; IndexOf &gt; 0
	/// needs that name after the first character. Each branch replaces an earlier instance of the
	/// same effect, records it and its URL for dispose, hands the bundle back and schedules
	/// removeEffect.
	/// </summary>
	private void loadEffectComplete(LoadParam param){
		if(param.url.IndexOf("wingAnimationGRP")>0){
			if(activeEffect != null) {
				Destroy(activeEffect);
				activeEffect=null;
			}
			// The activation animation brings its own camera: the UI anchor is pushed to x 5000
			// and the effect sits far off at (5000, 0, -8000) until removeEffect puts the anchor
			// back and destroys the effect.
			uiAnchor=DataUtils.getUIRootCamera.transform.Find("Anchor");
			uiAnchor.localPosition=new Vector3(5000,0,0);
			activeEffect=Instantiate(param.assetbundle.Load("wingAnimationGRP", typeof(GameObject))) as GameObject;
			activeEffect.name="activeEffect";
			
			activeEffect.transform.parent = null;
			activeEffect.transform.localPosition = new Vector3(5000,0,-8000);
			activeEffect.transform.localScale = Vector3.one*1;
			
			Transform cameraTransform = activeEffect.transform.Find("cameraGRP/Main Camera");
			// The effect's camera carries an AudioListener, which is removed so the scene does not
			// hold two listeners.
			Destroy(cameraTransform.GetComponent<AudioListener>());
			EffectUitl.resetShader(activeEffect.transform);
			
			// The animation is given 200 on FrameTimerManager before removeEffect, against 50 for
			// the other effects.
			FrameTimerManager.getInstance().add(200,0,removeEffect);
			UserPlayer userPlayer=ThingUtil.getUserPlayerById(PlayerData.getInstance().data.roleId);
			userPlayer.stopMove();
			UsData rData = new UsData();
			rData.cid = PlayerData.getInstance().data.cid;
			rData.srcCid =  PlayerData.getInstance().data.srcCid;
			rData.category =  PlayerData.getInstance().data.category;
			rData.career=  PlayerData.getInstance().data.career;
			rData.nickname = "";
			rData.hp = 1;
			rData.kind = AnKind.USER;
			rData.fashionList =  PlayerData.getInstance().data.fashionList;
			rData.equipList =  PlayerData.getInstance().data.equipList;
			// The animation model starts with lastId, the wing worn at the click, at top level;
			// UpdateModel swaps in this wing 3.5 s later.
			rData.wingId = lastId;
			rData.wingLvl = WingVO.maxLvl;
			rData.IsUI=true;
			
			playerModel=new ModelPlayer();
			playerModel.init(DataUtils.getUIRootGo,new Vector3(0,-150,-200),new Vector3(0f,170,0f),rData, null, 1.5f);
			
			Invoke("UpdateModel",3.5f);
			
			effectList.Add(activeEffect);
			urlList.Add(param.url);
			LoadManager.getInstance().removeResource(param.url);
		}else if(param.url.IndexOf("GUI_xianYu_xiShou")>0){
			if (xiShouEffect != null) {
				Destroy(xiShouEffect);
				xiShouEffect=null;
			}
			
			xiShouEffect= Instantiate(param.assetbundle.Load("GUI_xianYu_xiShou", typeof(GameObject))) as GameObject;
			xiShouEffect.name="xiShouEffect";
			xiShouEffect.transform.parent = gameObject.transform;
			// The absorb effect sits on a stage cell: row 0 of itemPos at jieList[1], row 1 at
			// jieList[2], and row 2 otherwise.
			if(data.wingLvl == Convert.ToInt32(jieList[1])){
				xiShouEffect.transform.localPosition = new Vector3(itemPos[0,0],itemPos[0,1],-10);
			}else if(data.wingLvl == Convert.ToInt32(jieList[2])){
				xiShouEffect.transform.localPosition = new Vector3(itemPos[1,0],itemPos[1,1],-10);
			}else{
				xiShouEffect.transform.localPosition = new Vector3(itemPos[2,0],itemPos[2,1],-10);
			}
			xiShouEffect.transform.localScale = Vector3.one;
			EffectUitl.resetShader(xiShouEffect.transform);

			effectList.Add(xiShouEffect);
			urlList.Add(param.url);
			LoadManager.getInstance().removeResource(param.url);
			 
			// When removeEffect fires, it destroys this effect, shows the rotation effect and
			// loads GUI_xianYu_huoDe, continuing the chain.
			FrameTimerManager.getInstance().add(50,0,removeEffect);
		}else if(param.url.IndexOf("GUI_xianYu_huoDe")>0){
			if(getWingEffect!=null){
				Destroy(getWingEffect);
				getWingEffect=null;
			}
			// The rotation effect is hidden while the gain effect plays.
			if (rotationEffect != null) {
				rotationEffect.gameObject.SetActive(false);
			}
		
			getWingEffect= Instantiate(param.assetbundle.Load("GUI_xianYu_huoDe", typeof(GameObject))) as GameObject;
			getWingEffect.name="getWingEffect";
			getWingEffect.transform.parent = gameObject.transform;
			// The gain effect goes one row further and turns to match: row 1 at 240 degrees for
			// jieList[1], row 2 at 120 degrees for jieList[2], and row 0 at 0 degrees otherwise.
			if(data.wingLvl == Convert.ToInt32(jieList[1])){
				getWingEffect.transform.localPosition = new Vector3(itemPos[1,0],itemPos[1,1],-10);
				getWingEffect.transform.localEulerAngles=new Vector3(0,0,240);
			}else if(data.wingLvl == Convert.ToInt32(jieList[2])){
				getWingEffect.transform.localPosition = new Vector3(itemPos[2,0],itemPos[2,1],-10);
				getWingEffect.transform.localEulerAngles=new Vector3(0,0,120);
			}else{
				getWingEffect.transform.localPosition = new Vector3(itemPos[0,0],itemPos[0,1],-10);
				getWingEffect.transform.localEulerAngles=new Vector3(0,0,0);
			}
			getWingEffect.transform.localScale = Vector3.one;
			EffectUitl.resetShader(getWingEffect.transform);
			// removeEffect then destroys it and loads GUI_xianYu_wing, the last link of the chain.
			FrameTimerManager.getInstance().add(50,0,removeEffect);
			effectList.Add(getWingEffect);
			urlList.Add(param.url);
			LoadManager.getInstance().removeResource(param.url);
		}else if(param.url.IndexOf("GUI_xianYu_wing")>0){
			if(wingEffect != null){
				Destroy(wingEffect);
				wingEffect=null;
			}
			
			wingEffect= Instantiate(param.assetbundle.Load("GUI_xianYu_wing", typeof(GameObject))) as GameObject;
			wingEffect.name="wingEffect";
			wingEffect.transform.parent = gameObject.transform;

			wingEffect.transform.localPosition = new Vector3(237,-156,-200);
			wingEffect.transform.localScale = Vector3.one;
			EffectUitl.resetShader(wingEffect.transform);
			
			effectList.Add(wingEffect);
			urlList.Add(param.url);
			LoadManager.getInstance().removeResource(param.url);
			FrameTimerManager.getInstance().add(50,0,removeEffect);
		}else if(param.url.IndexOf("GUI_xianYu_skill")>0){
			if (skillLvlUpEffect != null) {
				Destroy(skillLvlUpEffect);
				skillLvlUpEffect=null;
			}
			
			skillLvlUpEffect= Instantiate(param.assetbundle.Load("GUI_xianYu_skill", typeof(GameObject))) as GameObject;
			skillLvlUpEffect.name="skillLvlUpEffect";
			skillLvlUpEffect.transform.parent = gameObject.transform;

			// Placed on the skill icon's activated position, (524, -221), in front of it.
			skillLvlUpEffect.transform.localPosition = new Vector3(524,-221,-10);
			
			skillLvlUpEffect.transform.localScale = Vector3.one;
			EffectUitl.resetShader(skillLvlUpEffect.transform);
			effectList.Add(skillLvlUpEffect);
			urlList.Add(param.url);
			LoadManager.getInstance().removeResource(param.url);
			FrameTimerManager.getInstance().add(50,0,removeEffect);
		}
	}
	
	/// <summary>
	/// Invoked 3.5 s into the activation animation; it switches the animation model from lastId's
	/// wing to this wing, both at top level.
	/// </summary>
	private void UpdateModel(){
		UsData rData = new UsData();
		rData.cid = PlayerData.getInstance().data.cid;
		rData.srcCid =  PlayerData.getInstance().data.srcCid;
		rData.category =  PlayerData.getInstance().data.category;
		rData.career=  PlayerData.getInstance().data.career;
		rData.nickname = "";
		rData.hp = 1;
		rData.kind = AnKind.USER;
		rData.fashionList =  PlayerData.getInstance().data.fashionList;
		rData.equipList =  PlayerData.getInstance().data.equipList;
		rData.wingId = data.wingId;
		rData.wingLvl = WingVO.maxLvl;
		rData.IsUI=true;
		playerModel.updateBody(rData);
	}

	/// <summary>
	/// Timer callback that clears whatever effects exist and advances the chain. Destroying the
	/// absorb effect reveals the rotation effect and loads the gain effect, destroying the gain
	/// effect loads the wing effect, and the wing and skill effects simply end. It unregisters
	/// itself at the end, and each newly loaded effect registers it again, so one call per step
	/// drives the chain.
	/// </summary>
	void removeEffect(){
		if(activeEffect!=null){
			Destroy(activeEffect);
			activeEffect=null;
		}
		if(playerModel!=null){
			Destroy(playerModel.Avatar);
			playerModel=null;
		}

		if(xiShouEffect!=null){
			Destroy(xiShouEffect);
			xiShouEffect=null;
			// The rotation effect is shown at (238, -215) and turned per stage: 0 degrees at
			// jieList[1], 240 at jieList[2], and 120 otherwise.
			if(rotationEffect!=null){
				rotationEffect.transform.localPosition=new Vector3(238,-215,-200);
				rotationEffect.gameObject.SetActive(true);
				if(data.wingLvl == Convert.ToInt32(jieList[1])){
					rotationEffect.transform.localEulerAngles=new Vector3(0,0,0);
				}else if(data.wingLvl == Convert.ToInt32(jieList[2])){
					rotationEffect.transform.localEulerAngles=new Vector3(0,0,240);
				}else{
					rotationEffect.transform.localEulerAngles=new Vector3(0,0,120);
				}
			}
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xianYu_huoDe", "effects/wingEffect"), loadEffectComplete,null,null,null,2);
		}

		if(getWingEffect!=null){
			Destroy(getWingEffect);
			getWingEffect=null;
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_xianYu_wing", "effects/wingEffect"), loadEffectComplete,null,null,null,2);
		}
		
		if(wingEffect!=null){
			Destroy(wingEffect);
			wingEffect=null;
		}
		// Puts the UI back after the activation animation moved its anchor away.
		if(uiAnchor!=null)
			uiAnchor.localPosition=Vector3.zero;
		
		if(skillLvlUpEffect!=null){
			Destroy(skillLvlUpEffect);
			skillLvlUpEffect=null;
		}
		FrameTimerManager.getInstance().remove(removeEffect);
	}
	
	/// <summary>
	/// Refreshes after the worn wing changes. For an activated wing it resets the button's name and
	/// text, and the checkmark when this is the worn wing. It then rebuilds the preview model from
	/// the player's worn wing and level rather than from data.
	/// </summary>
	public virtual void rChangeWing(){
		if(data.wingLvl!=0){
			if(WingVO.currentWingId==data.wingId){
				hideBtn.name="hideBtn";
				hideBtn.setText(LanUtil.getValue(106505));
				gouSprite.gameObject.SetActive(data.wingLvl>=Convert.ToInt32(activeSkill[1]));
			}else if(WingVO.currentWingId==0 || WingVO.currentWingId!=data.wingId){
				hideBtn.name="equipBtn";
				hideBtn.setText(LanUtil.getValue(106504));
			}
		}
		
		if(rotationPlayer!=null){
			UsData rData = new UsData();
			rData.cid = PlayerData.getInstance().data.cid;
			rData.srcCid =  PlayerData.getInstance().data.srcCid;
			rData.category =  PlayerData.getInstance().data.category;
			rData.nickname = "";
			rData.hp = 1;
			rData.kind = AnKind.USER;
			rData.fashionList =  PlayerData.getInstance().data.fashionList;
			rData.equipList =  PlayerData.getInstance().data.equipList;
			rData.wingId = PlayerData.getInstance().data.wingId;
			rData.wingLvl =PlayerData.getInstance().data.wingLvl;
			rotationPlayer.updateModel(rData);
		}
	}

	public virtual void init(){

	}

	/// <summary>
	/// Releases everything the panel built or loaded: widgets through Clean, the stage cells, every
	/// recorded bundle URL and effect, the preview model, the pending removeEffect timer, and the
	/// wing and daoju6 atlases. Lists and widget fields end as null, so SetData, SetGray and effect
	/// callbacks depend on running before this.
	/// </summary>
	public virtual void dispose(){
		if (wingBg != null){
			wingBg.Clean();
			wingBg=null;
		}
		if (skillBg != null){
			skillBg.Clean();
			skillBg=null;
		}
		if(progress1!=null){
			progress1.Clean();
			progress1=null;
		}
		if(progress2!=null){
			progress2.Clean();
			progress2=null;
		}
		if(progress3!=null){
			progress3.Clean();
			progress3=null;
		}
		
		if(itemImage != null){
			itemImage.Clean();
			itemImage=null;
		}

		if(imageArr!=null && imageArr.Count>0){
			int len=imageArr.Count;
			for(int i=0;i<len;i++){
				ToolImage t = imageArr[i];
				t.Clean();
				Destroy(t.gameObject);
			}
			imageArr.Clear();
			imageArr=null;
		}

		if(urlList!=null && urlList.Count>0){
			int len=urlList.Count;
			for(int i=0;i<len;i++){
				LoadManager.getInstance().removeResource(urlList[i]);
			}
			urlList.Clear();
			urlList=null;
		}
			
		if(effectList!=null && effectList.Count>0){
			int len = effectList.Count;
			for(int i=0;i<len;i++){
				// Effects already destroyed by removeEffect compare equal to null in Unity and are
				// skipped.
				if(effectList[i] == null)
					continue;
				Destroy(effectList[i].gameObject);
				effectList[i]=null;
			}
			effectList.Clear();
			effectList=null;			
		}

		if (rotationPlayer != null) {
			rotationPlayer.destroy();
			rotationPlayer=null;
		}
		
		FrameTimerManager.getInstance().remove(removeEffect);
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("wing", "uiatlas"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("daoju6", "uiatlas"));
	}

	/************************独有主动调用的方法****************************/

	public virtual bool isCreated(){
		return true;
	}
	public virtual string getTitle(){
		return "";
	}
	
	public virtual string getEnglishTitle(){
		return "";
	}

	/// <summary>
	/// True from declaration and after each CreateChildren until SetGray first runs; while it is
	/// true, SetIsActivity rebuilds the activated preview model.
	/// </summary>
	private bool isFirstOpen = true;

	/// <summary>
	/// True only for a one-level step onto a listed skill level: lastLvl 9 and level 10, with 10 in
	/// activeSkill after index 0, returns true, while a jump from 8 to 10 returns false.
	/// </summary>
	private bool IsSkillLvlUp(){
		for(int i =1 ;i< activeSkill.Count ; i++){
			if(WingVO.lastLvl == Convert.ToInt32(activeSkill[i]) -1 && data.wingLvl== Convert.ToInt32(activeSkill[i])){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The same one-level test against the stage starts jieList[1] and jieList[2]; jieList[0] is
	/// handled by SetData's activation check.
	/// </summary>
	private bool IsWingLvlUp(){
		if((WingVO.lastLvl== Convert.ToInt32(jieList[1]) -1 && data.wingLvl == Convert.ToInt32(jieList[1])) ||
		   (WingVO.lastLvl == Convert.ToInt32(jieList[2]) -1 && data.wingLvl == Convert.ToInt32(jieList[2])))
			return true;
		else return false;
	}
}
