/*
 * Drives a dungeon-entry window with a single-player and a team mode: it shows seven dungeon
 * entries, four difficulty icons, best-time records, and buttons to enter or open rankings.
 * OnStart reads the "seven_script_rank" config, registers a mediator and starts two coroutines.
 * initUI builds the widgets that need no atlas, and loadAtlas fetches the module atlas. Once the
 * atlas arrives, the window sends "S_AIFUBEN_INFO" with 0 for single mode or 1 for team mode. The
 * public setData then builds the atlas-based widgets from AIFuBenData and fills the record labels.
 * isInitYet is true only after that build, and it gates mode switching.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using AssemblyCSharp;
public class AIFuBenWindow : Window
{		
	private const string effectName = "GUI_qiYaoChuanSong";
	
	private const string descKey = "aiFubenDesc";
	private const string descNo = "102300";
	
	private UILabel openLabel;
	private UILabel scoreLabel;
	
	private UILabel fubenNameLabel;
	private Button changeModelSBtn;
	
	private Button changeModelTBtn;
	
	private UIAtlasSimpleBg centerBg;
	
	private UISprite toDaySprite;

	private UISprite shopSprite;

	private Button enterBtn;
	
	private Button rankBtn;
	
	private UILabel modelSelectLabel;
	
	private UISprite modelBgSprite;
	
	private UILabel bottomLabel1;
	private UILabel bottomLabel2;
	private UILabel bottomLabel3;
	
	private GameObject effectGo;
	private GameObject freeEffect;
	
	private GameObject selectEffect;
	
	private string TXT_ENTER=LanUtil.getValue("105311");
	private string TXT_RANK=LanUtil.getValue("105312");
	private string TXT_MODEL_SELECT=LanUtil.getValue("105313");
	private string TXT_BOTTOM1=LanUtil.getValue("105314");
	private string TXT_BOTTOM2=LanUtil.getValue("105315");
	private string TXT_BOTTOM3=LanUtil.getValue("105316");
	
	
	
	
	/// <summary>
	/// Set true at the end of initFuBenModel and cleared by changeModelHandler until the next
	/// rebuild. It blocks mode switches and keeps the portal effect hidden while the widgets are
	/// not yet built.
	/// </summary>
	private bool isInitYet=false;
	
	//7个副本入口 按钮
	private List<InlayButtonForAIFuBen> fubenBtnList;
	//4个模式按钮
	private List<UISprite> fubenModelBtnList;
	
	// 7个副本按钮位置信息
	private List<float> fubenBtnPosXList = new List<float>(){609,764,741,484,231,197,359};
	/// <summary>
	/// Layout slots for the seven entry buttons. Slot 3 is the front entry: scale 1 and the lowest
	/// Y. The slots shrink symmetrically toward index 0 and index 6.
	/// </summary>
	private List<float> fubenBtnPosYList = new List<float>(){-60,-119,-222,-244,-212,-114,-61};
	private List<float> fubenBtnScaleList = new List<float>(){0.45f,0.65f,0.86f,1,0.86f,0.65f,0.45f};

	/// <summary>
	/// X positions of the four difficulty icons, spaced 83 apart on the row at modelBtnPosY.
	/// </summary>
	private List<float> modelBtnPosXList = new List<float>(){372,455,538,621};
	
	private float modelBtnPosY = -396;
	
	private List<UISprite> abidenSpList;
	
	// 7个副本按钮位置信息
	private List<float> abidenPosXList = new List<float>(){609,764,741,484,231,197,359};
	/// <summary>
	/// These sprites are placed at the fixed slots by index. Unlike the entry buttons, they are not
	/// rotated by the day's index.
	/// </summary>
	private List<float> abidenPosYList = new List<float>(){-60,-119,-222,-244,-212,-114,-61};
	private List<float> abidenScaleList = new List<float>(){0.45f,0.65f,0.86f,1,0.86f,0.65f,0.45f};
	
	/// <summary>
	/// -1 means no difficulty is chosen, and enterFuBenHandler then shows an alert. Otherwise it
	/// holds the 1-based difficulty parsed from the clicked icon's name.
	/// </summary>
	private int sltModel=-1;
	
	/// <summary>
	/// Time of the last accepted mode switch, measured in realtimeSinceStartup. It is used to
	/// ignore clicks less than one second apart.
	/// </summary>
	private float lastClickTime=0;
	
	private bool isSingleModel=true;
	
	private const string BG_SINGLE_PLAYER="aiFuben/single_bg.png";
	private const string BG_MULTI_PLAYER="aiFuben/multi_bg.png";
	
	private UIAtlas aiFubenAtlas;
	
	/// <summary>
	/// Keyed by AIFuBenData.index as a string. Each entry supplies a "desc" shown as the dungeon
	/// name.
	/// </summary>
	private Dictionary<string,object> configDic;
	
	/// <summary>
	/// Default tint of an unlocked difficulty icon, captured on the first build. A rebuild uses it
	/// to restore icons that were grayed before.
	/// </summary>
	private Color modelColor;
	
	protected override void OnStart ()
	{
		// The config must be loaded before initUI runs, because the name label indexes configDic.
		configDic=ConfigManager.getInstance().getMiniJson("seven_script_rank") as Dictionary<string,object>;
		fubenBtnList=new List<InlayButtonForAIFuBen>();
		fubenModelBtnList=new List<UISprite>();
		abidenSpList=new List<UISprite>();
		resetData();
		
		AppFacade.getInstance().RegisterMediator(new AIFuBenMediator(this));
		setSize((int)GlobalVar.fullScreenWidth,(int)GlobalVar.fullScreenHeight);
		setSize (968,550);
		// Both coroutines start in the same frame. The atlas-dependent widgets wait for
		// loadAtlasSuccess and setData, so initUI does not need the atlas.
		base.StartCoroutine(loadAtlas());
		base.StartCoroutine(initUI());
	}
	
	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		
		btnClose.setLocation(960,-12,-10);
		
		titleS.gameObject.SetActive(true);
		
		// The title sprite and label are centred horizontally at half the window width.
		titleS.transform.localPosition=new Vector3(w/2,-22f,0f);
		
		titleL.text=this.moduleName;
		titleL.transform.localPosition=new Vector3(w/2,-22,0);
	}
	
	private IEnumerator loadAtlas()
	{
		LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("aiFuBen","","uiatlas").Replace("?",""),loadAtlasSuccess);
		yield return 0;
	}
	
	// 加载特殊选中特殊框特效
	private void loadComplete(LoadParam param)
	{
		// If the window's transform is gone by the time the load completes, the bundle is released
		// without instantiating anything.
		if(this.transform==null)
		{
			LoadManager.getInstance().removeResource(param.url);
			return;
		}
		selectEffect=(GameObject)UnityEngine.Object.Instantiate(param.assetbundle.Load("xuanfu", typeof(GameObject)));
		selectEffect.transform.parent=this.transform;
		selectEffect.transform.localScale=new Vector3(0.9f,2.5f,1f);
		
		selectEffect.transform.localPosition=new Vector3(20,-400,0);
		
		EffectUitl.resetShader(selectEffect.transform);
		
		LoadManager.getInstance().removeResource(param.url);
		
		// Moves the effect right away, so it matches whichever mode was active when the load
		// finished.
		setSelectEffectPos();
	}
	
	private void setSelectEffectPos(){
		// Nothing happens until the effect has loaded. The effect sits 100 units lower in team
		// mode (-500) than in single mode (-400).
		if(selectEffect){
			
			if(isSingleModel){
				selectEffect.transform.localPosition=new Vector3(20,-400,0);
			}else{
				selectEffect.transform.localPosition=new Vector3(20,-500,0);
			}
		}
	}

	
	private void loadAtlasSuccess(LoadParam param)
	{
		aiFubenAtlas=param.uiatlas;
		
		// Requests dungeon data for the current mode only after the atlas exists. The widgets
		// built from that data need aiFubenAtlas.
		AppFacade.getInstance().SendNotification("S_AIFUBEN_INFO",isSingleModel?0:1);
	}
	
	private void loadEffectComplete(LoadParam param){
		// A second load replaces the earlier instance rather than stacking a copy on top of it.
		if(effectGo!=null)
		{
			GameObject.Destroy(effectGo);
			effectGo=null;
		}
		
		effectGo=(GameObject)UnityEngine.Object.Instantiate(param.assetbundle.Load(effectName));
		effectGo.transform.parent=this.transform;
		effectGo.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
		effectGo.transform.eulerAngles=Vector3.zero;
		// Centred on the front slot (index 3), 50 units below it and slightly in front.
		effectGo.transform.localPosition=new Vector3(fubenBtnPosXList[3],fubenBtnPosYList[3]-50,-1f);
		// Stays hidden if the widgets are not built yet. initFuBenModel turns it on once they
		// exist.
		effectGo.SetActive(isInitYet);
		
		
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(effectName,"effects"));
	}
	
	
	private void loadEffectError(LoadRequest param){
		// Requests the same effect again, with the same completion and error callbacks.
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(effectName,"effects"),loadEffectComplete,null,loadEffectError);
	}
	
	
	
	private IEnumerator initUI()
	{
		// The centre background is created only once. Mode switches later change only its Url.
		if(centerBg==null)
		{
			centerBg=UICreate.createUIAtlasSimpleBg(content,UrlManager.ModuleAtlasPath("aiFuBen","bg1","uiatlas"),481,-173,1,1);
			centerBg.depth=1;
		}
		
		
		UISprite bg1Sprite=UICreate.createUISprite(content,"defaultBaseboard5",485f,-242f);
		bg1Sprite.SetDimensions(943,474);
		
		UISprite bg3Sprite=UICreate.createUISprite(content,"defaultBaseboard6",492f,-390f);
		bg3Sprite.SetDimensions(484,94);
		
		changeModelSBtn=UICreate.createButton(content,LanUtil.getValue(110221),96,-336,125,60,24);
		changeModelSBtn.name="aifubenSBtn";
		changeModelSBtn.onClick=changeModelHandler;
		changeModelSBtn.setDepth(3);
		
		changeModelTBtn=UICreate.createButton(content,LanUtil.getValue(110222),96,-405,125,60,24);
		changeModelTBtn.name="aifubenTBtn";
		changeModelTBtn.onClick=changeModelHandler;
		changeModelTBtn.setDepth(3);
		
		enterBtn=UICreate.createButton(content,TXT_ENTER,876,-336,125,60,24);
		enterBtn.name="enterBtn";
		enterBtn.onClick=enterFuBenHandler;
		enterBtn.setDepth(3);
		
		rankBtn=UICreate.createButton(content,TXT_RANK,876,-405,125,60,24);
		rankBtn.name="rankBtn";
		rankBtn.onClick=rewardRankHandler;
		rankBtn.setDepth(3);
		
		
		bottomLabel1=UICreate.createNormalLabel(content,"",35,-442,180,30,20,1);
		bottomLabel1.name="bottomLabel1";
		bottomLabel1.depth=3;
		bottomLabel1.text=TXT_BOTTOM1;
		
		bottomLabel2=UICreate.createNormalLabel(content,"",250,-442,300,30,20,1);
		bottomLabel2.name="bottomLabel2";
		bottomLabel2.depth=3;
		bottomLabel2.text=TXT_BOTTOM2;
		
		bottomLabel3=UICreate.createNormalLabel(content,"",460,-442,600,30,20,1);
		bottomLabel3.name="bottomLabel3";
		bottomLabel3.depth=3;
		bottomLabel3.text=TXT_BOTTOM3;
		
		var descLabel=UICreate.createHyLabel(content,LanUtil.getValue(110223),74,-34,descClickHandler);
		descLabel.effectStyle=UILabel.Effect.None;
		
		openLabel=UICreate.createNormalLabel(content,"",30,-14,360,30,20,1);
		openLabel.name="openLabel";
		openLabel.depth=3;
		openLabel.text="";
		
		scoreLabel=UICreate.createNormalLabel(content,"",30,-50,300,30,20,1);
		scoreLabel.name="scoreLabel";
		scoreLabel.depth=3;
		scoreLabel.text=string.Format(LanUtil.getValue("105323"),PlayerData.getInstance().data.moneyData.score);
		
		// A hyperlink label: clicking it opens the strategy popup through gonglueHandler.
		fubenNameLabel=UICreate.createHyLabel(content,JsonUtil.getString(configDic[AIFuBenData.getInstance().index.ToString()],"desc"),484,-323,gonglueHandler);
		fubenNameLabel.name="fubenNameLabel";
		
		fubenNameLabel.applyGradient=true;
		fubenNameLabel.gradientBottom=new Color(1f,0.6862745f,0.015686275f);
		
		modelSelectLabel=UICreate.createNormalLabel(content,"",255,-350,200,30,20,1);
		modelSelectLabel.name="modelSelectLabel";
		modelSelectLabel.depth=3;
		modelSelectLabel.text=TXT_MODEL_SELECT;
		
		yield return 0;
	}
	
	//加载素材之后，初始化UI
	private void initUIWithAtlas()
	{
		initFuBenIcon();
		initAbidenSp();
		initFuBenModel();
	}
	
	//初始化7个副本入口
	private void initFuBenIcon()
	{
		bool isInitialed=false;
		// A full list of seven means an earlier build exists. In that case the buttons are only
		// moved and rescaled for the current index, not created again.
		if(fubenBtnList!=null && fubenBtnList.Count==7)
			isInitialed=true;
		
		int i=0;
		for(i=0;i<7;i++)
		{
			string fubenSpriteName="";
			// Rotates the seven entry buttons so today's dungeon lands on the front slot. The
			// layout lists hold slot 3 as the front (scale 1, lowest Y). index counts from 1 and
			// button i shows dungeon i+1, so slot = (i - index + 4) mod 7. Example: with index 4,
			// button 3 gives 3 and button 0 gives (0-4+4) = 0.
			int pos=(i - AIFuBenData.getInstance().index + 11) % 7;
			if(isInitialed)
			{	
				InlayButtonForAIFuBen inlayBtn=fubenBtnList[i];
				
				inlayBtn.setScale(new Vector3(fubenBtnScaleList[pos],fubenBtnScaleList[pos],1f));
				inlayBtn.setLocation(fubenBtnPosXList[pos],fubenBtnPosYList[pos],-3);
			}else
			{
				fubenSpriteName=LanUtil.StringProfile(new string[]{ (i+1).ToString(),"_btn"});
				// Each button's sprite name comes from its dungeon number (i+1) and "_btn". The
				// button is placed at its rotated slot.
				var inlayBtn=UICreate.createInlayButton(content,fubenSpriteName,fubenSpriteName,"","",fubenBtnPosXList[pos],fubenBtnPosYList[pos],-3,null,"aiFuBen",fubenBtnScaleList[pos]);
				inlayBtn.setDepth(2);
				fubenBtnList.Add(inlayBtn);
			}
		}
	}
	
	private void initAbidenSp()
	{
		// Built only once. Later calls return at once, because these sprites do not depend on the
		// index or the mode.
		if(abidenSpList!=null && abidenSpList.Count==7)
		return;
		
		int i=0;
		string spriteName="";
		for(i=0;i<7;i++)
		{
			spriteName=LanUtil.StringProfile(new string[]{"abiden",i.ToString()});
			var sp=UICreate.createUISprite(content,"forbiden",abidenPosXList[i],abidenPosYList[i],null,this.aiFubenAtlas);
			sp.transform.localScale=new Vector3(abidenScaleList[i],abidenScaleList[i],1f);
			sp.name=spriteName;
			sp.depth=1;
			abidenSpList.Add(sp);
		}
	}
	
	//初始化副本难度选择 
	private void initFuBenModel()
	{
		bool isInitialed=false;
		if(fubenModelBtnList!=null && fubenModelBtnList.Count==4)
		isInitialed=true;
		
		int i=0;
		string spriteName="";
		for(i=0;i<4;i++)
		{
			UISprite modelIcon;
			if(isInitialed)
			{
				modelIcon=fubenModelBtnList[i];
				
				UIEventListener inputListener=UIEventListener.Get(modelIcon.gameObject);
				// On a rebuild, icons up to mybest_difficuty get the click handler and their saved
				// colour back. Higher icons are grayed and lose their click listener. Example:
				// with a best of 1, icons 0 and 1 stay clickable.
				if(AIFuBenData.getInstance().mybest_difficuty>=i){
					inputListener.onClick=modelClickHandler;
					modelIcon.color=modelColor;
				}else{
					inputListener.onClick=null;
					modelIcon.color=Color.gray;
				}
			}else{
				spriteName=LanUtil.StringProfile(new string[]{ (i+1).ToString(),"_bg"});
				if(AIFuBenData.getInstance().mybest_difficuty>=i)
				{
					modelIcon=UICreate.createUISprite(content,spriteName,modelBtnPosXList[i],modelBtnPosY,modelClickHandler,aiFubenAtlas);
					modelColor=modelIcon.color;
					
				}else{
					// On the first build, locked icons still receive modelClickHandler. Its
					// difficulty check is what rejects the click.
					modelIcon=UICreate.createUISprite(content,spriteName,modelBtnPosXList[i],modelBtnPosY,modelClickHandler,aiFubenAtlas);
					modelIcon.color=Color.gray;
				}
				
				modelIcon.name=spriteName;
				
				modelIcon.depth=4;
				fubenModelBtnList.Add(modelIcon);
			}
		}
		
		if(modelBgSprite == null)
		{
			spriteName="model_bg";
			// The highlight frame is offset by (-1.2, +1) from the icon. modelClickHandler applies
			// the same offset when it moves the frame. The frame starts hidden until a difficulty
			// is selected.
			modelBgSprite=UICreate.createUISprite(content,spriteName,modelBtnPosXList[0]-1.2f,modelBtnPosY+1,null,aiFubenAtlas);
			modelBgSprite.name=spriteName;
			modelBgSprite.depth=3;
			
			modelBgSprite.enabled=false;
		}
		
		if(shopSprite==null)
		{
			shopSprite=UICreate.createUISprite(content,"shop_icon",90,-120,shopClickHandler,aiFubenAtlas);
			shopSprite.name="shopSprite";
			shopSprite.depth=3;
		}
		
		if(toDaySprite==null)
		{
			toDaySprite=UICreate.createUISprite(content,"today",483+0,-162+0,null,aiFubenAtlas);
			toDaySprite.name="toDaySprite";
			toDaySprite.depth=3;
		}

		if(effectGo!=null){
			effectGo.SetActive(true);
		}
		
		// From this point on, mode switches are accepted again.
		isInitYet=true;
	}
	
	private void descClickHandler(GameObject go)
	{		
		IntroduceWindow.getInstance(FactionUtil.config[descKey].ToString(),-1).show();
	}
	
	//副本攻略
	private void gonglueHandler(GameObject go){
		Dictionary<string,object> configDic=(Dictionary<string,object>)ConfigManager.getInstance().getMiniJson("fuben");
		
		FubenDescPopup descPopup=UICreate.create<FubenDescPopup>(DataUtils.getMainUIGo,0,0,0);
		descPopup.show();
		// Looks up the "fuben" config entry for the dungeon id that matches the selected
		// difficulty.
		descPopup.setData(configDic[AIFuBenUtil.getFuBenId(this.sltModel)] as Dictionary<string,object>);
	}
	
	//神器商店
	private void shopClickHandler(GameObject go){
		
		ShowWin.getInstance().showCoexistWins("pointsshopwindow","packView",5);
	}
	
	private void changeModelHandler(GameObject go)
	{
		#region 切换单双人模式
		
		if(this.isInitYet)
		{
			// Debounce: a second click within one second of the last accepted switch does nothing.
			if(Time.realtimeSinceStartup-this.lastClickTime<1)
			{
				return;
			}
			lastClickTime = Time.realtimeSinceStartup;
			
			this.isSingleModel=!this.isSingleModel;
			
			// The mode comes from which button was pressed, so the toggle on the line above is
			// overwritten. Clicking the active mode's button re-requests the same mode.
			if(go.name == "aifubenSBtn")
			{
				isSingleModel=true;
				centerBg.Url=UrlManager.GetImagesPath(BG_SINGLE_PLAYER);
			}else
			{
				isSingleModel=false;
				centerBg.Url=UrlManager.GetImagesPath(BG_MULTI_PLAYER);
			}
			
			setSelectEffectPos();
			
			// Blocks further switches until the new data arrives and setData rebuilds the icons.
			isInitYet=false;
			AppFacade.getInstance().SendNotification("S_AIFUBEN_INFO",isSingleModel?0:1);
			
			// Resets the selection to the first difficulty, as the window does on first open.
			initDefault();
		}
		#endregion
	}
	
	private void modelClickHandler(GameObject go)
	{
		// The icon names begin with the difficulty number (i+1), so the first character gives a
		// value from 1 to 4. Example: "3_bg" gives modelIdx 3.
		int modelIdx=int.Parse(go.name.Substring(0,1));
		
		// Compares against the 0-based best difficulty. Example: with mybest_difficuty 1, icons 1
		// and 2 pass and icons 3 and 4 are ignored.
		if(modelIdx-1>AIFuBenData.getInstance().mybest_difficuty)
			return;
		
		sltModel=modelIdx;
		
		Vector3 pos=this.modelBgSprite.transform.localPosition;
		// sltModel is 1-based, so the highlight frame moves to the X position at sltModel-1.
		pos.x=modelBtnPosXList[sltModel-1];
		this.modelBgSprite.transform.localPosition=pos+new Vector3(-1.2f,1,0);
		
		this.modelBgSprite.enabled=true;
	}
	
	private void enterFuBenHandler(GameObject go){
		if(sltModel==-1)
		{
			OperateAlert.getInstance().show(LanUtil.getValue("105317"));
			
		}else{
			
			if(this.isSingleModel)
			{
				// If the player is in a team whose team_state is 2, "sTeamerCloseWindow" is sent
				// before the solo run starts.
				if(PlayerData.getInstance().data.teamVo.hasTeam&&PlayerData.getInstance().data.teamVo.team_state==2)
				{
					AppFacade.getInstance().SendNotification("sTeamerCloseWindow");
				}
				
				AppFacade.getInstance().SendNotification("S_AIFUBEN_SINGLE",sltModel);
			}else{
			
				AIFuBenData.getInstance().chargeSingle=isSingleModel?0:1;
				// In team mode the choice is stored 0-based in AIFuBenData, the team window opens,
				// and this window closes.
				AIFuBenData.getInstance().chargeModel=sltModel-1;
				AIFuBenData.getInstance().fubenID=AIFuBenUtil.getFuBenId(sltModel);
				AIFuBenUtil.openAIFuBenTeam(AIFuBenData.getInstance().chargeModel);
				this.onClose(null);
			}
		}
	}
	
	
	private void rewardRankHandler(GameObject go)
	{
		AIFuBenData afData=AIFuBenData.getInstance();
		// Drops any cached ranking, so the rank window does not reuse data from another mode.
		if(afData.rankData!=null){
			afData.rankData.Clear();
			afData.rankData=null;
		}
		
		afData.chargeSingle=isSingleModel?0:1;
		afData.chargeModel=sltModel-1;
		
		AIFuBenUtil.openAIFuBenRank(isSingleModel);
		this.onClose(null);
	}
	
	public void setData()
	{
		initUIWithAtlas();
		
		initDefault();
		// The name is wrapped in [u]...[/u] markup so it shows as an underlined link.
		fubenNameLabel.text="[u]"+JsonUtil.getString(configDic[AIFuBenData.getInstance().index.ToString()],"desc")+"[/u]";
		
		AIFuBenData af=AIFuBenData.getInstance();
		
		int time=af.current_pass_time;
		if(time>0){
			// Index 7 shows the time as a raw number, while the other indexes use formateTime. The
			// difficulty names are looked up 0-based. A time of zero or less shows the "105310"
			// text in its place.
			bottomLabel1.text=TXT_BOTTOM1+(af.index==7?(time.ToString()):AIFuBenUtil.formateTime(time))+"-"+AIFuBenUtil.getModelStr(af.current_model-1);
		}else{
			
			bottomLabel1.text=TXT_BOTTOM1+LanUtil.getValue("105310");
		}
		
		time=af.mybest_pass_time;
		if(time>0){
			bottomLabel2.text=TXT_BOTTOM2+(af.index==7?(time.ToString()):AIFuBenUtil.formateTime(time))+"-"+AIFuBenUtil.getModelStr(af.mybest_difficuty-1);
		}else{
			
			bottomLabel2.text=TXT_BOTTOM2+LanUtil.getValue("105310");
		}
		
		time=af.best_pass_time;
		if(time>0){
			bottomLabel3.text=TXT_BOTTOM3+af.best_role_name+"  "+(af.index==7?(time.ToString()):AIFuBenUtil.formateTime(time))+"-"+AIFuBenUtil.getModelStr(af.best_difficuty-1);
		}else{
			
			bottomLabel3.text=TXT_BOTTOM3+LanUtil.getValue("105310");
		}
		
		if(af.isHasReward)
		{
			// Destroys any earlier reward effect before loading a new one, so repeated setData
			// calls do not stack copies.
			if(this.freeEffect!=null)
			{
				GameObject.Destroy(this.freeEffect);
				this.freeEffect=null;
			}
			
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_tianDiBaoKu","effects"),freeLoad);
		}
	}
	
	
	public void freeLoad(LoadParam param){
		freeEffect = (GameObject)Instantiate(param.assetbundle.Load("GUI_tianDiBaoKu"));
		freeEffect.transform.parent=this.gameObject.transform;
		freeEffect.transform.localPosition=new Vector3(1212,-266,-10);
		freeEffect.transform.localScale=new Vector3(0.96f,1.6f,1);
		EffectUitl.resetShader(freeEffect.transform);
		int childNum=freeEffect.transform.childCount;
		
		for(int i=0;i<childNum;i++){
			// Every direct child's material gets render queue 3500, which sorts it after Unity's
			// default transparent queue of 3000.
			freeEffect.transform.GetChild(i).renderer.material.renderQueue=3500;
		}
		
		// Assumes the effect has at least one child, because the first child is repositioned and
		// rescaled.
		Transform texiaoTran=freeEffect.transform.GetChild(0);
		
		texiaoTran.localPosition=new Vector3(-180,-114,0);
		texiaoTran.localScale=new Vector3(130,100,100);
		
		LoadManager.getInstance().removeResource(param.url);
	}
	
	private void initDefault()
	{
		// Precondition: fubenModelBtnList must already be built. The final line indexes element 0
		// and dereferences modelBgSprite.
		int num=fubenModelBtnList.Count;
		
		UISprite modelIcon;
		AIFuBenData af=AIFuBenData.getInstance();
		for(int i=0;i<num;i++)
		{
			modelIcon=fubenModelBtnList[i];
			
			modelBgSprite.enabled=false;
			if(af.mybest_difficuty>=i)
			{
				modelBgSprite.enabled=true;
				
			}
		}
		
		// Always ends by selecting the first difficulty, which sets sltModel to 1 and shows the
		// highlight frame on it.
		modelClickHandler(fubenModelBtnList[0].gameObject);
	}
	
	private void resetData()
	{
		isSingleModel=true;
		lastClickTime=0;
	}
	
	public override void destroy ()
	{
		
		// In single mode the stored dungeon id is cleared. In team mode it is kept, because
		// enterFuBenHandler has set it for the team window.
		if(isSingleModel)
		{
			AIFuBenData.getInstance().fubenID="";
		}
		
		AppFacade.getInstance().RemoveMediator("AIFuBenMediator");
		
		if(centerBg!=null){
			centerBg.Unload();
			centerBg=null;
		}
		
		DestoryUtil.disposeAIFuBenInlayButton(fubenBtnList);
		DestoryUtil.disposeUISprite(fubenModelBtnList);
		
		if(bottomLabel1!=null)
		{
			Destroy(bottomLabel1);
			bottomLabel1=null;
		}
		
		if(bottomLabel2!=null)
		{
			Destroy(bottomLabel2);
			bottomLabel2=null;
		}
		
		if(bottomLabel3!=null)
		{
			Destroy(bottomLabel3);
			bottomLabel3=null;
		}
		
		if(changeModelTBtn!=null)
		{
			Destroy(changeModelTBtn);
			changeModelTBtn=null;
		}
		
		if(changeModelSBtn!=null)
		{
			Destroy(changeModelSBtn);
			changeModelSBtn=null;
		}
		
		if(rankBtn!=null){
			Destroy(rankBtn);
			rankBtn=null;
		}
		
		if(enterBtn!=null){
			Destroy(enterBtn);
			enterBtn=null;
		}
		
		if(modelBgSprite!=null)
		{
			Destroy(modelBgSprite);
			modelBgSprite=null;
		}
		
		if(effectGo!=null){
			Destroy(effectGo);
			effectGo=null;
		}
		
		if(freeEffect!=null){
			Destroy(freeEffect);
			freeEffect=null;
		}
		
		base.destroy ();
		
		// Releases the loaded effect and atlas bundles after the base window has been destroyed.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("GUI_tianDiBaoKu","effects"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(effectName,"effects"));
		
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("aiFuBen","uiatlas"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("xuanfu","effects"));
	}
}
