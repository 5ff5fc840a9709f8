/*
 * Shows another player's pet and mount in a tabbed panel: stats, name colour, soul stars, skill
 * list, mount properties, and the 3D models with their attached effects. Start builds every widget
 * through createChildren. The request notification goes out once, after both init has been called
 * and the widgets exist, whichever of the two happens last. setDataInfo fills the widgets from a
 * Proto50100031 message and starts asynchronous loads of the pet and mount models. Those load
 * callbacks then queue effect loads whose callbacks attach to the models, and destroy releases the
 * instances and loaded resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;

public class OtherCutePanel : MonoBehaviour ,ITabbed
{
	/// <summary>
	/// Eight star sprites per soul row, filled by createChildren and restyled by setDataInfo;
	/// destroy disposes them and sets the lists to null.
	/// </summary>
	private List<UISprite> skyStarList;
	private List<UISprite> landStarList;
	private List<UISprite> lifeStarList;
	private UILabel skySoulText;
	private UILabel landSoulText;
	private UILabel lifeSoulText;
	private AssemblyCSharp.DragList petsskilldraglist;
	private List<PetSkillCell> petskillList;
	private UILabel aptitudeLab;
	private UILabel growUpLab;
	private UILabel lvlLab;
	private UILabel petNameLab;
	private UILabel capabilitylab;
	private UILabel gongjiLab;
	private UILabel mingzhongLab;
	private UILabel baojiLab;
	private UILabel gongjiGrowAdd;
	private UILabel mingzhongGrowAdd;
	private UILabel baojiGrowAdd;
	private UILabel gongjiSoulAdd;
	private UILabel mingzhongSoulAdd;
	private UILabel baojiSoulAdd;
	/// <summary>
	/// Config tables read once in createChildren. growUpData supplies aptitude thresholds and
	/// per-growth property bonuses, and petData maps a pet sort to its model ID and effect points.
	/// </summary>
	private Dictionary<string, object> growUpData;
	private Dictionary<string, object> petSoulData;
	private Dictionary<string, object> petData;
	private UILabel currentSkillLabel;
	private GameObject effectGo;
	private GameObject effectGo2;
	private UILabel m_nameLab;
	private UILabel m_lvlLab;
	private UILabel m_speedLab;
	private UILabel m_attackLab;
	private UILabel m_liftValueLab;
	private UILabel m_defenseLab;
	private UILabel m_critLab;
	private UILabel m_tenacityLab;
	private UILabel m_hitLab;
	private UILabel m_dodgeLab;
	/// <summary>
	/// Mount config keyed by mount grade or mount shape, as strings; each grade entry holds a name
	/// and an eight-value currentProperty list.
	/// </summary>
	private Dictionary<string, object> m_mountData;
	private GameObject content;
	private GameObject imgConteng;
	/// <summary>
	/// Set at the end of createChildren. Together with isWaiting it lets init run before Start
	/// without losing the request.
	/// </summary>
	private bool iscreatedOver;
	private bool isWaiting;
	/// <summary>
	/// Names of the currently loaded models. They start empty so the first setDataInfo always
	/// loads, and destroy uses them to unload the bundles.
	/// </summary>
	private string petModelName;
	private string mountModelName;
	private UISprite Bg;
	private UISprite leftTitleBg;
	private UISprite petBg;
	private UISprite mountBg;
	private UISprite mountModelBg;
	private UISprite skillBg;
	private UIAtlasSimpleBg currentProperty;
	private UIAtlasSimpleBg soul;
	private UISprite petNameBg;
	private UIAtlasSimpleBg cellBg;
	private UILabel title;
	private UISprite petModelBg;
	private UISprite mountTitleBg;
	/// <summary>
	/// Static, so it is shared by every instance and replaced with a new list on each Start.
	/// destroy unloads one effect resource per ID in it and then clears it.
	/// </summary>
	public static List<int> skillList;
	private UIAtlasSimpleBg leftFigure;
	private UIAtlasSimpleBg rightFigure;

	/// <summary>
	/// NGUI colour tags put in front of the pet name. setDataInfo picks the index from the aptitude
	/// tier, so index 0 is the lowest tier.
	/// </summary>
	private string[] nameColor = new string[]{"[ffffff]", "[07ff01]", "[00deff]", "[cc00ff]", "[ffb400]", "[ff0000]"};
	public GameObject petModel = null;
	public GameObject mountModel = null;
	/// <summary>
	/// Once set it is never reset, so each panel instance sends the info request at most once.
	/// </summary>
	private bool isHaveSend = false;

	/// <summary>
	/// skillList must exist before anything adds to it or destroy reads it, so it is reset here
	/// before the widgets are built.
	/// </summary>
	void Start ()
	{
		skillList=new List<int>();
		gameObject.name = "OtherCutePanel";
		createChildren ();
		gameObject.transform.localPosition = new Vector3(101,-39,0);
	}

	/// <summary>
	/// Builds two containers. content gets its own UIPanel with a fresh popup depth and holds the
	/// labels, stars and drag list, while imgConteng sits slightly behind at z 0.1 and holds the
	/// background sprites. The config tables are cached here too, so setDataInfo must not run
	/// before this method has finished.
	/// </summary>
	protected void createChildren ()
	{		
		petModelName = "";
		mountModelName = "";

		content = UICreate.createGameObject(gameObject,0,0,0);
		content.name = "content";
		content.AddComponent<UIPanel>();
		content.transform.localPosition = new Vector3(0,-30.3f,0);
		content.GetComponent<UIPanel>().depth = PopupUtil.getNewDepth();

		imgConteng = UICreate.createGameObject(gameObject,0,0,0);
		imgConteng.name = "imgConteng";
		imgConteng.transform.localPosition = new Vector3(0,0,0.1f);
		
		UISprite titleSprite = NGUITools.AddWidget<UISprite>(imgConteng);
		titleSprite.type = UISprite.Type.Sliced;
		titleSprite.name = "titleSprite";
		titleSprite.depth = 0;
		titleSprite.atlas = MyUISettings.atlas2;
		titleSprite.spriteName = "window_title";
		titleSprite.transform.localScale = new Vector3(1,1,1);
		titleSprite.transform.localPosition = new Vector3(396,-4,0);
		titleSprite.SetDimensions(974,50);
		
		UILabel label = UICreate.createBlackLabel(content,"label",0,0,100,30,20);
		label.fontSize = 30;
		label.text = LanUtil.getValue(110330);
		label.fontStyle = FontStyle.Bold;
		label.effectStyle = UILabel.Effect.None;
		label.pivot = UIWidget.Pivot.Center;
		label.transform.localPosition = new Vector3(394,24);

		label = UICreate.createColorLabel(imgConteng.gameObject,LanUtil.getValue(100387),231,-62,100,30,20);
		label.name = "title1";
		label.effectStyle = UILabel.Effect.Outline8;
		label.depth = 10;
		label.fontSize = 22;
		
		label = UICreate.createColorLabel(imgConteng.gameObject,LanUtil.getValue(100388),701,-62,100,30,20);
		label.name = "title2";
		label.depth = 10;
		label.effectStyle = UILabel.Effect.Outline8;
		label.fontSize = 22;

		Bg = UICreate.createUISprite(imgConteng.gameObject, "defaultBaseboard2",398, -272,null,null,0);
		Bg.SetDimensions(940,468);
		Bg.depth = 0;
		Bg.name = "Bg";
		
		Bg = UICreate.createUISprite(imgConteng.gameObject, "titleBg2",265, -395,null,null,0);
		Bg.SetDimensions(305,30);
		Bg.depth = 2;
		Bg.name = "Bg2";

		//左侧标题底
		leftTitleBg = UICreate.createUISprite(imgConteng.gameObject,"titleBg2",259, -61,null,null,0);
		leftTitleBg.name = "leftTitleBg";
		leftTitleBg.SetDimensions(504,32);
		leftTitleBg.depth = 1;

		//宠物底
		petBg = UICreate.createUISprite(imgConteng.gameObject,"defaultBaseboard1",71, -226,null,null,0);
		petBg.SetDimensions(274,284);
		petBg.depth = 1;
		petBg.name = "petBg";
		
		//宠物模型底
		petModelBg = UICreate.createUISprite(imgConteng.gameObject, "petBg",71, -286,null,null,0);
		petModelBg.SetDimensions(262,98);
		petModelBg.name = "petModelBg";
		petModelBg.depth = 2;

		//坐骑底
		mountBg = UICreate.createUISprite(imgConteng.gameObject,"defaultBaseboard1",727, -232,null,null,0);
		mountBg.SetDimensions(272,282);
		mountBg.depth = 1;
		mountBg.name = "mountBg";

		//坐骑模型底
		mountModelBg = UICreate.createUISprite(mountBg.gameObject, "petBg",0,-72,null,null,0);
		mountModelBg.name = "mountModelBg1";
		mountModelBg.SetDimensions(262,98);
		mountModelBg.depth = 2;

		//坐骑 
		mountTitleBg = UICreate.createUISprite(mountBg.gameObject, "titleBg2",-6,171,null,null,0);
		mountTitleBg.name = "mountModelBg2";
		mountTitleBg.SetDimensions(260,32);
		mountTitleBg.depth = 2;//坐骑

		mountTitleBg = UICreate.createUISprite(mountBg.gameObject, "titleBg2",-6,114,null,null,0);
		mountTitleBg.name = "mountModelBg3";
		mountTitleBg.SetDimensions(205,32);
		mountTitleBg.depth = 2;//坐骑

		//左侧技能底
		skillBg = UICreate.createUISprite(imgConteng.gameObject, "defaultBaseboard6",259, -439,null,null,0);
		skillBg.SetDimensions(650,120);
		skillBg.depth = 1;
		skillBg.name = "skillBg";
		leftFigure = UICreate.createUIAtlasSimpleBg(skillBg.gameObject, UrlManager.ModuleAtlasPath("pet",
			"leftFigure", "uiatlas"),-292,0, 62,116,0);
		leftFigure.name = "leftFigure";
		leftFigure.depth = 1;
		rightFigure = UICreate.createUIAtlasSimpleBg(skillBg.gameObject, UrlManager.ModuleAtlasPath("pet",
			"rightFigure", "uiatlas"), 292, 0, 62, 116, 0);
		rightFigure.name = "rightFigure";
		rightFigure.depth = 1;
		//右侧底图
		UISprite rightBottomBg = UICreate.createUISprite(imgConteng, "defaultBaseboard6",726, -439,null,null,0);
		rightBottomBg.name = "rightBottomBg";
		rightBottomBg.SetDimensions(272,120);
		
		currentSkillLabel = UICreate.createColorLabel( skillBg.gameObject,LanUtil.getValue(100389),-38,42,100,30,20);
		currentSkillLabel.name = "currentSkillLabel";
		currentSkillLabel.depth = 3;
		currentSkillLabel.fontSize = 22;
		currentSkillLabel.effectStyle = UILabel.Effect.Outline8;
			
		//宠物底
		petNameBg = UICreate.createUISprite(imgConteng.gameObject,"ComboBox_defaultImage", 398, -101,null,null,0);
		petNameBg.name = "petNameBg";
		petNameBg.SetDimensions(370,30);
		petNameBg.depth = 1;


		//宠物属性底
		currentProperty = UICreate.createUIAtlasSimpleBg(imgConteng.gameObject, UrlManager.ModuleAtlasPath("payPage", "petProperty", "uiatlas"), 401, -243, 375, 248, 0);
		currentProperty.setDepth(1);
		currentProperty.name = "currentProperty";

		aptitudeLab = UICreate.createLabel(content,"",0,0,100,30,20);
		aptitudeLab.transform.localPosition = new Vector3(-50,-81,0);
		aptitudeLab.depth = 2;
		aptitudeLab.name = "aptitudeLab";
		aptitudeLab.effectStyle = UILabel.Effect.None;
		
		growUpLab = UICreate.createLabel(content,"",0,0,100,30,20);
		growUpLab.name = "growUpLab";
		growUpLab.depth = 2;
		growUpLab.effectStyle = UILabel.Effect.None;
		growUpLab.transform.localPosition = new Vector3(-50,-106,0);
		
		lvlLab = UICreate.createLabel(content,"",0,0,100,30,20);
		lvlLab.name = "lblLab";
		lvlLab.fontSize = 30;
		lvlLab.effectStyle = UILabel.Effect.None;
		lvlLab.pivot = UIWidget.Pivot.Right;
		lvlLab.transform.localPosition = new Vector3(195,-91,0);
		lvlLab.depth = 2;

		capabilitylab = UICreate.createLabel(content,"0",0,0,100,30,20);
		capabilitylab.name = "capabilitylab";
		capabilitylab.effectStyle = UILabel.Effect.None;
		capabilitylab.transform.localPosition = new Vector3(20,-318,0);

		skySoulText = UICreate.createLabel(content,LanUtil.getValue(102801),0,0,100,30,20);
		skySoulText.name = "skySoulText";
		skySoulText.effectStyle = UILabel.Effect.None;
		skySoulText.transform.localPosition = new Vector3(369,-247,0);
		
		landSoulText = UICreate.createLabel(content,LanUtil.getValue(102801),0,0,100,30,20);
		landSoulText.transform.localPosition = new Vector3(369,-278,0);
		landSoulText.name = "landSoulText";
		landSoulText.effectStyle = UILabel.Effect.None;
		
		lifeSoulText = UICreate.createLabel(content,LanUtil.getValue(102801),0,0,100,30,20);
		lifeSoulText.transform.localPosition = new Vector3(369,-311,0);
		lifeSoulText.name = "lifeSoulText";
		lifeSoulText.effectStyle = UILabel.Effect.None;

		// The three soul hint labels start hidden; setDataInfo shows each one only when its soul
		// count is zero or less.
		skySoulText.gameObject.SetActive(false);
		landSoulText.gameObject.SetActive(false);
		lifeSoulText.gameObject.SetActive(false);


		petNameLab = UICreate.createLabel(content,LanUtil.getValue(102801),0,0,100,30,20);
		petNameLab.name = "petNameLab";
		petNameLab.pivot = UIWidget.Pivot.Center;
		petNameLab.transform.localPosition = new Vector3(390,-72,0);

		gongjiLab = UICreate.createLabel(content,"0",0,0,100,30,20);
		gongjiLab.name = "gongjiLab";
		gongjiLab.effectStyle = UILabel.Effect.None;
		gongjiLab.pivot = UIWidget.Pivot.Right;
		gongjiLab.transform.localPosition = new Vector3(401,-151,0);
		gongjiLab.depth = 2;

		mingzhongLab = UICreate.createLabel(content,"0",0,0,100,30,20);
		mingzhongLab.name = "mingzhongLab";
		mingzhongLab.effectStyle = UILabel.Effect.None;
		mingzhongLab.pivot = UIWidget.Pivot.Right;
		mingzhongLab.transform.localPosition = new Vector3(401,-182,0);
		mingzhongLab.depth = 2;

		baojiLab = UICreate.createLabel(content,"0",0,0,100,30,20);
		baojiLab.name = "baojiLab";
		baojiLab.effectStyle = UILabel.Effect.None;
		baojiLab.pivot = UIWidget.Pivot.Right;
		baojiLab.transform.localPosition = new Vector3(401,-216,0);
		baojiLab.depth = 2;

		gongjiGrowAdd = UICreate.createLabel(content,"+0",0,0,100,30,20);
		gongjiGrowAdd.name = "gongjiGrowAdd";
		gongjiGrowAdd.effectStyle = UILabel.Effect.None;
		gongjiGrowAdd.transform.localPosition = new Vector3(450,-149,0);
		gongjiGrowAdd.pivot = UIWidget.Pivot.Right;
		gongjiGrowAdd.depth = 2;

		mingzhongGrowAdd = UICreate.createLabel(content,"+0",0,0,100,30,20);
		mingzhongGrowAdd.name = "mingzhongGrowAdd";
		mingzhongGrowAdd.effectStyle = UILabel.Effect.None;
		mingzhongGrowAdd.transform.localPosition = new Vector3(450,-182,0);
		mingzhongGrowAdd.pivot = UIWidget.Pivot.Right;
		mingzhongGrowAdd.depth = 2;

		baojiGrowAdd = UICreate.createLabel(content,"+0",0,0,100,30,20);
		baojiGrowAdd.name = "baojiGrowAdd";
		baojiGrowAdd.effectStyle = UILabel.Effect.None;
		baojiGrowAdd.transform.localPosition = new Vector3(450,-216,0);
		baojiGrowAdd.pivot = UIWidget.Pivot.Right;
		baojiGrowAdd.depth = 2;

		gongjiSoulAdd = UICreate.createLabel(content,"+0",0,0,100,30,20);
		gongjiSoulAdd.name = "gongjiSoulAdd";
		gongjiSoulAdd.effectStyle = UILabel.Effect.None;
		gongjiSoulAdd.transform.localPosition = new Vector3(530,-149,0);
		gongjiSoulAdd.pivot = UIWidget.Pivot.Right;
		gongjiSoulAdd.depth = 2;

		mingzhongSoulAdd = UICreate.createLabel(content,"+0",0,0,100,30,20);
		mingzhongSoulAdd.name = "mingzhongSoulAdd";
		mingzhongSoulAdd.effectStyle = UILabel.Effect.None;
		mingzhongSoulAdd.transform.localPosition = new Vector3(530,-182,0);
		mingzhongSoulAdd.pivot = UIWidget.Pivot.Right;
		mingzhongSoulAdd.depth = 2;

		baojiSoulAdd = UICreate.createLabel(content,"+0",0,0,100,30,20);
		baojiSoulAdd.name = "baojiSoulAdd";
		baojiSoulAdd.effectStyle = UILabel.Effect.None;
		baojiSoulAdd.transform.localPosition = new Vector3(530,-216,0);
		baojiSoulAdd.pivot = UIWidget.Pivot.Right;
		baojiSoulAdd.depth = 2;

		skyStarList = new List<UISprite>();
		landStarList = new List<UISprite>();
		lifeStarList = new List<UISprite>();

		// Lays out 24 stars as three rows of eight, using x = 338 + 29 * column. For example, i =
		// 10 falls in the land row at column 2, so x = 396 and y = -261.
		for (int i = 0; i < 24; i++) {
			UISlicedSprite star = NGUITools.AddWidget<UISlicedSprite>(content);
			star.depth = 2;
			star.pivot = UIWidget.Pivot.Left;
			star.name = LanUtil.StringProfile(new string[]{"Tempfeather" + i});
			star.atlas = MyUISettings.atlas;
			star.spriteName = "petSoulStar0";
			star.MakePixelPerfect();

			if (i < 8) {
				star.transform.localPosition = new Vector3(29 * i + 338,-229,-0.01f);
				skyStarList.Add(star);
			}
			if (i >= 8 && i < 16) {
				star.transform.localPosition = new Vector3(29 * (i - 8) + 338,-261,-0.01f);
				landStarList.Add(star);
			}
			if (i >= 16) {
				star.transform.localPosition = new Vector3(29 * (i - 16) + 338,-293,-0.01f);
				lifeStarList.Add(star);
			}
		} 

		// The skill list scrolls vertically inside a 525 by 90 clip area. Its cells are
		// PetSkillCell2, which receive the Hashtables built in setDataInfo.
		petsskilldraglist = new AssemblyCSharp.DragList(gameObject,new Vector4(210,0,525,90),AssemblyCSharp.DragList.Vertical,"dragList");
		petsskilldraglist.setCell<PetSkillCell2>(100,105,1,1,83,0);
		petsskilldraglist.setLocation(50,-453,0);
		petsskilldraglist.setBarVisible(false);
		petsskilldraglist.depth =  PopupUtil.getNewDepth();
		petsskilldraglist.autoShowAndHideEffect(50,40);

		growUpData = MountEvolutionConfig.getGrowUpConfig();
		petSoulData = MountEvolutionConfig.getSoulConfig();
		petData = MountEvolutionConfig.getPetConfig();

		m_lvlLab = UICreate.createLabel(content,"",736,-89,100,30,20);
		m_lvlLab.name = "m_lvlLab";
		m_lvlLab.effectStyle = UILabel.Effect.None;

		m_nameLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_nameLab.name = "m_nameLab";
		m_nameLab.effectStyle = UILabel.Effect.None;
		m_nameLab.pivot = UIWidget.Pivot.Center;
		m_nameLab.transform.localPosition = new Vector3(685,-90,0);

		m_speedLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_speedLab.name = "m_speedLab";
		m_speedLab.effectStyle = UILabel.Effect.None;
		m_speedLab.transform.localPosition = new Vector3(596,-366,0);

		m_liftValueLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_liftValueLab.name = "m_liftValueLab";
		m_liftValueLab.effectStyle = UILabel.Effect.None;
		m_liftValueLab.transform.localPosition = new Vector3(596,-396,0);

		m_attackLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_attackLab.name = "m_attackLab";
		m_attackLab.effectStyle = UILabel.Effect.None;
		m_attackLab.transform.localPosition = new Vector3(596,-424,0);

		m_defenseLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_defenseLab.name = "m_defenseLab";
		m_defenseLab.effectStyle = UILabel.Effect.None;
		m_defenseLab.transform.localPosition = new Vector3(596,-453,0);

		m_critLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_critLab.name = "m_critLab";
		m_critLab.effectStyle = UILabel.Effect.None;
		m_critLab.transform.localPosition = new Vector3(739,-366,0);

		m_tenacityLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_tenacityLab.name = "m_tenacityLab";
		m_tenacityLab.effectStyle = UILabel.Effect.None;
		m_tenacityLab.transform.localPosition = new Vector3(739,-396,0);

		m_hitLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_hitLab.name = "m_hitLab";
		m_hitLab.effectStyle = UILabel.Effect.None;
		m_hitLab.transform.localPosition = new Vector3(739,-424,0);

		m_dodgeLab = UICreate.createLabel(content,"",0,0,100,30,20);
		m_dodgeLab.name = "m_dodgeLab";
		m_dodgeLab.effectStyle = UILabel.Effect.None;
		m_dodgeLab.transform.localPosition = new Vector3(739,-453,0);

		// The last step of construction. Only after iscreatedOver is true can a request that init
		// deferred be flushed.
		m_mountData = MountEvolutionConfig.getConfig();

		iscreatedOver = true;

		if (isWaiting) {
			isWaiting = false;
			sendMsg();
		}
	}

	/// <summary>
	/// Sends the request now if the widgets are built. Otherwise it marks the request as waiting so
	/// createChildren sends it when it finishes.
	/// </summary>
	public void init () {
		if (petModel != null) {
		}
		if (mountModel != null) {
		}

		if(iscreatedOver){
			sendMsg();
		} else {
			isWaiting = true;
		}
	}

	/// <summary>
	/// The single place the notification is sent from; the isHaveSend guard stops a second send
	/// from a repeated init.
	/// </summary>
	private void sendMsg(){
		if(isHaveSend){
			return;
		}
		isHaveSend = true;
		AppFacade.getInstance().SendNotification("sOtherPetMountInfo");
	}

	/// <summary>
	/// Releases what the panel owns: the star sprites, the model instances and the atlas
	/// backgrounds. It then unloads the shared atlas bundles, the skill effect bundles listed in
	/// skillList, and the bundles named by mountModelName and petModelName. After this the star
	/// lists are null, so setDataInfo must not be called again.
	/// </summary>
	public void destroy ()
	{
		Bg = null;
		skillBg = null;
		petNameBg = null;
		DestoryUtil.disposeUISprite(skyStarList);
		skyStarList = null;
		DestoryUtil.disposeUISprite(landStarList);
		landStarList = null;
		DestoryUtil.disposeUISprite(lifeStarList);
		lifeStarList = null;

		if (petModel != null) {
			GameObject.Destroy(petModel.gameObject);
			petModel = null;
		}
		if (mountModel != null) {
			GameObject.Destroy( mountModel.gameObject);
			mountModel = null;
		}

		if(petBg != null){
			petBg = null;
		}
		if(mountModelBg != null){
			mountModelBg = null;
		}
		if (currentProperty != null) {
			currentProperty.Clean();
			currentProperty = null;
		}
		if (leftFigure != null) {
			leftFigure.Clean();
			leftFigure = null;
		}
		if (rightFigure != null) {
			rightFigure.Clean();
			rightFigure = null;
		}
		if (soul != null) {
			soul.Clean();
			soul = null;
		}
		if (cellBg != null) {
			cellBg.Clean();
			cellBg = null;
		}

		LoadManager.getInstance().removeResource(UrlManager.ModelPath("pet", "uiatlas"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("payPage", "uiatlas"));
		
		for (int i = 0, count = skillList.Count; i < count; i++) {
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(skillList[i] + "", "effects/petMount"));
		}
		skillList.Clear();
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(mountModelName, "mounts"));
		LoadManager.getInstance().removeResource(UrlManager.ModelPath(petModelName, "mounts"));

	}

	public void dispose ()
	{
	}

	/// <summary>
	/// Fills every widget from one server message. When the pet or mount model name changes, it
	/// starts an async load whose callback replaces the old instance; when the name is unchanged,
	/// it only resets the existing Animator's "action" parameter to 0.
	/// </summary>
	public void setDataInfo(Proto50100031 obj){
		aptitudeLab.text = LanUtil.getValue(100390)+obj.ability;
		growUpLab.text = LanUtil.getValue(100391)+obj.growth;
		lvlLab.text = obj.beast_level+LanUtil.getValue(100660);
		capabilitylab.text = LanUtil.getValue(100392)+obj.beast_force;

		// The tier count is the length of the aptitude list in the growth config, and every tier
		// index k is used directly as an index into nameColor.
		int nameColorCount = (JsonUtil.getMiniObject(growUpData,"aptitude") as List<object>).Count;
		// Walks the tiers from the highest down and stops at the first threshold the ability
		// reaches. Index 0 is never tested, so an ability below aptitude.1 keeps the lowest tier
		// colour set first.
		petNameLab.text = nameColor[0] + obj.beast_name;
		for(int k = nameColorCount - 1; k > 0; k -- ) {
			if(obj.ability >= JsonUtil.getInt(growUpData, "aptitude." + k)) {
				petNameLab.text = nameColor[k] + obj.beast_name;
				break;
			}
		}

		// Each skill cell gets its skill data, the pet level and its position in skill_set,
		// wrapped in a Hashtable for the drag list.
		List<object> allSkillList=new List<object>();
		for(int k=0;k<obj.skill_set.Count;k++){
			Hashtable data=new Hashtable();
			data["listdata"]=obj.skill_set[k];
			data["beastLvl"]=obj.beast_level;
			data["currentIndex"]=k;
			allSkillList.Add(data);
		}

		petsskilldraglist.setListData(allSkillList);

		//技能 星星数据处理
		string name = "petSoulStar";
		for(int i=0;i<8;i++){
			if( i < obj.sky_soul % 8 ){
				skyStarList[i].spriteName = name + (obj.sky_soul / 8 + 1);
			}else{
				skyStarList[i].spriteName = name + (obj.sky_soul / 8 );
			}
			if( i < obj.earth_soul % 8 ){
				landStarList[i].spriteName = name + (obj.earth_soul / 8 + 1);
			}else{
				landStarList[i].spriteName = name + (obj.earth_soul / 8 );
			}
			if( i < obj.life_soul % 8 ){
				lifeStarList[i].spriteName = name + (obj.life_soul / 8 + 1);
			}else{
				lifeStarList[i].spriteName = name + (obj.life_soul / 8 );
			}
			
			skyStarList[i].gameObject.SetActive(true);
			landStarList[i].gameObject.SetActive(true);
			lifeStarList[i].gameObject.SetActive(true);
			
			if( i >= obj.sky_soul){
				skyStarList[i].gameObject.SetActive(false);
			}
			if( i >= obj.earth_soul){
				landStarList[i].gameObject.SetActive(false);
			}
			if( i >= obj.life_soul){
				lifeStarList[i].gameObject.SetActive(false);
			}
		}
		
		skySoulText.gameObject.SetActive(obj.sky_soul > 0 ? false : true);
		landSoulText.gameObject.SetActive(obj.earth_soul > 0 ? false : true);
		lifeSoulText.gameObject.SetActive(obj.life_soul > 0 ? false : true);
		
		gongjiLab.text = obj.attack + "";
		mingzhongLab.text = obj.hit + "";
		baojiLab.text = obj.crit + "";
		
		// Growth bonuses come from the growth config entry keyed by the growth value itself, with
		// indices 0, 1 and 2 matching the three rows.
		gongjiGrowAdd.text = JsonUtil.getInt(growUpData, obj.growth + ".property.0") + "";
		mingzhongGrowAdd.text = JsonUtil.getInt(growUpData, obj.growth + ".property.1") + "";
		baojiGrowAdd.text = JsonUtil.getInt(growUpData, obj.growth + ".property.2") + "";
		
		// The soul bonus labels take sky_value, life_value and earth_value in that order, not the
		// order of the star rows.
		gongjiSoulAdd.text = (obj.sky_value ) + "";
		mingzhongSoulAdd.text = obj.life_value + "";
		baojiSoulAdd.text = obj.earth_value + "";

		// The grade entry must exist and hold a currentProperty list of at least eight items; the
		// name lookups fall back to an empty string.
		Dictionary<string, object> currentInfo = (JsonUtil.getMiniObject(m_mountData, obj.mount_grade.ToString()) as Dictionary<string, object>);
		m_lvlLab.text = JsonUtil.getString(currentInfo, "name") ?? "" ;
		m_nameLab.text = JsonUtil.getString(m_mountData, obj.mount_shape + ".name") ?? "" ;

		List<object> arr = currentInfo["currentProperty"] as List<object>;
		
		// Speed is shown as a percentage, and the other seven values are shown as plain numbers
		// after their labels.
		m_speedLab.text = LanUtil.getValue(104901) + arr[0] + "%";
		m_liftValueLab.text = LanUtil.getValue(104902) + arr[1];
		m_attackLab.text = LanUtil.getValue(104903) + arr[2];
		m_defenseLab.text = LanUtil.getValue(104904) + arr[3];
		m_critLab.text = LanUtil.getValue(104905) + arr[4];
		m_tenacityLab.text = LanUtil.getValue(104906) + arr[5];
		m_hitLab.text = LanUtil.getValue(104907) + arr[6];
		m_dodgeLab.text = LanUtil.getValue(104908) + arr[7];

		// The model name is stored before the load starts, because loadPetComplete loads the asset
		// by petModelName from the returned bundle.
		if(petModelName == JsonUtil.getString(petData, obj.beast_sort + ".modelID")) {
			petModel.GetComponent<Animator>().SetInteger("action", 0);
		}else{
			petModelName= JsonUtil.getString(petData, obj.beast_sort + ".modelID");
			LoadManager.getInstance().LoadSceneUnity3d( UrlManager.ModelPath(petModelName,"mounts"),loadPetComplete,null,null,null,2);
		}
		// The mount model name is the mount shape as a string. The same string is used as the key
		// into the mount config in loadMountComplete.
		if(mountModelName == obj.mount_shape + ""){
			mountModel.GetComponent<Animator>().SetInteger("action",0);
		}else{
			mountModelName = obj.mount_shape + "";
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(mountModelName,"mounts"),loadMountComplete,null,null,null,2);
		}
	}

	/// <summary>
	/// Runs when the pet model bundle arrives. It destroys any previous instance and instantiates
	/// the new one under this panel at a fixed spot in front of the UI (z = -100). It then queues
	/// one effect load per configured attach point and finally unloads the bundle.
	/// </summary>
	private void loadPetComplete(LoadParam param)
	{
		if(petModel!=null){
			Destroy(petModel);
		}

		petModel = GameObject.Instantiate( param.assetbundle.Load(petModelName, typeof(GameObject)),transform.localPosition,Quaternion.identity) as GameObject;
		petModel.transform.parent = gameObject.transform;
	    petModel.transform.localScale = new Vector3(1,1,1);
		petModel.transform.localPosition= new Vector3(69, -315, -100);
		petModel.transform.eulerAngles = new Vector3(0, -180,0);
		//解决特殊宠物不在容器里的问题
		if(petModelName == "70000003"){
			petModel.transform.eulerAngles = new Vector3(0,-180,0);
			petModel.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
		}
		if(petModelName == "70000005"){
			petModel.transform.eulerAngles = new Vector3(0,180,0);
			petModel.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
		if(petModelName == "70000004"){
			petModel.transform.eulerAngles = new Vector3(0,-180,0);
			petModel.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
		if(petModelName == "70000002"){
			petModel.transform.eulerAngles = new Vector3(0,150,0);
			petModel.transform.localScale = new Vector3(1.6f,1.6f,1.6f);
		}
		if(petModelName == "70000001"){
			petModel.transform.eulerAngles = new Vector3(0,120,0);
			petModel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		}
		if(petModelName == "70000006"){
			petModel.transform.eulerAngles = new Vector3(10,180,0);
			petModel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		}

		// Each petPoint entry is a two-item list of [attach point, effect name]. Entries with an
		// empty name are skipped, and the rest load "GUI_" + name, carrying both values through
		// customParam.
		List<object> petEffects = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(),petModelName + ".petPoint") as List<object>;
		if(petEffects != null)
		{
			int count = petEffects.Count;
			for (int i = 0; i < count; i++) {
				List<object> effectInfo = petEffects[i] as List<object>;
				string effectName = effectInfo[1].ToString();
				if(effectName != "")
				{
					Dictionary<string,string>  customParam = new Dictionary<string, string>();
					customParam["effectName"] = "GUI_" + effectName;
					customParam["effectPoint"] = effectInfo[0].ToString();
					
					string url = UrlManager.ModelPath(customParam["effectName"],"mounts/effects");
					LoadManager.getInstance().LoadSceneUnity3d(url, loadPetEffectComplete,customParam,null,null,2);
				}
			}
		}

		LoadManager.getInstance().removeResource(param.url);
	}
	
	/// <summary>
	/// Attaches one pet effect at zero local offset, rotation and unit scale under the pet's attach
	/// bone. Point "rootLayer" maps to the "root/" node; if no node is found, it only logs and
	/// instantiates nothing.
	/// </summary>
	private void loadPetEffectComplete(LoadParam param)
	{
		Dictionary<string,string> customParam = param.customParam as Dictionary<string,string>;
		string effectPoint = customParam["effectPoint"];
		string effectName = customParam["effectName"];

		Transform point = petModel.transform.FindChild("root/root_renwu/" + effectPoint);
		if(effectPoint == "rootLayer")
		{
			point = petModel.transform.FindChild("root/");
		}
		if (point == null) {
			Debug.Log("找不到挂点root/root_renwu/" + effectPoint);
		} else {
			GameObject go=null;
			go = GameObject.Instantiate( param.assetbundle.Load(effectName, typeof(GameObject))) as GameObject;
			go.transform.parent = point;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
			EffectUitl.resetShader(go.transform);
		}
	}
	/// <summary>
	/// Works like loadPetComplete for the mount, but here the bundle is unloaded right after
	/// instantiation and the transform comes from config.
	/// </summary>
	public void loadMountComplete(LoadParam param)
	{
		if(mountModel!=null){
			Destroy(mountModel);
		}
		
		mountModel = GameObject.Instantiate( param.assetbundle.Load(mountModelName, 
            typeof(GameObject)), transform.localPosition, Quaternion.identity) as GameObject;
		mountModel.transform.parent=gameObject.transform;
		mountModel.transform.localScale = new Vector3(1,1,1);
		mountModel.transform.localPosition= new Vector3(727.0f, -326f,-300);
		mountModel.transform.eulerAngles = new Vector3(0,-150,0);
		LoadManager.getInstance().removeResource(param.url);

		float angleX = JsonUtil.getFloat(MountEvolutionConfig.getConfig(),mountModelName + ".angleX");
		float angleY = JsonUtil.getFloat(MountEvolutionConfig.getConfig(),mountModelName + ".angleY");
		float angleZ = JsonUtil.getFloat(MountEvolutionConfig.getConfig(),mountModelName + ".angleZ");
		
		float scaleX = JsonUtil.getFloat(MountEvolutionConfig.getConfig(),mountModelName + ".scaleX");
		float scaleY = JsonUtil.getFloat(MountEvolutionConfig.getConfig(),mountModelName + ".scaleY");
		float scaleZ = JsonUtil.getFloat(MountEvolutionConfig.getConfig(),mountModelName + ".scaleZ");



		
		// The config angles replace the -150 default rotation set above, so a mount with no angle
		// entries ends up with whatever JsonUtil.getFloat returns for missing keys.
		mountModel.transform.localEulerAngles = new Vector3(angleX, angleY, angleZ);

		// Config scale is shrunk by a factor of 0.8, so a configured scale of 1.5 gives 1.2.
		mountModel.transform.localScale = new Vector3(scaleX*0.8f, scaleY*0.8f, scaleZ*0.8f);

		//坐骑更换 获得显示特效--------
		List<object> mountEffects = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(),
			mountModelName + ".mountPoint") as List<object>;

		if(mountEffects != null)
		{
			int count = mountEffects.Count;
			for (int i = 0; i < count; i++) {
				List<object> effectInfo = mountEffects[i] as List<object>;
				string effectName = effectInfo[1].ToString();
				if(effectName != "")
				{
					Dictionary<string,string>  customParam = new Dictionary<string, string>();
					// Mount effects use the "GUI_ZQ_" prefix, and the same name is used both for
					// the bundle path and for the asset loaded from it in loadEffectComplete.
					customParam["effectName"] = string.Format("GUI_ZQ_{0}",effectName);
					customParam["effectPoint"] = effectInfo[0].ToString();

					string url = UrlManager.ModelPath(string.Format("GUI_ZQ_{0}",effectName),"mounts/effects");
					LoadManager.getInstance().LoadSceneUnity3d(url, loadEffectComplete,customParam,null,null,2);
				}
			}
		}
	}

	/// <summary>
	/// Chooses the mount attach node: an empty point means the model root, "rootLayer" means
	/// root_renwu itself, and any other value is a child of root_renwu. If the node is missing, it
	/// only logs; otherwise the instance is named after the effect and its shader is reset.
	/// </summary>
	private void loadEffectComplete(LoadParam param)
	{
		Dictionary<string,string> customParam = param.customParam as Dictionary<string,string>;

		string effectPoint = customParam["effectPoint"];
		string effectName = customParam["effectName"];

		Transform point;

		if (effectPoint == "") {
			point = mountModel.transform;
		}else if( effectPoint == "rootLayer")
		{
			point = mountModel.transform.Find("root_renwu/");
		}
		else {
			point = mountModel.transform.Find("root_renwu/" + effectPoint);
		}

		if (point == null) {
			Debug.Log("找到不坐骑特效挂点：" + effectPoint);
		} else {
			GameObject go = GameObject.Instantiate( param.assetbundle.Load(effectName, typeof(GameObject))) as GameObject;
			go.name = effectName;
			go.transform.parent = point;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = new Quaternion(0,0,0,0);
			EffectUitl.resetShader(go.transform);
		}
	}
	/// <summary>
	/// Always reports the tab as created, whether or not Start has run yet.
	/// </summary>
	public bool isCreated(){
		return true;
	}
	
	public string  getTitle()
	{
		return LanUtil.getValue(100904);
	}
	
	/// <summary>
	/// A fixed identifier that matches the GameObject name set in Start.
	/// </summary>
	public string  getEnglishTitle()
	{
		return "OtherCutePanel";
	}
}
