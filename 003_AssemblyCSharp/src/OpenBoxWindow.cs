/*
 * Drives a lottery-style draw window: it builds NGUI widgets, loads an atlas and effect bundles,
 * sends draw and rank requests as AppFacade notifications, and redraws itself from the shared
 * OpenBoxData singleton. OnStart registers the mediator, starts the asset loads and calls initUI,
 * which asks for panel and rank data; the public set methods then refresh the view from
 * OpenBoxData or from the data they are given. A draw locks isCanClick until a roll coroutine, a
 * delayed setEnable or an empty result unlocks it. The static activity_id picks which effect
 * model, remembered checkbox choice and rank type are used. destroy undoes the timers, invokes,
 * model fields, objects and loaded resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class OpenBoxWindow : Window
{
	/// <summary>
	/// Created in the constructor, registered in OnStart and removed by the name "OpenBoxMediator"
	/// in destroy.
	/// </summary>
	public OpenBoxMediator mediaor;

	private CheckBox checkBox10;
	private CheckBox checkBox50;
	private Button descBtn;
	private Button freeBtn;
	private Button goldBtn;
	private UISprite leftKuangBg1;
	private UISprite leftBg1;
	private UISprite leftKuangBg2;
	private UISprite leftBg2;
	private UISprite rightKuangBg1;
	private UISprite rightKuangBg2;
	private UISprite rightBg2;
	private UISprite centerTitleBg;
	private UISprite titleBg;
	private UISprite centerBg;
	private UISprite rewardIconBg;
	private UISprite rewardTitleBg;
	private UISprite leftLineSp1;
	private UISprite leftLineSp2;
	private UISprite rightLineSp1;
	private UISprite rightLineSp2;
	private UISprite moneySp1;
	private UISprite moneySp2;
	private UILabel leftTitleTxt1;
	private UILabel leftTitleTxt2;
	private UILabel stateTxt;
	private UILabel leftTitleTxt3;
	private UILabel activeTimeTxt;
	private UILabel freeTxt;
	private UILabel rankTxt;
	private UILabel scoreTxt;
	private UILabel useMoneyTxt;
	private UILabel joinTxt;
	private UILabel leftTimeTxt;
	private UILabel moneyTxt;
	private DragList dragList;
	private GameObject weaponEffectGo;
	private GameObject weaponEffectGo2;
	private GameObject clickEffectGo;
	private GameObject clickEffectGo2;
	private GameObject rollEffect;
	private UIAtlas openBoxAtlas;
	/// <summary>
	/// Decorative sprites from initUI and initSprite; they are kept only so destroy can dispose of
	/// them in one call.
	/// </summary>
	private List<UISprite> spriteList = new List<UISprite> ();
	/// <summary>
	/// Prize pool value last drawn by setPoolMoney; setPanelData compares against it so the digit
	/// sprites are rebuilt only when the pool changes, or every time while it is 0.
	/// </summary>
	private int preGOldCount;
	/// <summary>
	/// Digit sprites of the prize pool, rebuilt on each setPoolMoney call.
	/// </summary>
	private List<UISprite> goldSpList = new List<UISprite> ();
	/// <summary>
	/// LockImage components of the ring items; they pair index for index with rewardList, which
	/// holds their GameObjects, and both are disposed together.
	/// </summary>
	private List<LockImage> goodsList = new List<LockImage> ();
	/// <summary>
	/// Digit and colon sprites of the activity countdown, rebuilt on every setTime call.
	/// </summary>
	private List<UISprite> timeSpList = new List<UISprite> ();
	/// <summary>
	/// The 12 ring slots, clockwise from the top-left: three across the top, three down the right,
	/// three back along the bottom and three up the left. Item i sits at slot i, and the roll
	/// coroutines step through them by index modulo 12.
	/// </summary>
	private List<Vector3> goodsPos = new List<Vector3> {
		new Vector3 (380, -44, 0),
		new Vector3 (480, -44, 0),
		new Vector3 (580, -44, 0),
		new Vector3 (640, -130, 0),
		new Vector3 (640, -235, 0),
		new Vector3 (640, -340, 0),
		new Vector3 (580, -430, 0),
		new Vector3 (480, -430, 0),
		new Vector3 (380, -430, 0),
		new Vector3 (310, -340, 0),
		new Vector3 (310, -235, 0),
		new Vector3 (310, -130, 0)
	};
	/// <summary>
	/// Draw lock. It is cleared when a request is sent and set again by roll, roll2, setEnable, or
	/// by setGetBox and setAwardPanel when there is nothing to animate.
	/// </summary>
	private bool isCanClick = true;
	/// <summary>
	/// Slot where the previous roll stopped, so the next roll starts there. Only roll updates it.
	/// </summary>
	private int lastIndex = 0;
	private List<GameObject> rewardList = new List<GameObject>();
	/// <summary>
	/// Rank type of the last non-empty rank list, used by setRankDatas to decide whether an empty
	/// list should clear the view.
	/// </summary>
	private int type;
	/// <summary>
	/// True when the next gold draw is a single draw. setPanelData leaves moneyTxt unchanged in
	/// multi-draw mode so the checkbox total stays visible.
	/// </summary>
	private bool isSingleDraws = true;
	/// <summary>
	/// Used in place of the model's per_gold by the checkbox handlers when the model reports 0 or
	/// less.
	/// </summary>
	private int per_gold = 20; // 每次抽取的元宝数
	/// <summary>
	/// Static, so the chosen multi-draw option outlives the window and initUI can restore it; one
	/// field is kept for activity 100000022 and the other for every other activity.
	/// </summary>
	private static CheckItem checkItemShenZhuang = CheckItem.CheckNone;
	private static CheckItem checkItemShenShou = CheckItem.CheckNone;

	private enum CheckItem
	{
		CheckNone = 0,
		Check10 = 1,
		Check50 = 2
	}
	/// <summary>
	/// isScale is turned off here, before OnStart runs.
	/// </summary>
	public OpenBoxWindow (){
		mediaor = new OpenBoxMediator (this);
		isScale = false;
	}
	/// <summary>
	/// Static and public, so every instance shares it; it chooses the effect bundle, the remembered
	/// checkbox field and the rank type.
	/// </summary>
	public static int activity_id = 100000022;

	/// <summary>
	/// initUI runs after the loads are queued, but the atlas sprites only appear when
	/// loadAtlasSuccess calls initSprite, so widgets from initUI and from initSprite can be built
	/// at different times.
	/// </summary>
	protected override void OnStart(){
		gameObject.name = "OPENBOX";
		AppFacade.getInstance ().RegisterMediator (mediaor);
		setSize (960, 540);
		StartCoroutine (loadAtlas ());
		initUI ();
	}

	protected override void OnLaterStart ()
	{
		base.OnLaterStart ();
		btnClose.setLocation (950, -16, -10);
	}

	/// <summary>
	/// The x and y arguments are ignored and recomputed from the window size. With the 960×540 set
	/// in OnStart this gives (-480, 270), so the window, its eo object and its frame are offset by
	/// half the size from the parent origin.
	/// </summary>
	public override void setLocation (float x, float y, float z = -10f)
	{
		x = -w / 2;
		y = h / 2;
		transform.localPosition = new Vector3 (x, y, z);
		if (eo != null) {
			eo.transform.localPosition = new Vector3 (x, y, z);
		}
		if (frameGo != null) {
			frameGo.transform.localPosition = new Vector3 (x, y, -2f);
		}
	}

	/// <summary>
	/// Builds the atlas-independent widgets: frames, labels, checkboxes, buttons, money icons and
	/// the rank list. It finishes by requesting panel data and the first rank page. The label texts
	/// here are placeholders until setPanelData formats them.
	/// </summary>
	protected void initUI(){
		leftKuangBg1 = UICreate.createUISprite (gameObject, "defaultBaseboard2", 140, -126, null, null, 0);
		leftKuangBg1.SetDimensions (230, 166);
		leftKuangBg1.depth = 1;
		leftKuangBg1.name = "leftKuangBg1";
		spriteList.Add (leftKuangBg1);

		leftKuangBg2 = UICreate.createUISprite (gameObject, "defaultBaseboard2", 140, -315, null, null, 0);
		leftKuangBg2.SetDimensions (230, 200);
		leftKuangBg2.depth = 1;
		leftKuangBg2.name = "leftKuangBg2";
		spriteList.Add (leftKuangBg2);

		rightKuangBg1 = UICreate.createUISprite (gameObject, "defaultBaseboard2", 820, -165, null, null, 0);
		rightKuangBg1.SetDimensions (240, 92);
		rightKuangBg1.depth = 1;
		rightKuangBg1.name = "rightKuangBg1";
		spriteList.Add (rightKuangBg1);

		rightKuangBg2 = UICreate.createUISprite (gameObject, "defaultBaseboard2", 820, -315, null, null, 0);
		rightKuangBg2.SetDimensions (240, 200);
		rightKuangBg2.depth = 1;
		rightKuangBg2.name = "rightKuangBg2";
		spriteList.Add (rightKuangBg2);


		leftBg1 = UICreate.createUISprite (gameObject, "defaultBaseboard9", 140, -126, null, null, 0);
		leftBg1.type = UISprite.Type.Sliced;
		leftBg1.SetDimensions (220, 158);
		leftBg1.depth = 2;
		leftBg1.name = "leftBg1";
		spriteList.Add (leftBg1);

		leftBg2 = UICreate.createUISprite (gameObject, "defaultBaseboard9", 140, -315, null, null, 0);
		leftBg2.type = UISprite.Type.Sliced;
		leftBg2.SetDimensions (220, 190);
		leftBg2.depth = 2;
		leftBg2.name = "leftBg2";
		spriteList.Add (leftBg2);

		rightBg2 = UICreate.createUISprite (gameObject, "defaultBaseboard9", 820, -315, null, null, 0);
		rightBg2.type = UISprite.Type.Sliced;
		rightBg2.SetDimensions (232, 192);
		rightBg2.depth = 2;
		rightBg2.name = "rightBg2";
		spriteList.Add (rightBg2);

		leftTitleTxt1 = UICreate.createColorLabel (gameObject, LanUtil.getValue ("104702"), 94, -62, 100, 30, 20);//"这是一段活动说明"
		leftTitleTxt1.fontSize = 20;
		leftTitleTxt1.depth = 2;
		leftTitleTxt1.name = "leftTitleTxt1";

		leftTitleTxt2 = UICreate.createColorLabel (gameObject, LanUtil.getValue ("104703"), 40, -150, 100, 30, 20);//"活动状态:"
		leftTitleTxt2.fontSize = 20;
		leftTitleTxt2.depth = 2;
		leftTitleTxt2.name = "leftTitleTxt2";

		stateTxt = UICreate.createBlackLabel (gameObject, LanUtil.getValue ("104717"), 186, -150, 100, 30, 20);//"活动未开启"
		stateTxt.fontSize = 19;
		stateTxt.depth = 2;
		stateTxt.gameObject.SetActive(false);
		stateTxt.name = "stateTxt";

		leftTitleTxt3 = UICreate.createColorLabel (gameObject, LanUtil.getValue ("104705"), 80, -240, 100, 30, 20);//"活动时间段:"
		leftTitleTxt3.fontSize = 20;
		leftTitleTxt3.depth = 2;
		leftTitleTxt3.name = "leftTitleTxt3";

		activeTimeTxt = UICreate.createBlackLabel (gameObject, LanUtil.getValue ("104704"), 60, -100, 100, 30, 20);//"1月1日16:00-4月2日12:00"
		activeTimeTxt.fontSize = 19;
		activeTimeTxt.SetDimensions(200, 60);
		activeTimeTxt.depth = 2;
		activeTimeTxt.spacingY = 4;
		activeTimeTxt.overflowMethod = UILabel.Overflow.ClampContent;
		activeTimeTxt.name = "activeTimeTxt";

		freeTxt = UICreate.createLabel (gameObject, LanUtil.getValue ("104706"), 720, -234, 100, 30, 20);//"每天可免费占卜"
		freeTxt.overflowMethod = UILabel.Overflow.ClampContent;
		freeTxt.pivot = UIWidget.Pivot.TopLeft;
		freeTxt.effectStyle = UILabel.Effect.None;
		freeTxt.alignment = NGUIText.Alignment.Left;
		freeTxt.SetDimensions (210, 60);
		freeTxt.fontSize = 20;
		freeTxt.depth = 2;
		freeTxt.spacingY = 6;
		freeTxt.name = "freeTxt";

		rankTxt = UICreate.createBlackLabel (gameObject, LanUtil.getValue ("104707"), 720, -308, 190, 30, 20);//"我的占卜名次：1"
		rankTxt.fontSize = 20;
		rankTxt.depth = 2;
		rankTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
		rankTxt.name = "rankTxt";

		scoreTxt = UICreate.createBlackLabel (gameObject, LanUtil.getValue ("104708"), 720, -336, 190, 30, 20);//"我的占卜积分：1"
		scoreTxt.fontSize = 20;
		scoreTxt.depth = 2;
		scoreTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
		scoreTxt.name = "scoreTxt";

		useMoneyTxt = UICreate.createBlackLabel (gameObject, LanUtil.getValue ("104709"), 720, -364, 190, 30, 20);//"元宝消耗：0"
		useMoneyTxt.fontSize = 20;
		useMoneyTxt.depth = 2;
		useMoneyTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
		useMoneyTxt.name = "useMoneyTxt";

		joinTxt = UICreate.createLabel (gameObject, LanUtil.getValue ("104710"), 720, -396, 190, 30, 20);//"充值或提升战力均可
		joinTxt.pivot = UIWidget.Pivot.TopLeft;
		joinTxt.effectStyle = UILabel.Effect.None;
		joinTxt.alignment = NGUIText.Alignment.Left;
		joinTxt.fontSize = 18;
		joinTxt.depth = 2;
		joinTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
		joinTxt.name = "joinTxt";

		leftTimeTxt = UICreate.createBlackLabel (gameObject, LanUtil.getValue ("104711"), 750, -510, 190, 30, 20);//"剩余时间:00:21:32"
		leftTimeTxt.fontSize = 20;
		leftTimeTxt.depth = 2;
		leftTimeTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
		leftTimeTxt.pivot = UIWidget.Pivot.Center;
		leftTimeTxt.name = "leftTimeTxt";
		leftTimeTxt.transform.localPosition = new Vector3(750,-510,0);

		moneyTxt = UICreate.createLabel (gameObject, "[044D83]999[-]", 860, -510, 190, 30, 20);
		moneyTxt.pivot = UIWidget.Pivot.TopLeft;
		moneyTxt.effectStyle = UILabel.Effect.None;
		moneyTxt.alignment = NGUIText.Alignment.Left;
		moneyTxt.fontSize = 20;
		moneyTxt.depth = 2;
		moneyTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
		moneyTxt.name = "moneyTxt";

		// 每次元宝占卜选项
		checkBox10 = UICreate.createCheckBox(gameObject, String.Format(LanUtil.getValue(107553), 10), 710, -430);
		checkBox10.name = "checkBox10";
		checkBox10.onStateChange = OnCheckBox10StateChange;
		
		checkBox50 = UICreate.createCheckBox(gameObject, String.Format(LanUtil.getValue(107553), 50), 835, -430);
		checkBox50.name = "checkBox50";
		checkBox50.onStateChange = OnCheckBox50StateChange;
		// Restores the checkbox choice remembered in the static field for the current activity. A
		// remembered CheckNone means the next gold draw is single.
		if(activity_id == 100000022){
			checkBox10.Selected = (checkItemShenZhuang == CheckItem.Check10) ? true : false;
			checkBox50.Selected = (checkItemShenZhuang == CheckItem.Check50) ? true : false;
			this.isSingleDraws = checkItemShenZhuang == CheckItem.CheckNone ? true : false;
		}else{
			checkBox10.Selected = (checkItemShenShou == CheckItem.Check10) ? true : false;
			checkBox50.Selected = (checkItemShenShou == CheckItem.Check50) ? true : false;
			this.isSingleDraws = checkItemShenShou == CheckItem.CheckNone ? true : false;
		}

		freeBtn = UICreate.createButton(gameObject,LanUtil.getValue("104713"),750,-470,98,46,20);//"免费占卜"
		freeBtn.name = "freeBtn";
		freeBtn.onClick = freeClickHandler;

		goldBtn = UICreate.createButton(gameObject,LanUtil.getValue("104714"),890,-470,98,46,20);//"占卜"
		goldBtn.name = "goldBtn";
		goldBtn.onClick = goldClickHandler;

		moneySp1 = UICreate.createMoneyIcon (gameObject, 3, 740, -190, -0.01f);
		moneySp1.depth = 1;
		moneySp1.name = "moneySp1";
		spriteList.Add (moneySp1);

		moneySp2 = UICreate.createMoneyIcon (gameObject, 3, 850, -510, -0.01f);
		moneySp2.depth = 1;
		moneySp2.name = "moneySp2";
		spriteList.Add (moneySp2);

		// Horizontal rank list. When the end is reached it calls newDataCallBack, which asks for
		// the next page with isFirstTime 1.
		dragList = new DragList (content, new Vector4(0,-58,220,140), DragList.Horizontal,"dragList");
		dragList.setCell<OpenBoxCellList>(27, 220, 1, 1, 0);
		dragList.setLocation (138, -230, 0);
		dragList.setBarVisible (false);
		dragList.isNeedToLoadNextData = true;
		dragList.autoRefreshNextPageCallBack = newDataCallBack;
		int depth = getParentDepth () + 1;
		dragList.depth = depth;


		// The initial rank request passes 0, which setRankDatas later sees as dataType 0 and
		// treats as a full reset.
		requestPanelData ();
		requestRankData (0);//请求排名数据
	}

	/// <summary>
	/// Only queues the loads and yields once. Each asset arrives later through its callback, so no
	/// code may assume the effect objects exist just after OnStart.
	/// </summary>
	private IEnumerator loadAtlas(){
		LoadManager.getInstance ().LoadModuleResource (UrlManager.ModuleAtlasPath ("openbox", "", "uiatlas").Replace ("?", ""), loadAtlasSuccess, null, null, null, 2);
		if(activity_id == 100000022){
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_shenZhuang_wpMove", "effects"), weaponEffecHandler, null, null, null, 2);
		}else{
			LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("70000018", "mounts"), weaponEffecHandler, null, null, null, 2);
		}
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_shenZhuang_smoke", "effects"), weaponEffecHandler2, null, null, null, 2);
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_xingYun", "effects"), loadEffectsCompleted, null, null, null, 2);
		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_zhanbu_select", "effects"), loadOwnEffectsCompleted, null, null, null, 2);
		yield return 0;
	}

	/// <summary>
	/// The descriptive button and the atlas sprites need openBoxAtlas, so initSprite is called only
	/// from here.
	/// </summary>
	private void loadAtlasSuccess(LoadParam param){
		openBoxAtlas = param.uiatlas;
		initSprite ();
	}

	/// <summary>
	/// The roll marker is created hidden; roll and roll2 show it while they step around the ring.
	/// </summary>
	private void loadEffectsCompleted(LoadParam param){
		rollEffect = (GameObject)Instantiate (param.assetbundle.Load ("GUI_xingYun",typeof(GameObject)));
		rollEffect.transform.parent = this.gameObject.transform;
		rollEffect.transform.localScale = Vector3.one;
		rollEffect.transform.localPosition = new Vector3(460,-260,-100);
		rollEffect.transform.localEulerAngles = Vector3.zero;
		rollEffect.SetActive (false);
		EffectUitl.resetShader (rollEffect.transform);
		
		LoadManager.getInstance ().removeResource (param.url);
	}

	/// <summary>
	/// This becomes clickEffectGo, the selection marker shown where a roll stops. It starts hidden.
	/// </summary>
	private void loadOwnEffectsCompleted(LoadParam param){
		clickEffectGo = (GameObject)Instantiate (param.assetbundle.Load ("GUI_zhanbu_select",typeof(GameObject)));
		clickEffectGo.transform.parent = this.gameObject.transform;
		clickEffectGo.transform.localScale = Vector3.one;
		clickEffectGo.transform.localPosition = new Vector3(460,-260,-100);
		clickEffectGo.transform.localEulerAngles = Vector3.zero;
		clickEffectGo.SetActive (false);
		EffectUitl.resetShader (clickEffectGo.transform);
		
		LoadManager.getInstance ().removeResource (param.url);
	}

	/// <summary>
	/// Any previous instance is destroyed first, so a repeated load does not leave two copies. The
	/// asset name must match the bundle that loadAtlas chose for the same activity_id.
	/// </summary>
	private void weaponEffecHandler(LoadParam param){
		if (weaponEffectGo != null) {
			Destroy(weaponEffectGo);
			weaponEffectGo = null;
		}
		if (activity_id == 100000022) {
			weaponEffectGo = (GameObject)Instantiate (param.assetbundle.Load ("GUI_shenZhuang_wpMove", typeof(GameObject)));
			weaponEffectGo.transform.parent = this.gameObject.transform;
			weaponEffectGo.transform.localScale = Vector3.one;
			weaponEffectGo.transform.localPosition = new Vector3(460,-260,-100);
			weaponEffectGo.transform.localEulerAngles = Vector3.zero;
		} else {
			// The other activities use a model scaled by 100, turned 120 degrees on Y, placed
			// lower on the panel and looping the "wait" animation at 0.8 speed.
			weaponEffectGo = (GameObject)Instantiate (param.assetbundle.Load ("70000018", typeof(GameObject)), transform.localPosition, Quaternion.identity);
			weaponEffectGo.transform.parent = this.gameObject.transform;
			weaponEffectGo.transform.localScale = new Vector3(100,100,100);
			weaponEffectGo.transform.localPosition = new Vector3(470,-365,-40);
			weaponEffectGo.transform.eulerAngles = new Vector3(0,120,0);
			weaponEffectGo.animation.Play("wait");
			weaponEffectGo.animation["wait"].speed = 0.8f;
		}
		EffectUitl.resetShader (weaponEffectGo.transform);
		
		LoadManager.getInstance ().removeResource (param.url);
	}
	
	private void weaponEffecHandler2(LoadParam param){
		if (weaponEffectGo2 != null) {
			Destroy(weaponEffectGo2);
			weaponEffectGo2 = null;
		}
		weaponEffectGo2 = (GameObject)Instantiate (param.assetbundle.Load ("GUI_shenZhuang_smoke",typeof(GameObject)));
		weaponEffectGo2.transform.parent = this.gameObject.transform;
		weaponEffectGo2.transform.localScale = Vector3.one;
		weaponEffectGo2.transform.localPosition = new Vector3(480,-360,-100);
		weaponEffectGo2.transform.localEulerAngles = Vector3.zero;
		EffectUitl.resetShader (weaponEffectGo2.transform);
		
		LoadManager.getInstance ().removeResource (param.url);
	}

	/// <summary>
	/// Replaces clickEffectGo with a hidden instance that has an OpenBoxFly component. It then
	/// chains the load of the boom effect, so clickEffectHandler2 always runs after this handler.
	/// </summary>
	private void clickEffectHandler(LoadParam param){
		if (clickEffectGo != null) {
			Destroy(clickEffectGo);
			clickEffectGo = null;
		}
		clickEffectGo = (GameObject)Instantiate (param.assetbundle.Load ("GUI_shenzhuang_choujiang",typeof(GameObject)));
		clickEffectGo.transform.parent = this.gameObject.transform;
		clickEffectGo.AddComponent<OpenBoxFly>();
		clickEffectGo.SetActive (false);
		clickEffectGo.transform.localScale = Vector3.one;
		clickEffectGo.transform.localPosition = new Vector3(480,-280,-100);
		clickEffectGo.transform.localEulerAngles = Vector3.zero;
		EffectUitl.resetShader (clickEffectGo.transform);
		
		LoadManager.getInstance ().removeResource (param.url);

		LoadManager.getInstance ().LoadSceneUnity3d (UrlManager.ModelPath ("GUI_shenZhuang_boom", "effects"), clickEffectHandler2, null, null, null, 2);
	}
	
	private void clickEffectHandler2(LoadParam param){
		if (clickEffectGo2 != null) {
			Destroy(clickEffectGo2);
			clickEffectGo2 = null;
		}
		clickEffectGo2 = (GameObject)Instantiate (param.assetbundle.Load ("GUI_shenZhuang_boom",typeof(GameObject)));
		clickEffectGo2.transform.parent = this.gameObject.transform;
		clickEffectGo2.SetActive (false);
		clickEffectGo2.transform.localScale = Vector3.one;
		clickEffectGo2.transform.localPosition = Vector3.zero;
		clickEffectGo2.transform.localEulerAngles = Vector3.zero;
		EffectUitl.resetShader (clickEffectGo2.transform);
		
		LoadManager.getInstance ().removeResource (param.url);

		// A click_type other than -1 means a draw result is already pending, so the fly-to-slot
		// animation starts as soon as its last effect exists.
		if (OpenBoxData.getInstance().click_type != -1) {
			playEffect ();
		}
	}

	/// <summary>
	/// Needs openBoxAtlas, so it runs only after the atlas has loaded. descBtn is placed under
	/// content, while the other sprites go under gameObject.
	/// </summary>
	private void initSprite(){

		descBtn = UICreate.createButton (content, "", 80, -430, 100, 71, 20);
		descBtn.styleName = "openboxBtn";
		descBtn.atlas = openBoxAtlas;
		descBtn.name = "descBtn";
		descBtn.effectStyle (UILabel.Effect.Outline, new Color (0.3764706f, 0.14117648f, 0));
		descBtn.setDepth (1);
		descBtn.onClick = descClickHandler;

		centerTitleBg = UICreate.createUISprite (gameObject, "firstTipTitleBg", 480, -40, null, MyUISettings.atlas, 0);
		centerTitleBg.SetDimensions(289, 30);
		centerTitleBg.depth = 1;
		centerTitleBg.name = "centerTitleBg";
		spriteList.Add (centerTitleBg);

		titleBg = UICreate.createUISprite (gameObject, "txt_title", 480, -30, null, openBoxAtlas, 0);
		titleBg.SetDimensions(130, 33);
		titleBg.depth = 2;
		titleBg.name = "titleBg";
		spriteList.Add (titleBg);

		centerBg = UICreate.createUISprite (gameObject, "bg_goods", 480, -282, null, openBoxAtlas, 0);
		centerBg.SetDimensions(237, 303);
		centerBg.depth = 1;
		centerBg.name = "centerBg";
		spriteList.Add (centerBg);

		rewardIconBg = UICreate.createUISprite (gameObject, "reward_icon", 820, -80, null, openBoxAtlas, 0);
		rewardIconBg.SetDimensions(171, 121);
		rewardIconBg.depth = 2;
		rewardIconBg.name = "rewardIconBg";
		spriteList.Add (rewardIconBg);

		rewardTitleBg = UICreate.createUISprite (gameObject, "txt_money", 820, -154, null, openBoxAtlas, 0);
		rewardTitleBg.SetDimensions(127, 24);
		rewardTitleBg.depth = 2;
		rewardTitleBg.name = "rewardTitleBg";
		spriteList.Add (rewardTitleBg);


		leftLineSp1 = UICreate.createUISprite (gameObject, "cutoffRule2", 140, -128, null, null, 0);
		leftLineSp1.SetDimensions(240, 2);
		leftLineSp1.depth = 2;
		leftLineSp1.name = "leftLineSp1";
		spriteList.Add (leftLineSp1);

		leftLineSp2 = UICreate.createUISprite (gameObject, "cutoffRule2", 140, -262, null, null, 0);
		leftLineSp2.SetDimensions(240, 2);
		leftLineSp2.depth = 2;
		leftLineSp2.name = "leftLineSp2";
		spriteList.Add (leftLineSp2);

		rightLineSp1 = UICreate.createUISprite (gameObject, "cutoffRule2", 826, -290, null, null, 0);
		rightLineSp1.SetDimensions(260, 2);
		rightLineSp1.depth = 2;
		rightLineSp1.name = "rightLineSp1";
		spriteList.Add (rightLineSp1);

		rightLineSp2 = UICreate.createUISprite (gameObject, "cutoffRule2", 826, -380, null, null, 0);
		rightLineSp2.SetDimensions(260, 2);
		rightLineSp2.depth = 2;
		rightLineSp2.name = "rightLineSp2";
		spriteList.Add (rightLineSp2);
	}


	/// <summary>
	/// Rewrites every label from OpenBoxData, restarts both countdown timers, rebuilds the pool
	/// digits when the pool changed, and recreates the ring items. It can be called repeatedly;
	/// each part first removes what the previous call made.
	/// </summary>
	public void setPanelData(){
		OpenBoxData data = OpenBoxData.getInstance ();
		activeTimeTxt.text = string.Format (LanUtil.getValue ("104704"), TimeTransform.GetNoralTime2 (data.begin_tick.ToString ()), TimeTransform.GetNoralTime2 (data.end_tick.ToString ()));
		stateTxt.gameObject.SetActive (data.state == 0);
		// A rank of 0 shows the text from key 105310 instead of a number.
		if (data.rank != 0) {
			rankTxt.text = string.Format (LanUtil.getValue ("104707"), data.rank.ToString ());
		} else {
			rankTxt.text = string.Format (LanUtil.getValue ("104707"), LanUtil.getValue ("105310"));
		}
		scoreTxt.text = string.Format (LanUtil.getValue ("104708"), data.score.ToString ());
		useMoneyTxt.text = string.Format (LanUtil.getValue ("104709"), data.used_gold.ToString ());
		joinTxt.text = string.Format (LanUtil.getValue ("104710"), data.attend_score.ToString ());

		// When per_gold is 0 or less, moneyTxt and freeTxt show fixed texts in both modes. In
		// multi-draw mode with a positive per_gold, moneyTxt is left holding the checkbox total.
		if (isSingleDraws) {
			if (data.per_gold > 0) {
				moneyTxt.text = string.Format ("[044D83]{0}[-]", data.per_gold.ToString ());
				freeTxt.text = string.Format (LanUtil.getValue ("104706"), data.gold_times.ToString ());
			} else {
				moneyTxt.text = string.Format ("[044D83]{0}[-]", LanUtil.getValue ("104712"));
				freeTxt.text = LanUtil.getValue ("104718");
			}
		} else {
			if (data.per_gold > 0) {
				freeTxt.text = string.Format (LanUtil.getValue ("104706"), data.gold_times.ToString ());
			} else {
				moneyTxt.text = string.Format ("[044D83]{0}[-]", LanUtil.getValue ("104712"));
				freeTxt.text = LanUtil.getValue ("104718");
			}
		}

		freeTxt.transform.localPosition = new Vector3(720,-234,0);
		
		// Removing before adding keeps repeated setPanelData calls from registering frameHandler
		// twice. The direct call draws at once but also consumes one tick of left_free_tick.
		FrameTimerManager.getTimer ("default").remove (frameHandler);
		FrameTimerManager.getTimer ("default").add (1, 0, frameHandler);
		frameHandler ();

		//控制奖池金额
		if (preGOldCount == 0 || preGOldCount != data.prize_pool) {
			preGOldCount = data.prize_pool;
			setPoolMoney();
		}
		initGoods ();

		FrameTimerManager.getTimer ("default").remove (setTime);
		FrameTimerManager.getTimer ("default").add (1, 0, setTime);
		setTime ();
	}
	

	private void requestPanelData(){
		AppFacade.getInstance ().SendNotification ("S_OPENBOX_INFO", activity_id);

		AppFacade.getInstance ().SendNotification ("S_OPENBOX_RANK_S");
	}

	/// <summary>
	/// A click_type other than -1 means the result has a slot to roll to. Otherwise the lock is
	/// simply released.
	/// </summary>
	public void setGetBox(){
		if (OpenBoxData.getInstance ().click_type != -1) {
			StartCoroutine (roll ());
		} else {
			isCanClick = true;
		}
	}

	/// <summary>
	/// Spins the roll marker around the ring at least twice before stopping on award_index. It then
	/// shows the selection marker there and sends S_OPENBOX_REWARD2 with the click type.
	/// </summary>
	private IEnumerator roll(){
		clickEffectGo.SetActive (false);
		rollEffect.SetActive (true);
		int index = OpenBoxData.getInstance ().award_index;
		Vector3 from = Vector3.one;
		// Example: with lastIndex 3 and award_index 5, i runs from 3 to 29. That is 27 steps of
		// 0.03 s, about 0.81 s, and it ends on slot 29 % 12 = 5. The -50 Y and Z offsets put the
		// marker below and in front of the item.
		for (int i = lastIndex; i <= 2 * goodsPos.Count + index; i++) {
			from = goodsPos[i % goodsPos.Count] + new Vector3(0,-50,-50);
			rollEffect.transform.localPosition = from;
			yield return new WaitForSeconds(0.03f);
		}
		// The next roll starts from the slot where this one stopped.
		lastIndex = index;//位置记录
		rollEffect.SetActive (false);
		clickEffectGo.SetActive (true);
		clickEffectGo.transform.localPosition = from;
		isCanClick = true;

		// The lock was already released above, so this notification is sent after the animation
		// ends. destroy sends the same one if the window closes while the lock is still held.
		Hashtable data = new Hashtable ();
		data.Add ("activity_id", activity_id);
		data.Add ("buy_type", OpenBoxData.getInstance ().click_type);
		AppFacade.getInstance ().SendNotification ("S_OPENBOX_REWARD2", data);
	}

	/***
	 * 播放"选中"的飞行动画
	***/
	private void playEffect(){
		// Moves the selection marker from the ring centre to 48 units below the awarded slot over
		// 0.7 s. playEffect2 and setEnable are timed to fire at the end of that move and 0.3 s
		// later.
		clickEffectGo2.SetActive (false);
		Vector3 to = goodsPos [OpenBoxData.getInstance().award_index];
		to -= new Vector3 (0, 48, 0);
		clickEffectGo.transform.localPosition = new Vector3(480,-280,-100);
		clickEffectGo.SetActive (true);
		iTween.MoveTo (clickEffectGo, iTween.Hash ("position", to, "time", 0.7f, "islocal", true, "oncomplete", "SwithOutEnd"));
		Invoke ("playEffect2", 0.7f);

		Invoke ("setEnable", 1f);
	}

	/// <summary>
	/// Places the boom effect on the same target as playEffect at the moment the marker arrives.
	/// </summary>
	void playEffect2(){
		Vector3 to = goodsPos [OpenBoxData.getInstance ().award_index];
		to -= new Vector3(0,48,0);
		clickEffectGo2.transform.localPosition = to;
		clickEffectGo2.SetActive (true);
	}

	/// <summary>
	/// Ends the fly sequence by releasing the draw lock and hiding the boom. destroy cancels this
	/// invoke, so it cannot run after teardown.
	/// </summary>
	private void setEnable(){
		isCanClick = true;
		if (clickEffectGo2 != null) {
			clickEffectGo2.SetActive(false);
		}
	}

	/*倒数时间处理*/
	private void frameHandler() {
		OpenBoxData data = OpenBoxData.getInstance ();
		data.left_free_tick -= 1;
		int time = data.left_free_tick;
		if (time > 0) {
			leftTimeTxt.text = string.Format (LanUtil.getValue ("104711"), TimeTransform.getInstance ().transSeconds6 (time));
		} else {
			leftTimeTxt.text = LanUtil.getValue ("104712");//(剩余时间:)--:--:--
			FrameTimerManager.getTimer("default").remove(frameHandler);
		}
	}

	/// <summary>
	/// Redraws the activity countdown as digit sprites. The remaining seconds are read, the stored
	/// value is decremented for the next call, and the timer is removed once it reaches 0.
	/// </summary>
	private void setTime(){
		if (timeSpList != null) {
			DestoryUtil.disposeUISprite(timeSpList);
			timeSpList.Clear ();
		}
		List<int> timeList = new List<int> ();
		// The value read here, before the decrement, is the one that is displayed.
		int time = OpenBoxData.getInstance ().left_activity_tick;//time 总剩余时间s;
		if (time > 0) {
			OpenBoxData.getInstance ().left_activity_tick -= 1;
		} else {
			FrameTimerManager.getTimer ("default").remove (setTime);
		}

		// Hours are drawn only from 3600 seconds up; below that only minutes and seconds appear.
		bool isH = (time/3600 > 0) ? true : false;

		// Digits are pushed least significant first, two per field (ones, then tens). Sprites are
		// later laid out right to left, so the list order reads correctly on screen.
		int t = time%60;
		if (t >= 10) {
			timeList.Add(t%10);
			timeList.Add((t-t%10)/10);
		} else {
			timeList.Add(t);
			timeList.Add(0);
		}

		time -= time%60;
		time /= 60;

		t = time%60;
		if (t >= 10) {
			timeList.Add(t%10);
			timeList.Add((t-t%10)/10);
		} else {
			timeList.Add(t);
			timeList.Add(0);
		}

		// Example: 3725 s gives seconds [5,0], then 62 min gives [2,0], then 1 h gives [1]. The
		// list is [5,0,2,0,1], shown as 1:02:05.
		if (isH) {
			time -= time%60;
			time /= 60;

		    // Hours of 10 or more are split digit by digit, ones first; 12 adds 2 and then 1.
		    if(time >= 10){
				t = time%10;
				while(t >= 0){//求出个位数
					timeList.Add(t);//11->1
					time -= t;//10
					time /= 10;//1
					if(time < 10){
						timeList.Add(time);
						break;
					}
					t = time%10;
				}
			}else{
				timeList.Add(time);
			}
		}

		// num counts every sprite placed, digits and colons, and each one moves 20 units left. For
		// [5,0,2,0,1] the x positions are 210, 190, colon 170, 150, 130, colon 110, then 90.
		int num = 0;
		int count = timeList.Count;
		UISprite uiSp;
		for(int i = 0; i < count; i ++){
			uiSp = UICreate.createUISprite (gameObject, "fl" + timeList[i], 210 - 20 * num, -180, null, MyUISettings.number, 0);
			uiSp.SetDimensions (30, 30);
			uiSp.depth = 2;
			uiSp.name = "maohao_" + i;
			timeSpList.Add (uiSp);
			num ++;

			// A colon follows each completed two-digit field unless it is the last digit. Once num
			// reaches 6, after the second colon, no more colons are added.
			if (num < 6) {
				if (i%2 == 1 && i != count - 1) {
					uiSp = UICreate.createUISprite (gameObject, "maohao", 210 - 20 * num, -180, null, MyUISettings.number, 0);
					uiSp.SetDimensions(30, 30);
					uiSp.depth = 4;
					uiSp.name = "maohao_" + i;
					timeSpList.Add (uiSp);
					num ++;
				}
			}
		}
	}

	/// <summary>
	/// Splits preGOldCount into digits, least significant first, then reverses them and lays them
	/// out left to right from x 770 in steps of 16. Example: 305 gives [5,0,3], reversed to
	/// [3,0,5], drawn as z3 z0 z5.
	/// </summary>
	private void setPoolMoney(){
		if (goldSpList != null) {
			DestoryUtil.disposeUISprite(goldSpList);
			goldSpList.Clear ();
		}
		List<int> goldList = new List<int> ();
		int gold = preGOldCount;
		int u = gold%10;
		// Single-digit values, including 0, skip the loop and add one digit.
		if (gold < 10) {
			goldList.Add(gold);//10-->10//9-->9
		} else {
			while(u >= 0){//求出个位数
				goldList.Add(u);//11->1
				gold -= u;//10
				gold /= 10;//1
				if(gold < 10){
					goldList.Add(gold);
					break;
				}
				u = gold%10;
			}
		}
		goldList.Reverse ();
		
		int count = goldList.Count;
		UISprite uiSp;
		for (int i = 0; i < count; i++) {
			uiSp = UICreate.createUISprite (gameObject, "z" + goldList[i], 770 + 16 * i, -190, null, MyUISettings.number, 0);
			uiSp.SetDimensions(15, 20);
			uiSp.depth = 2;
			uiSp.name = "pool_" + i;
			goldSpList.Add (uiSp);
		}
	}

	private void initGoods(){
		// Old icons are disposed before the new ones are created. Item i is placed at goodsPos[i], so
		// item_list is expected to hold at most 12 entries, one for each ring slot.
		if (goodsList != null && goodsList.Count > 0) {
			DestoryUtil.disposeLockImage(goodsList);
			goodsList.Clear ();

			DestoryUtil.disposeGo(rewardList,false);
			rewardList.Clear();
		}


		// With no item list the old icons stay disposed and the ring is left empty.
		if (OpenBoxData.getInstance ().item_list == null) {
			return;
		}
		List<Proto.ProtoItem> list = OpenBoxData.getInstance ().item_list;
		// The ToolVO returned by getVoById has its count and bind flag overwritten from the proto
		// item before it is assigned to the icon.
		for (int i = 0; i < list.Count; i++) {
			ToolVO vo = MoreUtil.getVoById (list [i].id.ToString ());
			vo.counts = list [i].amount;
			vo.bind = list [i].bind;

			GameObject toolTips = new GameObject ();
			LockImage lockImage = toolTips.AddComponent<LockImage> ();
			toolTips.name = LanUtil.StringProfile("rewardIcon",i.ToString ());
			toolTips.layer = content.layer;
			toolTips.transform.parent = content.transform;
			lockImage.setSize (PackUtil.packImageWidth, PackUtil.packImageHeight);
			lockImage.transform.localPosition = goodsPos [i];
			lockImage.cellType = (int)ToolVO.PropType.openBox;
			goodsList.Add (lockImage);
			lockImage.Value = vo;
			lockImage.setPackImageDepth(2);
			rewardList.Add (toolTips);
		}
	}

	/// <summary>
	/// Paging callback from dragList; 1 marks the request as a next page rather than the first
	/// load.
	/// </summary>
	private void newDataCallBack(){
		requestRankData (1);
	}

	/// <summary>
	/// The rank type is 10002 only for activity 100000032 and 10001 for every other activity.
	/// isFirstTime is passed through as given.
	/// </summary>
	private void requestRankData(int isFirstTime){
		Hashtable data = new Hashtable ();
		if (activity_id == 100000032) {
			data.Add ("rankType", 10002);
		} else {
			data.Add ("rankType", 10001);
		}
		data.Add ("isFirstTime", isFirstTime);
		AppFacade.getInstance().SendNotification("sGetRankList", data);
	}

	/// <summary>
	/// Expects a Hashtable with "list", "rankType" and, for non-empty lists, "dataType". Non-empty
	/// pages are appended when dataType is 1; otherwise they replace the list.
	/// </summary>
	public void setRankDatas(object obj){
		Hashtable hash = obj as Hashtable;
		List<object> list = hash ["list"] as List<object>;
		if (list == null || list.Count <= 0) {
			// An empty or null list clears the view only when its rank type differs from the one
			// last shown. An empty next page for the same type leaves the existing rows alone.
			if (type != (int)hash ["rankType"]) {
				dragList.setListData (list);
			}
		} else {
			type = (int)hash ["rankType"];
			int dataType = (int)hash ["dataType"];//1 下一页数据 0 初次数据
			if (dataType == 1) {
				AddNewDatas (list);
			} else {
				// Setting an empty list first resets the rows before the new data is assigned.
				dragList.setListData (new List<object> ());
				dragList.setListData (list);
				// Dragging and the drag panel are turned on only for five or more entries.
				if (list.Count >= 5) {
					dragList.uiDPanel.enabled = true;
					dragList.SetDragIfFit (true);
				} else {
					dragList.SetDragIfFit (false);
					dragList.uiDPanel.enabled = false;
				}
			}

		}
	}
	
	/// <summary>
	/// Resets the window scale to one before appending a page. Null or empty pages do nothing.
	/// </summary>
	public void AddNewDatas(List<object> arr){
		if (arr != null && arr.Count > 0) {
			this.gameObject.transform.localScale = Vector3.one;
			dragList.addNewData (arr);
		}
	}

	/// <summary>
	/// Sends a type 1 draw only when no draw is in progress and the shared free countdown has run
	/// out. The lock stays held until a result handler releases it.
	/// </summary>
	private void freeClickHandler(GameObject go){
		if (!isCanClick) {
			return;
		}
		if (OpenBoxData.getInstance().left_free_tick > 0) {
			OperateAlert.getInstance().show(LanUtil.getValue("104715"));//没到免费领取时间!
			return;
		}
		Hashtable data = new Hashtable ();
		data.Add ("activity_id", activity_id);
		data.Add ("type", 1);
		AppFacade.getInstance().SendNotification("S_OPENBOX_REWARD", data);
		isCanClick = false;
	}

	/// <summary>
	/// The first check compares the player's gold only with a single draw's per_gold and offers a
	/// recharge dialog. Multi-draw requests are sent without checking their larger total.
	/// </summary>
	private void goldClickHandler(GameObject go){
		if (!isCanClick) {
			return;
		}
		if( PlayerData.getInstance().data.moneyData.gold < OpenBoxData.getInstance().per_gold) {
			MyAlert.getInstance().showWindow(LanUtil.getValue(101305),onRecharge,LanUtil.getValue(100614),null,3600);//元宝不足，马上前去充值？
			return;
		}

		OpenBoxData dataModel = OpenBoxData.getInstance ();
		Hashtable data;

		// The checkboxes choose 10 or 50 draws through S_OPENBOX_MULTIREWARD and switch to
		// multi-draw mode. With neither selected, a single type 0 draw is sent.
		if (checkBox10.Selected) {
			isSingleDraws = false;
			isCanClick = false;
			data = new Hashtable ();
			data.Add ("activity_id", activity_id);
			data.Add ("draw_times", 10);
			AppFacade.getInstance ().SendNotification ("S_OPENBOX_MULTIREWARD", data);
		} else if (checkBox50.Selected) {
			isSingleDraws = false;
			isCanClick = false;
			data = new Hashtable ();
			data.Add ("activity_id", activity_id);
			data.Add ("draw_times", 50);
			AppFacade.getInstance ().SendNotification ("S_OPENBOX_MULTIREWARD", data);
		} else {
			isSingleDraws = true;
			// When gold_times is 0 the request goes out without the second gold check. Otherwise
			// the player's gold is compared with per_gold again first.
			if (dataModel.gold_times == 0) {
				data = new Hashtable ();
				data.Add ("activity_id", activity_id);
				data.Add ("type", 0);
				AppFacade.getInstance ().SendNotification ("S_OPENBOX_REWARD", data);
				isCanClick = false;
			} else {
				if (dataModel.per_gold > PlayerData.getInstance ().data.moneyData.gold) {
					OperateAlert.getInstance ().show (LanUtil.getValue ("104716"));//您的元宝不足,无法进行占卜!
					return;
				}
				data = new Hashtable ();
				data.Add ("activity_id", activity_id);
				data.Add ("type", 0);
				AppFacade.getInstance ().SendNotification ("S_OPENBOX_REWARD", data);
				isCanClick = false;
			}
		}
	}
	
	/// <summary>
	/// Opens PayWindow only when charging is enabled; otherwise it shows the alert from key 102219.
	/// </summary>
	private void onRecharge()
	{
		if(MainWinUtil.isOpenCharge)
			AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("PayWindow",0,0));
		else
			OperateAlert.getInstance().show(LanUtil.getValue(102219));
	}

	private void descClickHandler(GameObject go){
		AppFacade.getInstance ().SendNotification("menuOpen", new ModuleParam("OPEN_BOX_TIPS",0,0));//占卜还有奖哦
	}
	
	/// <summary>
	/// A held lock means a draw was sent but not finished, so S_OPENBOX_REWARD2 is sent here to
	/// record it. Timers and invokes are stopped before the objects they touch are destroyed.
	/// </summary>
	public override void destroy()
	{
		if (!isCanClick) {
			//记录抽奖
			Hashtable data = new Hashtable ();
			data.Add ("activity_id", activity_id);
			data.Add ("buy_type", OpenBoxData.getInstance ().click_type);
			AppFacade.getInstance ().SendNotification ("S_OPENBOX_REWARD2", data);
		}

		AppFacade.getInstance().SendNotification("S_OPENBOX_RANK_C");//清除排行数据

		// These invokes would otherwise run on effect objects that are destroyed below.
		CancelInvoke ("setEnable");
		CancelInvoke ("playEffect2");
		FrameTimerManager.getTimer ("default").remove (setTime);
		FrameTimerManager.getTimer ("default").remove (frameHandler);


		//清除Model变量
		OpenBoxData.getInstance ().currentSelectedIndexCell = null;
		OpenBoxData.getInstance ().currentSelectedImageCell = null;
		OpenBoxData.getInstance ().currentSelectedImage = -1;
		OpenBoxData.getInstance ().currentSelectedIndex = -1;
		// Resetting award_index and click_type to -1 makes a later clickEffectHandler2 skip
		// playEffect, and makes setGetBox treat a new result as empty until fresh data arrives.
		OpenBoxData.getInstance ().award_index = -1;
		OpenBoxData.getInstance ().click_type = -1;

		if (clickEffectGo != null) {
			iTween.Stop(clickEffectGo);
			Destroy(clickEffectGo);
			clickEffectGo = null;
		}

		if (dragList != null) {
			dragList.dispose();
			dragList = null;
		}

		if(spriteList != null)
		{
			DestoryUtil.disposeUISprite(spriteList);
			spriteList.Clear();
			spriteList = null;
		}

		if(timeSpList != null)
		{
			DestoryUtil.disposeUISprite(timeSpList);
			timeSpList.Clear();
			timeSpList = null;
		}

		if(goldSpList != null)
		{
			DestoryUtil.disposeUISprite(goldSpList);
			goldSpList.Clear();
			goldSpList = null;
		}

		if (goodsList != null) {
			DestoryUtil.disposeLockImage(goodsList);
			goodsList.Clear ();
			goodsList = null;
		}

		if (rewardList != null) {
			DestoryUtil.disposeGo(rewardList,false);
			rewardList.Clear();
			rewardList = null;
		}

		if (weaponEffectGo != null) {
			Destroy(weaponEffectGo);
			weaponEffectGo = null;
		}
		

		if (weaponEffectGo2 != null) {
			Destroy(weaponEffectGo2);
			weaponEffectGo2 = null;
		}
		
		if (clickEffectGo2 != null) {
			Destroy(clickEffectGo2);
			clickEffectGo2 = null;
		}
		
		// Resources are released after base.destroy, by the same paths that loadAtlas chose, so
		// the effect model released matches the current activity_id.
		base.destroy();
		AppFacade.getInstance().RemoveMediator("OpenBoxMediator");
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("openbox", "uiatlas"));
		if (activity_id == 100000022) {
			LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("GUI_shenZhuang_wpMove", "effects"));
		} else {
			LoadManager.getInstance ().removeResource (UrlManager.ModelPath ("70000018", "mounts"));
		}
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("GUI_shenZhuang_smoke", "effects"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("GUI_shenZhuang_boom", "effects"));
		LoadManager.getInstance().removeResource (UrlManager.ModelPath ("GUI_shenzhuang_choujiang", "effects"));
	}
	
	/// <summary>
	/// Keeps the two checkboxes mutually exclusive. When checked, the button and money label show
	/// the 10-draw total of per_gold × 10 × 0.9, truncated; with per_gold 20 that is 180. The
	/// choice is stored in the static field for the current activity.
	/// </summary>
	private void OnCheckBox10StateChange(bool state)
	{
		OpenBoxData dataModel = OpenBoxData.getInstance ();
		if (state) {
			if(checkBox50.Selected) checkBox50.Selected = false;       //进行强制的设置状态, 不允许触发界面事件

			if(dataModel.per_gold > 0)	per_gold = dataModel.per_gold;
			int goldTotal = (int)(per_gold * 10 * 0.9);
			goldBtn.setText(String.Format(LanUtil.getValue(107553), 10));         //文本显示改变
			moneyTxt.text = String.Format(LanUtil.getValue(110454), goldTotal);

			if(activity_id == 100000022){
				checkItemShenZhuang = CheckItem.Check10; // 记录状态
			}else{
				checkItemShenShou = CheckItem.Check10;
			}
		} else if (!state && !checkBox50.Selected) {
			// Single-draw text comes back only when neither box is selected, so moving the
			// selection to the 50-draw box does not overwrite the text it set.
			goldBtn.setText(LanUtil.getValue(107554));                            //文本显示改变
			if (dataModel.per_gold > 0) {
				moneyTxt.text = string.Format("[044D83]{0}[-]",dataModel.per_gold);
			} else {
				moneyTxt.text = string.Format("[044D83]{0}[-]",LanUtil.getValue("104712"));
			}
			if(activity_id == 100000022){
				checkItemShenZhuang = CheckItem.CheckNone; // 记录状态
			}else{
				checkItemShenShou = CheckItem.CheckNone;
			}
		}
	}
	
	/// <summary>
	/// Mirror of the 10-draw handler, with a total of per_gold × 50 × 0.8, truncated; with per_gold
	/// 20 that is 800.
	/// </summary>
	private void OnCheckBox50StateChange(bool state)
	{
		OpenBoxData dataModel = OpenBoxData.getInstance ();
		if (state) {
			if(checkBox10.Selected) checkBox10.Selected = false;
			if(dataModel.per_gold > 0)	per_gold = dataModel.per_gold;
			int goldTotal = (int)(per_gold * 50 * 0.8);
			moneyTxt.text = String.Format(LanUtil.getValue(110455), goldTotal);
			goldBtn.setText(String.Format(LanUtil.getValue(107553), 50));
			if(activity_id == 100000022){
				checkItemShenZhuang = CheckItem.Check50; // 记录状态
			}else{
				checkItemShenShou = CheckItem.Check50;
			}
		} else if (!state && !checkBox10.Selected) {
			// Restores the single-draw button text and price only when the 10-draw box is also
			// unselected.
			goldBtn.setText(LanUtil.getValue(107554));
			if (dataModel.per_gold > 0) {
				moneyTxt.text = string.Format("[044D83]{0}[-]",dataModel.per_gold);
			} else {
				moneyTxt.text = string.Format("[044D83]{0}[-]",LanUtil.getValue("104712"));
			}
			if(activity_id == 100000022){
				checkItemShenZhuang = CheckItem.CheckNone; // 记录状态
			}else{
				checkItemShenShou = CheckItem.CheckNone;
			}
		}
	}

	/// <summary>
	/// A multi-draw result with at least one awarded item starts roll2; a null or empty result just
	/// releases the lock.
	/// </summary>
	public void setAwardPanel(Proto.Proto51402104 data){
		if (data != null && data.award_item_list.Count > 0) {
			StartCoroutine (roll2 (data));
		} else {
			isCanClick = true;
		}

	}

	/// <summary>
	/// Spins the roll marker and then opens the reward panel. It closes the itemDetail and
	/// OPEN_BOX_TIPS modules first and releases the draw lock at the end.
	/// </summary>
	private IEnumerator roll2(Proto.Proto51402104 data){
		clickEffectGo.SetActive (false);
		rollEffect.SetActive (true);
		Vector3 from = Vector3.one;
		// i runs from lastIndex to lastIndex + 24, which is 25 steps, so the marker ends on the
		// slot it started from. lastIndex is not changed here.
		for (int i = lastIndex; i <= 2 * goodsPos.Count + lastIndex; i++) {
			from = goodsPos[i % goodsPos.Count] + new Vector3(0,-50,-50);
			rollEffect.transform.localPosition = from;
			yield return new WaitForSeconds(0.03f);
		}
		rollEffect.SetActive (false);
		clickEffectGo.SetActive (true);
		clickEffectGo.transform.localPosition = from;
		// Short pause so the selection marker is visible before the reward panel appears.
		yield return new WaitForSeconds(0.1f);
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam("itemDetail",-1,2));
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam("OPEN_BOX_TIPS",-1,2));

		// The panel is created two levels above the window, under transform.parent.parent, and
		// filled with the awarded item list.
		OpenAwardPanel openAwardPanel = UICreate.create<OpenAwardPanel>(transform.parent.parent.gameObject);
		openAwardPanel.show ();
		openAwardPanel.SetRewardsInfo (data.award_item_list);

		isCanClick = true;
	}
}
