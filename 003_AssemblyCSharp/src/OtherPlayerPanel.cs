/*
 * Builds the panel that shows another player's stats and skills, plus a love-gift reward window, a
 * mail tab, and the PureMVC commands, proxy and mediator that connect them to the server. The
 * stats panel calls init(), which sends "sGetOtherInfo" once; otherPlayerInfoCommand passes it to
 * OtherPlayerInforProxy, and setPlayerData later fills the labels from a Proto50100156. The
 * love-gift window sends "sLoveGiftInfo" when it starts. LoveGiftCommand relays that to
 * LoveGiftProxy, which writes a request on the default connection. The proxy's listener turns the
 * reply into "rLoveGiftInfo", and LoveGiftMediator passes it to the window's setData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
///  其他玩家信息(包括角色，宠物，骑宠)
/// </summary>
public class OtherPlayerPanel : MonoBehaviour, ITabbed
{
	/// <summary>
	/// Created in createChildren as a child of content. setPlayerData gives it the whole reply
	/// through setUsData, and destroy tears it down and clears the reference.
	/// </summary>
	public OtherPlayerInfoPanel infoPanel;
	
	private UILabel lvlText;			//等级
	private UILabel liftText;			//生命
	
	private UILabel nameText;			//名字
	
	private UILabel attackText;			//攻击
	private UILabel defenceText;		//防御
	private UILabel criticalText;		//暴击
	private UILabel hitText;			//命中
	private UILabel toughnessText;		// 韧性
	private UILabel dodgeText;			//闪避
	private UILabel factionNameText;	//军团
	private UILabel forceText;			//战力
	private UILabel luckyText;	        // 血脉
	
	private UILabel hpText;				//生命
	
	private VIPSprite vipSprite;		//VIP标识
	/// <summary>
	/// iscreatedOver and isWaiting connect init and createChildren. If init runs before Start has
	/// built the widgets, isWaiting records the request and createChildren sends it once the build
	/// is done.
	/// </summary>
	private bool iscreatedOver;
	private bool isWaiting;
	
	private GameObject content;
	private GameObject imageContain;
	
	private int[,] btnPos = new int[,]{{422, -233}, {606, -233}, {422, -305}, {606, -305}, {422, -373}};
	private UIAtlasSimpleBg skillIcon;
	private UILabel skillName;
	private UISprite skillNameBg;
	
 	/// <summary>
 	/// Makes sendMsg fire only once per panel instance, so later init calls on the same tab do not
 	/// request the data again.
 	/// </summary>
 	private bool isHaveSend=false;
	
	private Dictionary<string, object> skillData;
	private UILabel slaughter;
	private UILabel profession;
	
	private GameObject bgEffect;
	private void Start ()
	{
		skillData = SkillConfig.getConfig();
		name = "OtherPlayerPanel";
		createChildren();
		gameObject.transform.localPosition=new Vector3(91,-35,0);
	}
	
	private UIAtlasSimpleBg nameBg;
	private UIAtlasSimpleBg attackBg;
	private UISprite rightBg;
	
	private UIAtlasSimpleBg propertyBg;
	private UISprite textBg;
	private UISprite skillBg;
	
	protected void createChildren()
	{
		// content gets its own UIPanel with a depth from PopupUtil.getNewDepth(), so the labels
		// and skill previews under it are drawn by that panel.
		content=UICreate.createGameObject(gameObject,0, 0, 0);
		content.AddComponent<UIPanel>();
		content.transform.localPosition=new Vector3(0,-40,0);
		content.GetComponent<UIPanel>().depth=PopupUtil.getNewDepth();
		
		imageContain=UICreate.createGameObject(gameObject,0, 0, 0);
		imageContain.name="imgConteng";
		imageContain.transform.localPosition=new Vector3(0,0,0.1f);
		
		GameObject propertyGroup=UICreate.createGameObject(gameObject,0, 0, 0);
		propertyGroup.name="propertyGroup";
		// The group is lifted by -368+540 = 172. The children below use y values from about -245
		// to -480, so they end up 172 units higher than their raw coordinates.
		propertyGroup.transform.localPosition=new Vector3(-85,-368+540);
		
		
		UISprite titleSprite=NGUITools.AddWidget<UISprite>(imageContain);
		titleSprite.type=UISprite.Type.Sliced;
		titleSprite.name="titleSprite";
		titleSprite.depth=0;
		titleSprite.atlas=MyUISettings.atlas2;
		titleSprite.spriteName="window_title";
		titleSprite.transform.localScale = new Vector3(1f,1f,1);
		titleSprite.transform.localPosition = new Vector3(406,-8,0);
		titleSprite.SetDimensions(974, 50);
		UILabel titleS=UICreate.createBlackLabel(content,"label",0,0,100,30);
		titleS.fontSize=30;
		titleS.text=LanUtil.getValue(110331);//人物信息
		titleS.fontStyle=FontStyle.Bold;
		titleS.effectStyle=UILabel.Effect.None;
		titleS.pivot=UIWidget.Pivot.Center;
		// Placed at x 403 and y 540-510 = 30 inside content, which is itself shifted down by 40.
		titleS.transform.localPosition=new Vector3(406-3,540-510,0);
		
		UISprite imgLB=UICreate.createUISprite(propertyGroup,"scroll",492+40+0,-368,null,null,0);
		imgLB.SetDimensions(40,300);
		imgLB.depth=3;
		
		UISprite img1=UICreate.createUISprite(propertyGroup,"cutoffRule",752,-315,null,null,0);
		img1.SetDimensions(380,3);
		img1.depth=2;
		
		
		
		attackBg=UICreate.createUIAtlasSimpleBg(imageContain.gameObject,UrlManager.ModuleAtlasPath("pack", "playerAttack", "uiatlas"),170,-110,209,79);
		attackBg.name="attackBg";
		attackBg.setDepth(1);
		
		rightBg=UICreate.createUISprite(imageContain,"defaultBaseboard2", 648,-274, null,null,0);
		rightBg.SetDimensions(460,462);
		rightBg.name="rightBg";
		rightBg.depth=0;
		
		skillBg=UICreate.createUISprite(propertyGroup,"defaultBaseboard3", 743,-366, null, null,   0);
		skillBg.SetDimensions(422,284);
		skillBg.name="skillBg";
		skillBg.depth=1;
		
		// Starts with the level format filled with 99 as placeholder text. setPlayerData
		// overwrites it with the real level.
		lvlText=UICreate.createLabel(propertyGroup,string.Format(LanUtil.getValue(102800),99), 491,-265,100,30);//等级99级
		lvlText.name="lvlText";
		lvlText.pivot=UIWidget.Pivot.TopLeft;
		// Overrides the (491,-265) passed to createLabel, so the label actually sits at
		// (563,-245).
		lvlText.transform.localPosition=new Vector3(560+3,-245,0);
		lvlText.depth=2;
		lvlText.effectStyle=UILabel.Effect.None;
		
		liftText=UICreate.createLabel(propertyGroup,"0",656,-87,100,30);
		liftText.name="liftText";
		liftText.pivot=UIWidget.Pivot.TopLeft;
		liftText.transform.localPosition=new Vector3(670,-66,0);
		
		nameText=UICreate.createLabel(content,"",175,-28,100,30);
		nameText.name="nameText";
		nameText.pivot=UIWidget.Pivot.Center;
		nameText.depth=3;
		nameText.effectStyle=UILabel.Effect.None;
		nameText.fontSize=24;
		
		
		
		
		
		
		
		hpText=UICreate.createLabel(propertyGroup,"0",563,-388,100,30);
		hpText.name="hpText";
		hpText.pivot=UIWidget.Pivot.TopLeft;
		hpText.effectStyle=UILabel.Effect.None;
		hpText.depth=2;
		
		attackText=UICreate.createLabel(propertyGroup,"0",563,-343,100,30);
		attackText.name="attackText";
		attackText.pivot=UIWidget.Pivot.TopLeft;
		attackText.depth=2;
		attackText.effectStyle=UILabel.Effect.None;
		
		
		defenceText=UICreate.createLabel(propertyGroup,"0",757,-343,100,30);
		defenceText.name="defenceText";
		defenceText.pivot=UIWidget.Pivot.TopLeft;
		defenceText.depth=2;
		defenceText.effectStyle=UILabel.Effect.None;
		
		criticalText=UICreate.createLabel(propertyGroup,"0",757,-435,100,30);
		criticalText.name="criticalText";
		criticalText.pivot=UIWidget.Pivot.TopLeft;
		criticalText.depth=2;
		criticalText.effectStyle=UILabel.Effect.None;
		
		hitText=UICreate.createLabel(propertyGroup,"0",757,-388,100,30);
		hitText.name="hitText";
		hitText.pivot=UIWidget.Pivot.TopLeft;
		hitText.depth=2;
		hitText.effectStyle=UILabel.Effect.None;
		
		toughnessText=UICreate.createLabel(propertyGroup,"0",563,-479,100,30);
		toughnessText.name="toughnessText";
		toughnessText.pivot=UIWidget.Pivot.TopLeft;
		toughnessText.depth=2;
		toughnessText.effectStyle=UILabel.Effect.None;
		
		dodgeText=UICreate.createLabel(propertyGroup,"0",563,-434,100,30);
		dodgeText.name="avoidText";
		dodgeText.pivot=UIWidget.Pivot.TopLeft;
		dodgeText.depth=2;
		dodgeText.effectStyle=UILabel.Effect.None;
		
		// Shows a localized default until setPlayerData replaces it with the legion line.
		factionNameText=UICreate.createLabel(propertyGroup,LanUtil.getValue(110317),563,-291,100,30);
		factionNameText.name="factionNameText";
		factionNameText.pivot=UIWidget.Pivot.TopLeft;
		factionNameText.depth=2;
		factionNameText.effectStyle=UILabel.Effect.None;
	
		forceText=UICreate.createLabel(content,"0",173,-52,100,30);
		forceText.name="forceText";
		forceText.pivot=UIWidget.Pivot.TopLeft;
		forceText.effectStyle=UILabel.Effect.None;
		forceText.fontStyle=FontStyle.Bold;
		forceText.fontSize=22;
		forceText.effectColor=(new Color(1,0.5f,0));	
		forceText.transform.localPosition=new Vector3(169,-51,0);
		
		// The info panel is built on a bare GameObject and then parented under content and given
		// content's layer. It therefore sits with the other widgets of the same panel.
		GameObject infoPanelGo=new GameObject();
		
		infoPanel=infoPanelGo.AddComponent<OtherPlayerInfoPanel>();
		infoPanelGo.name="otherPlayerInfoPanel";
		infoPanelGo.layer=content.layer;
		infoPanelGo.transform.parent=content.transform;
		infoPanel.gameObject.transform.localPosition=new Vector3(-14,-66,0);
		infoPanel.imageType=(int)AssemblyCSharp.ImageType.OtherPlayer;
		
		luckyText= UICreate.createLabel(propertyGroup, "", 757, -479, 100, 30);
		luckyText.name = "luckyText";
		luckyText.pivot = UIWidget.Pivot.TopLeft;
		luckyText.depth = 2;
		luckyText.effectStyle = UILabel.Effect.None;
		
		
		slaughter= UICreate.createLabel(propertyGroup, "", 757, -291, 100, 30);
		slaughter.name = "slaughter";
		slaughter.pivot = UIWidget.Pivot.TopLeft;
		slaughter.depth = 2;
		slaughter.effectStyle = UILabel.Effect.None;
		
		profession = UICreate.createLabel(propertyGroup, "", 757, -255, 100, 30);
		profession.name = "profession";
		profession.pivot = UIWidget.Pivot.TopLeft;
		profession.depth = 2;
		profession.effectStyle = UILabel.Effect.None;


		// Starts with the local player's VIP type. setPlayerData later switches it to the other
		// player's vip_status.
		vipSprite=UICreate.CreateVIPSprite(content, PlayerData.getInstance().data.vipType,825,-35,44,60);
		vipSprite.name = "vipSprite";
		vipSprite.setDepth(3);
		
		// The flag is set only after every label exists, so a deferred request is sent only when
		// setPlayerData has targets to write to.
		iscreatedOver=true;
		if(isWaiting)
		{
			isWaiting=false;
			sendMsg();
		}
	}
	
	private List<SkillPreview> skillList = new List<SkillPreview>();
	/// <summary>
	/// Entry point for the tab. It sends the request now if the widgets are built, or defers it
	/// until createChildren finishes.
	/// </summary>
	public void init()
	{
		if(iscreatedOver)
			sendMsg();
		else
			isWaiting=true;
	}
	
	private void sendMsg()
	{
		if(isHaveSend){
		}
		else{
			isHaveSend=true;
			// The notification has no body. otherPlayerInfoCommand maps this name to
			// proxy.sOtherInfo().
			AppFacade.getInstance().SendNotification("sGetOtherInfo");
		}
	}
	
	/// <summary>
	/// Requires createChildren to have run, because every label is written without a null check.
	/// </summary>
	public void setPlayerData(Proto50100156 infoData)
	{
		nameText.text = FontConfig.makeColorStr(infoData.role_name, "FFFFFF");
		attackText.text = string.Format(LanUtil.getValue(110318), infoData.attack_lower,infoData.attack_upper);//"攻击:{0}-{1}";
		defenceText.text = string.Format(LanUtil.getValue(110319), infoData.defence_lower,infoData.defence_upper);//"防御:{0}-{1}";
		hitText.text =string.Format(LanUtil.getValue(110320), infoData.hit);//"命中:{0}";
		dodgeText.text = string.Format(LanUtil.getValue(110321), infoData.dodge);//"闪避:{0}";
		criticalText.text =string.Format(LanUtil.getValue(110322),infoData.crit);//"暴击:{0}";
		toughnessText.text = string.Format(LanUtil.getValue(110323), infoData.toughness);//"韧性:{0}";
		
		hpText.text =string.Format(LanUtil.getValue(110332), infoData.max_blood);
		
		// Levels of 1000 and above are split into two numbers for a different format. For example,
		// 2035 is shown through 110324 with 2 and 35, while 999 goes through 110325 unchanged.
		if (infoData.level < 1000)
			lvlText.text = string.Format(LanUtil.getValue(110325), infoData.level);//等级99级
		else
			lvlText.text = string.Format(LanUtil.getValue(110324), infoData.level/1000, infoData.level%1000);//等级99级
		
		luckyText.text = string.Format(LanUtil.getValue(110326), infoData.lucky);//幸运:{0}";
		slaughter.text = string.Format(LanUtil.getValue(110327), infoData.killing_value);//屠戮:{0}";
		// Career 1 picks text 107026 and 2 picks 107027; any other value, including 0, falls
		// through to 107028.
		profession.text = string.Format(LanUtil.getValue(110328),
		                                infoData.career == 1 ? LanUtil.getValue(107026)
		                                : infoData.career == 2 ? LanUtil.getValue(107027)
		                                :LanUtil.getValue(107028));//职业{0}";
		
		vipSprite.SetType(infoData.vip_status, false);



		// league_id 0 means no legion, so the placeholder text 105310 is shown instead of
		// league_name.
		factionNameText.text =string.Format(LanUtil.getValue(110329), infoData.league_id == 0 ? LanUtil.getValue(105310) : infoData.league_name);//"军团:{0}";
		forceText.text = infoData.fight_force.ToString();
		
		// Each skill gets a preview 114 units to the right of the previous one. Index 0 sits at x
		// 478 and index 2 at x 706, all at y -370. Every preview created is added to skillList so
		// destroy can release it.
		for (int i = 0; i < infoData.skill_list.Count; i++)
		{
			SkillPreview skill = new SkillPreview(content, infoData.skill_list[i].skill_id, infoData.skill_list[i].skill_level, 478+(i)*114, -370);
			skillList.Add(skill);
		}
		
		infoPanel.setUsData(infoData);
	}

	
	/// <summary>
	/// Calls Clean on each atlas background the panel still holds and destroys every skill preview.
	/// It then unloads the skillIcon and pack atlases through LoadManager.
	/// </summary>
	public void destroy()
	{
		if (infoPanel != null)
		{
			infoPanel.destroy();
			infoPanel = null;
		}
		vipSprite = null;

		if(bgEffect!=null)bgEffect=null;
		if(propertyBg!=null)
		{
			propertyBg.Clean();
			propertyBg=null;
		}
		
		skillBg=null;
		
		if(nameBg!=null){
			nameBg.Clean();
			nameBg=null;
		}
		if(attackBg!=null){
			attackBg.Clean();
			attackBg=null;
		}
		if(rightBg!=null){
			rightBg=null;
		}
		textBg=null;

		if(skillIcon!=null){
			skillIcon.Clean();skillIcon=null;
		}
		if(skillName!=null){skillName.text="";skillName=null;}
		if(skillNameBg!=null){skillNameBg=null;}

		foreach (var item in skillList) {
			item.destroy();	
		}
		skillList.Clear();
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("skillIcon", "uiatlas"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("pack", "uiatlas"));
	}

	/// <summary>
	/// Returns true no matter whether createChildren has finished.
	/// </summary>
	public bool isCreated()
	{
		return true;
	}

	public string getTitle()
	{
		return LanUtil.getValue(102806);//"对方信息";
	}
	
	public string getEnglishTitle()
	{
		return "OtherPlayerPanel";
	}
	
	public void dispose()
	{
	}
}
	
	/// <summary>
	/// One skill slot: icon, frame, single or group badge, name plate, name label and yellow level
	/// label, all under a new child of p at (x, y).
	/// </summary>
	public class SkillPreview
	{
		private UIAtlasSimpleBg skillIcon;
		private UIAtlasSimpleBg skillFrame;
		private UIAtlasSimpleBg skillType;
		private UILabel skillName;
		private UILabel skillLevel;
		private UISprite skillNameBg;
		
		public SkillPreview(GameObject p, int skill_id, int skill_lvl, int x = 0, int y = 0)
		{
			GameObject content = UICreate.createGameObject(p, x, y, 0);
			content.name = "skill" + skill_id;
			// The icon atlas path is built from the skill id, so each skill loads its own atlas.
			this.skillIcon = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("skill", skill_id.ToString(), "uiatlas"), 0, 0, 74, 74);
			skillIcon.depth=2;
			this.skillFrame = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("skill", "itemBg", "uiatlas"), 0, 0, 88, 88);
			// SkillUtil.isMulit chooses between the "group" and "single" badge atlases. The badge
			// is drawn at the slot's top-left corner (-27, 27).
			this.skillType = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("skill", SkillUtil.isMulit(skill_id) ? "group" : "single", "uiatlas"), -27, 27, 1, 1);
			skillType.depth=3;
			skillNameBg=UICreate.createUISprite(content,"defaultBaseboard6",-1,-58,null,null,0);
			skillNameBg.SetDimensions(90,28);
			// The name is looked up in SkillConfig under the key "<id>.name"; for id 1001 that is
			// "1001.name".
			this.skillName = UICreate.createLabel(content, JsonUtil.getString(SkillConfig.getConfig(),skill_id + ".name"), 0, 0, 100, 30);
			skillName.pivot = UIWidget.Pivot.Center;
			skillName.transform.localPosition = new Vector3(-2, -59);
			
			this.skillLevel = UICreate.createLabel(content, "Lv." + skill_lvl, -17, -27, 100, 30);
			skillLevel.color=Color.yellow;
			skillLevel.fontSize=18;
			skillLevel.depth=5;
		}
	
	/// <summary>
	/// Cleans the three atlas backgrounds and clears their references. Calling it again does
	/// nothing because each one is checked for null.
	/// </summary>
	public void destroy()
	{
		if(skillIcon!=null)
		{
			skillIcon.Clean();skillIcon=null;
		}
		if(skillFrame!=null)
		{
			skillFrame.Clean();skillFrame=null;
		}
		if(skillType!=null){
			skillType.Clean();skillType=null;
		}
	}
}

// otherInfo的cm
public class otherPlayerInfoCommand : SimpleCommand 
{ 
	/// <summary>
	/// The proxy is looked up once, on the first Execute, and cached on this command instance.
	/// </summary>
	private OtherPlayerInforProxy proxy;
	// 覆盖Execute
	public override void Execute( INotification notification)
	{
		object body = notification.Body;
		string name = notification.Name;
		
		if ( proxy == null ) proxy = ( Facade.RetrieveProxy( OtherPlayerInforProxy.NAME ) as OtherPlayerInforProxy );
		
		switch(name)
		{
		case "sGetOtherInfo":
				this.proxy.sOtherInfo();
				break;
		// The notification body is passed through unchanged to sOtherPetInfo.
		case "sOtherPetMountInfo":
				this.proxy.sOtherPetInfo(body);
				break;
		}
	}
}

/// <summary>
/// Maps the two love-gift request notifications onto LoveGiftProxy calls; the proxy is looked up
/// lazily like in otherPlayerInfoCommand.
/// </summary>
internal class LoveGiftCommand: SimpleCommand
{
	private LoveGiftProxy proxy;

	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		string n = notification.Name;
		object b = notification.Body;
		if (proxy == null)
		{
			proxy = (Facade.RetrieveProxy(LoveGiftProxy.NAME) as LoveGiftProxy);
		}
		switch (n)
		{
			case "sLoveGiftInfo":
				proxy.sLoveGiftInfo();
				break;
			case "sDrawLoveGift":
				proxy.sDrawLoveGift();
				break;
		}
	}
}

/// <summary>
/// LoveGiftWindow.OnStart registers this mediator with the window as its view, and the window's
/// destroy removes it by NAME.
/// </summary>
public class LoveGiftMediator:Mediator 
{
	public new const string NAME =  "LoveGiftMediator" ;

	public LoveGiftMediator(object viewComponent):base(NAME,viewComponent) {}

	public LoveGiftWindow view
	{
		get{ return  (this.ViewComponent as LoveGiftWindow); }
	}


	/// <summary>
	/// Only these two notifications reach HandleNotification.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		List<string> array = new List<string>();
		array.Add("rLoveGiftInfo");
		array.Add("updateGold");
		return array;
	}
	
	
	public override void HandleNotification(INotification notification)
	{
		string n = notification.Name;
		object b = notification.Body;
		
		switch (n) 
		{
		case "rLoveGiftInfo":
			view.setData(b as Proto51401806);
			break;
		// A gold change makes the window request fresh gift info instead of updating the labels
		// directly.
		case "updateGold":
			view.refreshData ();
			break;
		}
	}

}

/// <summary>
/// Holds the default connection and, in its constructor, subscribes to two server message ids.
/// Replies are turned into facade notifications.
/// </summary>
public class LoveGiftProxy : Proxy
{
	private IConnection con = null;
	public static string NAME = "LoveGiftProxy";


	public LoveGiftProxy() : base(NAME)
	{
		con = ConnectionManager.getConnection("default");
		MsgUtil.addEventListener("51401806", new MsgUtil.funcDelegate(this.rLoveGiftInfo));
		MsgUtil.addEventListener("81401805", new MsgUtil.funcDelegate(this.aShowLoveGift));
	}

	/// <summary>
	/// The draw request carries only its command id. The proxy itself sends no notification after
	/// it.
	/// </summary>
	internal void sDrawLoveGift()
	{
		BaseCmd cmd = new BaseCmd(11401807);
		this.con.sendMsg<BaseCmd>(cmd);
	}

	internal void sLoveGiftInfo()
	{
		BaseCmd cmd = new BaseCmd(11401806);
		this.con.sendMsg<BaseCmd>(cmd);

	}

	private void rLoveGiftInfo(object evt)
	{
		// A reply with a nonzero error code is dropped without any notification, so the window
		// keeps its previous state.
		if (((ByteCode) evt).getErrorCode() != 0) return;
		Proto51401806 proto = MsgUtil.unSerialize(((ByteCode) evt).getBody(), typeof (Proto51401806)) as Proto51401806;
		this.SendNotification("rLoveGiftInfo", proto);
	}
	
	private void aShowLoveGift(object evt)
	{
		if (((ByteCode)evt).getErrorCode() != 0) return;
		Proto81401805 proto = MsgUtil.unSerialize(((ByteCode) evt).getBody(), typeof (Proto81401805)) as Proto81401805;
		// Sends true only when show is exactly 1; any other value sends false.
		SendNotification("aShowLoveGiftIcon", proto.show == 1);
	}
	
}

public class LoveGiftWindow : Window
{

	private SimpleBg bg;
	private CustomInlayButton closeBtn;
	private List<UIAtlasSimpleBg> cleanList = new List<UIAtlasSimpleBg>();
	
	private CustomInlayButton btnDrawAward;
	private List<ToolImage> imageList = new List<ToolImage>();
	private List<UIAtlasSimpleBg> girdList = new List<UIAtlasSimpleBg>();
	private UILabel lblTips;
	/// <summary>
	/// Widgets are built before the info request goes out, so setData has labels and slots to fill.
	/// The mediator that forwards the reply is registered right after the request.
	/// </summary>
	protected override void OnStart()
	{
		this.initUI();
		AppFacade.getInstance().SendNotification("sLoveGiftInfo");
		AppFacade.getInstance().RegisterMediator(new LoveGiftMediator(this));
		setSize(974, 535);
	}

	private void initUI()
	{
		// Hides the inherited eo object and close button; the window uses its own closeBtn at
		// depth 10 instead.
		eo.gameObject.SetActive(false);
		btnClose.gameObject.SetActive(false);
		closeBtn = UICreate.createCustomInlayButton(this.content, "closeBtn", "closebtn_up", "closebtn_press", "", 769, -145, this.OnCloseClick, "MyUISettings", true);
		closeBtn.setDepth(10);

		bg = UICreate.createSimpleBg(imageContain, UrlManager.GetImagesPath("others/loveGift.png"), 507, -316);

		lblTips = UICreate.createLabel(content, "", 623, -275);
		lblTips.depth = 1;
		lblTips.pivot = UIWidget.Pivot.Right;
		lblTips.transform.localPosition = new Vector3(622, -275);
		// The label is right-aligned and shrinks its text to fit a 47x24 box, so a long target
		// value is scaled down rather than overflowing.
		lblTips.applyGradient = true;
		lblTips.gradientTop = new Color(250/255f, 249/255f, 221/255f);
		lblTips.gradientBottom = new Color(194/255f, 235/255f, 120/255f);
		lblTips.effectStyle = UILabel.Effect.None;
		lblTips.overflowMethod = UILabel.Overflow.ShrinkContent;
		lblTips.SetDimensions(47, 24);
		
		var explainLabel = UICreate.createLabel(this.content, "label", 0, 0, 100, 30, 20);
		explainLabel.name = "lbl_Rule";
		explainLabel.pivot = UIWidget.Pivot.Center;
		explainLabel.transform.localPosition = new Vector3(765, -430, 0);
		explainLabel.depth = 1;
		explainLabel.text = "[u]" + LanUtil.getValue(110554) + "[/u]";
		
		// The collider is sized to the rule label so taps on it reach the UIEventListener, which
		// opens OnExplain.
		var boxcollider = explainLabel.gameObject.AddComponent<BoxCollider>();
		explainLabel.gameObject.AddComponent<UIEventListener>().onClick = this.OnExplain;
		boxcollider.size = new Vector3(explainLabel.width, explainLabel.height);
		boxcollider.center = Vector3.zero;

		
		lbl_Rule = explainLabel;
		
		lblProgress = UICreate.createLabel(content, "[00ff00]当前充值额度：[-]", 268, -417);
		lblProgress.pivot = UIWidget.Pivot.Right;
		lblProgress.transform.localPosition = new Vector3(500, -417, 0);
		btnDrawAward = UICreate.createCustomInlayButton(content, "chargeBtn", "chargeBtn", "btn_select", "btn_enabled"
		                                                , 583, -417, this.onDrawClick, "firstCharge", false);
		btnDrawAward.gameObject.AddComponent<ButtonAvailableUtil>();
		btnDrawAward.setSize(153, 55);
		btnDrawAward.name = "btnDrawAward";
		btnDrawAward.fontSize = 24;
		btnDrawAward.setText(LanUtil.getValue(100905), true);
		btnDrawAward.setTextlabelColor(Color.white);
		btnDrawAward.setTextlabelPosition(Vector3.zero);
		btnDrawAward.setDepth(1);
		// Five reward slots are created hidden. Each gets a grid background that is kept in
		// cleanList, and setData shows as many as the reply lists.
		for (int i = 0; i < 5; i++)
		{
			var toolImage = UICreate.create<ToolImage>(content, 0, 0);
			toolImage.name = "itemImage" + i.ToString("D2");
			toolImage.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
			// Slots are 84.75 units apart: slot 0 at x 414, slot 4 at x 753, all at y -335.
			toolImage.setLocation(414 + i * 84.75f, -366 + 31, 0);
			toolImage.ShowSingleGrid = false;
			toolImage.cellType = (int)ImageType.NewEquip;
			toolImage.setPackImageDepth(2);
			toolImage.gameObject.SetActive(false);
			imageList.Add(toolImage);
			var bgGird = UICreate.createUIAtlasSimpleBg(toolImage.gameObject, UrlManager.ModuleAtlasPath("treasure", "small_grid", "uiatlas"), 0, 0, 1, 1);
			bgGird.depth = 1;
			cleanList.Add(bgGird);
		}
	}
	
	/// <summary>
	/// When the target is reached the click claims the gift. Otherwise it opens PayWindow through
	/// the "menuOpen" notification.
	/// </summary>
	private void onDrawClick(GameObject go)
	{
		if (isCanDraw)
			AppFacade.getInstance().SendNotification("sDrawLoveGift");
		else
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow"));
	}
	UILabel lblProgress;

	UILabel lbl_Rule;
	private void OnExplain(GameObject obj)
	{

		IntroduceWindow.getInstance(LanUtil.getValue(110595), -1).show();
	}

	private void OnCloseClick(GameObject go)
	{
		destroy();
	}

	/// <summary>
	/// The mediator is removed before the base teardown, so later "rLoveGiftInfo" or "updateGold"
	/// notifications do not reach this window.
	/// </summary>
	public override void destroy()
	{
		AppFacade.getInstance().RemoveMediator(LoveGiftMediator.NAME);
		base.destroy();
	}
	
	bool isCanDraw = false;
	private List<UIEffect> effectlist = new List<UIEffect>();
	internal void setData(Proto51401806 data)
	{
		// Example: cur_value 300 and target_value 500 give isCanDraw false, a red "300/500" and
		// the 100905 button text, so a click opens PayWindow. At 500/500 the text turns green and
		// the button shows 100105.
		isCanDraw = data.cur_value >= data.target_value;
		String color = data.cur_value >= data.target_value ? "[00ff00]" : "[ff0000]";
		lblProgress.text = "[00ff00]当前充值额度：[-]" +color+data.cur_value + "/" + data.target_value + "[-]";
		lblTips.text = data.target_value.ToString ();
		btnDrawAward.setText(isCanDraw ? LanUtil.getValue(100105) : LanUtil.getValue(100905), false);
		// A target of 0 makes the button show the top-tier text and shrinks it to size 0.
		if (data.target_value == 0)
		{
			btnDrawAward.setText("已达最高档", false);
			btnDrawAward.setSize(0, 0);
		}
		// Effects from the previous setData are destroyed first, so a refresh does not stack a
		// second glow on special items.
		foreach (var item in effectlist)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		effectlist.Clear();
		// Hides the slots that the reply does not fill. With 3 items, slots 3 and 4 are hidden.
		for (int i = data.tipsItem.Count; i < imageList.Count; i++)
		{
			imageList[i].gameObject.SetActive(false);
		}
		// At most five items are shown, matching the five slots; extra entries in tipsItem are
		// ignored.
		for (int i = 0; i < 5 && i < data.tipsItem.Count; i++)
		{
			TipsItem item = data.tipsItem[i];
			var toolVo  = MoreUtil.getVoById(item.id.ToString());
			toolVo.counts = item.amount;
			toolVo.bind = item.extra_1;
			toolVo.vipType = item.vip_type;
			// Items flagged is_special == 1 get a gold effect on their slot, which is recorded in
			// effectlist for the next refresh.
			if (item.is_special==1)
			{
				var effectA = UICreate.createEffect(imageList[i].gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), 0, 0, 0);
				effectlist.Add(effectA);
			}
			imageList[i].Value = toolVo;
			imageList[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Called by the mediator on "updateGold"; it requests the gift info again, and the reply comes
	/// back through setData.
	/// </summary>
	internal void refreshData()
	{
		AppFacade.getInstance().SendNotification("sLoveGiftInfo");
	}
}

/*
 *AllMailPanel
 */
public class AllMailPanel : MonoBehaviour , ITabbed
{
	/// <summary>
	/// Names the tab object and resets its scale when it starts.
	/// </summary>
	void Start() 
	{
		this.name = "AllMailPanel";
		this.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Marks the "all" tab as current in MailDataCenter and resets MailWindow's index to 0 before
	/// requesting the mail list.
	/// </summary>
	public void init()
	{
		MailDataCenter.currentTabName = "all";
		MailWindow.instance.index = 0;
		Facade.Instance.SendNotification("sMailList");
	}
	
	//停用
	public void dispose()
	{
	}
	
	/// <summary>
	/// Always reports the tab as created.
	/// </summary>
	public bool isCreated()
	{
		return true;
	}
	
	public string getTitle()
	{
		return LanUtil.getValue(100037);//全部邮件
	}
	
	public string getEnglishTitle()
	{
		return "AllMail";
	}
}
