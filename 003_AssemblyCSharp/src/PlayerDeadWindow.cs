/*
 * Two death popups built on Window, each a lazily created singleton reached through getInstance
 * and cleared again in destroy. Each showWindow shows the window, plays a career-specific death
 * sound and starts a one-second repeating countDown. That countdown rewrites the description text
 * and, when time runs out, sends a revive request through PlayerConnect.sPlayerRevive. Text can be
 * set before OnStart builds the labels, because setText buffers it in descString and initUI
 * applies it. PlayerDeadWindow3 also takes killer, drop and cost data through setters that store
 * it and refresh the built UI, and it polls the player so it closes once the player is alive
 * again.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class PlayerDeadWindow:Window
{	
	public static PlayerDeadWindow instance;
	private string descString = "";
	/// <summary>
	/// Format string for the countdown text, where {0} receives the remaining seconds; showWindow
	/// can append str2 to it.
	/// </summary>
	private string  str1= LanUtil.getValue(107421);
	private static readonly string str2 = LanUtil.getValue(107422);
	private bool isShowBtn = true;
	private UILabel desLabel;
	private BoxCollider panelCollider;
	private Button pointBtn;
	private Button itemBtn;
	/// <summary>
	/// Kept so a position set before initUI, or by setTipLocation, is applied when the label is
	/// built and again when buttons are shown.
	/// </summary>
	private float tipPx = 150.0f;
	private float tipPy=-10.0f;
	private static Color bgColor = new Color (0, 0, 0, 0.4f);
	private int time;


	protected override void OnStart ()
	{
		initUI ();
		setBGStyle("cellbg1");
	}

	private void initUI()
	{
		setSize (300, 200);

		desLabel = UICreate.createNormalLabel (content, "label", 0, 0, 100, 30, 20, 1);
		desLabel.text = descString;
		desLabel.color = new Color (27/255.0f, 36/255.0f, 27/255.0f);
		desLabel.name = "desLabel";
		desLabel.SetDimensions (200, 100);
		desLabel.pivot = UIWidget.Pivot.Center;
		desLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
		desLabel.lineWidth = 250;
		desLabel.transform.localPosition = new Vector3 (tipPx, tipPy, 0);
		desLabel.depth = 1;

		pointBtn = UICreate.createButton(content,"button", 0, 0,125, 60, 24);
		pointBtn.setText(LanUtil.getValue(107423));
		pointBtn.setLocation (100,-90,-10);
		pointBtn.setSize (125, 60);
		pointBtn.onClick = onpointBtnClick;
		// The point button starts hidden and setShowBtn keeps it hidden, so a revive without an
		// item comes from countDown when time runs out.
		pointBtn.gameObject.SetActive (false);
		// Buttons are placed one depth above the parent so they draw over the window background.
		pointBtn.setDepth(getParentDepth () + 1);

		itemBtn = UICreate.createButton(content,"button", 0, 0,125, 60, 24);
		itemBtn.setText(LanUtil.getValue(107424));
		itemBtn.setLocation (150,-90,-10);
		itemBtn.setSize (125, 60);
		itemBtn.onClick = onitemBtnClick;
		itemBtn.setDepth(getParentDepth () + 1);
		
		panelCollider = NGUITools.AddWidgetCollider (content);
		
		//通过设置collider的位置，来保证用户点击的时候弹出屏能罩住弹出框以下的其他弹出框
		panelCollider.center = new Vector3(0, 0, transform.localPosition.z+1);
		panelCollider.size = new Vector3(1500, 1000, 0);

		// Applies any setShowBtn value stored before the buttons existed.
		setShowBtn (isShowBtn);
	}

	public void showWindow(int time = 15)
	{
		// When FuBenUtil.isShushan() is true, str2 is appended to the countdown format string.
		if (FuBenUtil.isShushan ()) {
			str1 += str2;
		}
		show ();
		refreshBg();

		AudioManager.play ("death_"+PlayerData.getInstance().data.career, false);

		setCountDown (time);

		// Moves the window left by half its width and up by half its height.
		setLocation(-w/2, h/2, -10);

		// Re-applies the button depths from the current parent depth; the buttons are null until
		// initUI has run.
		if(pointBtn != null)
		{
			pointBtn.setDepth(getParentDepth () + 1);	
		}
		if(itemBtn != null)
		{
			itemBtn.setDepth(getParentDepth () + 1);	
		}
		
	}

	/// <summary>
	/// Stores the position so it is still applied once the label exists, and moves the label at
	/// once if it already does.
	/// </summary>
	public void setTipLocation(float px, float py)
	{
		tipPx = px;
		tipPy = py;
		
		if (desLabel != null)
			desLabel.transform.localPosition = new Vector3(px, py, 0);
	}

	/// <summary>
	/// Only the item button follows showBtn; the point button and the close button are always
	/// hidden here. The value is stored so initUI can apply it later.
	/// </summary>
	public void setShowBtn(bool showBtn = true)
	{

		isShowBtn = showBtn;
		if (pointBtn != null)
			pointBtn.gameObject.SetActive (false);
		if (itemBtn != null)
			itemBtn.gameObject.SetActive (showBtn);
		
		if (btnClose != null)
			btnClose.gameObject.SetActive (false);
		
		if (showBtn && desLabel != null)
		{
			desLabel.transform.localPosition = new Vector3 (tipPx, tipPy, 0);
		}
	}

	/// <summary>
	/// The ticker starts only if countDown is not already invoking, so a repeat call just resets
	/// the remaining seconds. stopCountDown cancels every pending Invoke on this component before
	/// the new InvokeRepeating is scheduled.
	/// </summary>
	private void setCountDown(int sec)
	{
		time = sec;
		// Zero or negative seconds write no text and start no countdown.
		if(time > 0) setText(string.Format(str1, new object[]{time}));

		if(time > 0 && !this.IsInvoking("countDown"))
		{
			this.stopCountDown ();
			InvokeRepeating("countDown", 1, 1);
		}
	}

	/// <summary>
	/// Runs once a second. With 15 seconds, the ticks at 1 to 15 s bring the text from 14 down to
	/// 0. The tick at 16 s finds time at 0, stops the ticker, sends the point revive request and
	/// destroys the window.
	/// </summary>
	private void countDown()
	{
		if(time > 0)
		{
			time --;
		}
		else
		{
			this.stopCountDown();
			onpointBtnClick(null);
			destroy();
		}
		
		setText(string.Format(str1, new object[]{time}));
	}

	private void stopCountDown()
	{
		CancelInvoke();
	}

	/// <summary>
	/// Before initUI has created desLabel, the text is kept in descString, which initUI copies into
	/// the new label.
	/// </summary>
	public void setText(string str)
	{
		if (desLabel != null)
			desLabel.text = str;
		else
			descString = str;
	}

	/// <summary>
	/// Sends a revive without an item (itemId 0). reliveType is 4 when FuBenUtil.isXianzhong() is
	/// true, 2 when isBeiJiFuBen(0) is true, and 1 otherwise. countDown calls this with null.
	/// </summary>
	private void onpointBtnClick(GameObject gameObject)
	{
		Hashtable data = new Hashtable();

		if(FuBenUtil.isXianzhong())
			data.Add("reliveType", 4);
		else if(FuBenUtil.isBeiJiFuBen(0))
			data.Add("reliveType", 2);
		else
			data.Add("reliveType", 1);
		
		data.Add("itemId", 0);
		PlayerConnect.sPlayerRevive(data);
	}

	/// <summary>
	/// With none of item 200000016 in the pack, a purchase is needed. If the bubenReveive entry in
	/// NoMoreTipsWindow.tipsDic2 is true, buyAndUse runs at once; otherwise a popup asks first and
	/// calls buyAndUse on confirm. With the item in the pack, a revive using it with reliveType 2
	/// is requested directly.
	/// </summary>
	private void onitemBtnClick(GameObject gameObject)
	{
		if(PackListUtil.getInstance().getDragInfoVO((200000016).ToString()).counts == 0)
		{
			// TryGetValue overwrites b, so the initial true has no effect; a missing key leads to
			// the popup.
			bool b = true;
			if (NoMoreTipsWindow.tipsDic2.TryGetValue ("bubenReveive", out b) && b) {
				buyAndUse ();
			} else {
				NoMoreTipsWindow.boxShow=true;
				NoMoreTipsWindow.showPopup ("bubenReveive", LanUtil.getValue (107425), buyAndUse, null,LanUtil.getValue (107426),LanUtil.getValue (107427));
			}
		}
		else
		{
			Hashtable data = new Hashtable();
			data.Add("reliveType", 2);
			data.Add("itemId", 200000016);
			PlayerConnect.sPlayerRevive(data);
		}

	}

	/// <summary>
	/// Only sends the sFubenBuyUse notification with argument 2; no revive request is made here.
	/// </summary>
	private void buyAndUse()
	{
		AppFacade.getInstance ().SendNotification ("sFubenBuyUse",2);;
	}

	/// <summary>
	/// Clearing instance makes the next getInstance build a fresh window.
	/// </summary>
	public override void destroy()
	{
		base.destroy();
		instance = null;
	}

	/// <summary>
	/// On first use, creates a new parentless GameObject carrying the window; showing it is left to
	/// showWindow.
	/// </summary>
	public static PlayerDeadWindow getInstance()
	{
		if (instance == null)
		{
			GameObject instanceObj = new GameObject ();
			instance = instanceObj.AddComponent<PlayerDeadWindow> ();
			instanceObj.name = "PlayerDeadWindow";
		}
		return instance;
	}
}

/// <summary>
/// Revival popup with a main revive button, a second button named safeBtn, and text built from
/// killer, drop and cost data.
/// </summary>
public class PlayerDeadWindow3:Window
{	
	public static PlayerDeadWindow3 instance;
	/// <summary>
	/// The description is str1 + "," + str2 + str3, formatted with the remaining seconds as {0}.
	/// str1 comes from killedData's killer_name when it is known.
	/// </summary>
	private string str1= "";
	private string str2 = LanUtil.getValue("107463");
	private string str3 = "";
	private string descString = "";
	private UILabel desLabel;
	private ToolImage toolImg;
	private Button revialBtn;
	private int time;

	private UILabel lblType;
	private UILabel revialLabel;
	private UILabel lblSpend;
	private CheckBox box;
	private Proto50400916 data;
	private UILabel revialTips1;
	private UILabel revialTips2;
	private UILabel lblCount;
	private static bool selected = false;
	/// <summary>
	/// Window types passed to showWindow. On the main button, POINT sends a point revive and any
	/// other type takes the item path. On timeout, countDown treats only TOOL as an item revive.
	/// </summary>
	public const int POINT = 1;
	public const int TOOL = 2;
	public const int POINT_TOOL = 3;
	private Button safeBtn;
	private UISprite Bg;
	private UISprite titleBg;
	private UILabel lbl_revival;
	private int revialType = POINT;
	/// <summary>
	/// Secondary counter shown in lblCount. It is reset to 3 for BonfireDead, and to the main
	/// countdown's value when drops arrive or the two-button layout is chosen.
	/// </summary>
	private int leftTime2 = 3;
	private bool isDelayed = false;

	public const int SAFE = 6;
	public const int TopWarDead = 4;
	public const int BonfireDead = 5;

	/// <summary>
	/// Static so setKilledData and setDropData can run before the window is built; initUI reads
	/// them and destroy clears them.
	/// </summary>
	public static Proto80401102 killedData;
	public static Proto80400232 dropData;

	protected override void OnStart ()	{

		initUI ();
	}

	private void initUI()
	{

		if (eo) eo.depth = -2;
		setBGStyle("defaultBaseboard7");
		setSize (528, 300);

		// The close button is hidden; the window leaves through a revive or through check.
		btnClose.gameObject.SetActive (false);
		titleBg = UICreate.createUISprite(content, "titleBg2", 261, 14, null, null, 0);
		titleBg.SetDimensions (315, 28);
		titleBg.depth = 0;

		Bg = UICreate.createUISprite (content, "defaultBaseboard2", 263, -100, null, null, 0);
		Bg.SetDimensions (508, 260);

		Bg.depth = -1;
		UISprite tit = UICreate.createUISprite(content, "defaultBaseboard3", 264, -97, null, null, 0);
		tit.SetDimensions (500, 197);
		tit.depth = -1;


		lbl_revival =  UICreate.createColorLabel (content, LanUtil.getValue("107464"), 236, 14, 100, 30, 20);
		lbl_revival.fontSize = 24;
		lbl_revival.depth = titleBg.depth + 1;

		toolImg = UICreate.create<ToolImage>(content, 87, -116, 0);
		toolImg.Value = MoreUtil.PackVo("200000016");
		toolImg.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
		toolImg.cellType = CellType.DEAD;
		toolImg.showItemCount = false;
		// The item image is hidden only for POINT windows.
		toolImg.gameObject.SetActive (revialType != POINT);

		// The item count is read once here; nothing in this class updates this label afterward.
		UILabel itemCount = UICreate.createLabel (toolImg.gameObject, PackListUtil.getInstance ().getDragInfoVO ((200000016).ToString ()).counts.ToString (), 0, 0, 100, 30, 20);
		itemCount.depth = 2;
		itemCount.pivot = UIWidget.Pivot.TopRight;
		itemCount.transform.localPosition = new Vector3 (33, -15, 0);



		// Parented to the window root rather than content, like safeBtn. onRevial tells the two
		// buttons apart by their GameObject names.
		revialBtn = UICreate.createButton (base.gameObject, LanUtil.getValue("107424"), 289, -164, 288, 58, 24);
		revialBtn.onClick = onRevial;
		revialBtn.name = "revialBtn";
		revialBtn.setDepth (1);
		
		lblSpend = UICreate.createLabel (content, string.Format(LanUtil.getValue("107441"),1), 315, -149, 100, 30, 20);
		lblSpend.color = Color.white;
		lblSpend.fontSize = 19;
		lblSpend.name = "lblSpend";
		lblSpend.depth = 2;
		lblSpend.gameObject.SetActive (false);

		UILabel lbl = UICreate.createLabel (content, LanUtil.getValue("107442"), 21, -211, 100, 30, 20);
		lbl.gameObject.name = "lbl";
		lbl.color = new Color (27 / 255.0f, 36 / 255.0f, 27 / 255.0f);
		desLabel = UICreate.createLabel(content, descString, 0, 0, 100, 30, 20);
		desLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		desLabel.fontSize = 22;
		desLabel.name = "desLabel";
		desLabel.SetDimensions (478, 80);
		desLabel.alignment = NGUIText.Alignment.Center;
		desLabel.transform.localPosition = new Vector3 (26, -37, 0);

		// Hidden until showLabel runs half a second after initUI.
		desLabel.gameObject.SetActive (false);

		revialTips1 = UICreate.createLabel (content, LanUtil.getValue("107265"), 0, 0, 100, 30, 20);
		revialTips1.fontSize = 20;
		revialTips1.effectStyle = UILabel.Effect.None;

		revialTips1.pivot = UIWidget.Pivot.Center;
		revialTips1.name = "revialTips1";
		revialTips1.color = new Color (27 / 255.0f, 36 / 255.0f, 27 / 255.0f);
		revialTips1.transform.localPosition = new Vector3 (400, -175, 0);
		revialTips1.gameObject.SetActive (false);

		safeBtn = UICreate.createButton (base.gameObject, LanUtil.getValue("107267"), 388, -255, 288, 58, 24);
		safeBtn.onClick = onRevial;
		safeBtn.name = "safeBtn";
		safeBtn.gameObject.SetActive (false);
	


		revialTips2 = UICreate.createLabel (content,LanUtil.getValue("107266"), 0, 0, 100, 30, 20);
		revialTips2.fontSize = 20;
		revialTips2.pivot = UIWidget.Pivot.Center;
		revialTips2.effectStyle = UILabel.Effect.None;
		revialTips2.name = "revialTips2";
		revialTips2.color = new Color (27 / 255.0f, 36 / 255.0f, 27 / 255.0f);
		revialTips2.transform.localPosition = new Vector3 (400, -235, 0);
		revialTips2.gameObject.SetActive (false);
	
		revialLabel = UICreate.createLabel (content, "", 310, -69, 100, 30, 20);
		revialLabel.depth = 2;
		revialLabel.name = "revialLabel";

		lblCount = UICreate.createLabel (content, "", 355, -150, 100, 30, 20);
		lblCount.fontSize = 20;
		lblCount.color = Color.red;
		lblCount.effectStyle = UILabel.Effect.None;

		lblCount.gameObject.SetActive (dropData == null?false:true);

		UILabel step = UICreate.createNormalLabel (content, LanUtil.getValue("107268"), 396, -199, 100, 30, 23, 1);
		// The label gets its own collider so clicking it opens the settings window through onOpen.
		BoxCollider tCollider = step.gameObject.AddComponent<BoxCollider> ();
		tCollider.center = new Vector3 (45, -10, 0);
		tCollider.size = new Vector3 (103, 30, 0);
		UIEventListener.Get (step.gameObject).onClick = onOpen;


		// BonfireDead windows always show the secondary counter, starting at 3.
		if(revialType == BonfireDead)
		{
			leftTime2 = 3;
			lblCount.gameObject.SetActive (true);
		}

		lbl.effectStyle = desLabel.effectStyle = revialLabel.effectStyle
				= lblSpend.effectStyle
				= UILabel.Effect.None;

		// SetType touches safeBtn, revialBtn, lblSpend and lblCount, so it must run after all of
		// them are created.
		SetType ();
		if(revialType == POINT)
		{
			revialBtn.setText (LanUtil.getValue("107269"));
			lblSpend.text = "";
		}
		else
		{
			// A positive free revive count replaces the normal cost text; otherwise the cost shows
			// 1 until setData supplies item_num.
			if(VipDataCenter.vipInfo.freeReliveTimes > 0) revialBtn.setText(string.Format("免费原地复活x{0}", VipDataCenter.vipInfo.freeReliveTimes)); else revialBtn.setText(String.Format(LanUtil.getValue("107270"), 1));
			lbl.gameObject.SetActive(true);
		}

		if(killedData != null)
		{
			str1 = string.Format(LanUtil.getValue("107271"), killedData.killer_name);
		}

		if(dropData != null)
			setDropData (dropData);

		// Applies data that setData stored before the UI existed; null leaves the defaults.
		setData (data);
		// The description appears after 0.5 s. From 5 s onward, check runs every second
		// independently of countDown and closes the window once the player is alive.
		Invoke ("showLabel", 0.5f);
		InvokeRepeating ("check", 5, 1);
	}

	private void showLabel()
	{
		desLabel.gameObject.SetActive (true);
	}

	/// <summary>
	/// Closes the window when the player is no longer dead and has positive hp.
	/// </summary>
	private void check()
	{
		if (!GlobalVar.player.isDead && GlobalVar.player.usData.hp > 0)
			destroy ();
	}

	/// <summary>
	/// Builds str2 from the first entry of item_list, which must be non-empty. It then restarts the
	/// secondary counter from the main countdown and refreshes the text; setCountDown starts no
	/// second ticker if one is running.
	/// </summary>
	public void setDropData(Proto80400232 data)
	{
		dropData = data;
		leftTime2 = time;
		if (lblCount != null)
			lblCount.gameObject.SetActive (true);

		ToolVO toolCxt = MoreUtil.props("" + data.item_list[0].id);
		string name = JsonUtil.getString(ConfigManager.getInstance().getMiniJson("item"), data.item_list[0].id + ".name");
		str2 = string.Format(LanUtil.getValue("107272"),ToolUtil.getItemNameWithColor(toolCxt),data.item_list[0].amount);
		str3 = "";
		setCountDown (time);
	}

	/// <summary>
	/// SetType reruns only when the UI exists; otherwise initUI picks up the static killedData.
	/// </summary>
	public void setKilledData(Proto80401102 data)
	{
		killedData = data;
		str1 = string.Format(LanUtil.getValue("107271"), killedData.killer_name);
		if(revialBtn != null) SetType ();
	}

	/// <summary>
	/// The main button is shown only while relive_n is positive; lblSpend also stays hidden when
	/// isBeiJiFuBen(0) is true.
	/// </summary>
	public void setData(Proto50400916 data)
	{
		this.data = data;
		if (revialLabel != null && data != null)
		{
			if(VipDataCenter.vipInfo.freeReliveTimes > 0) revialBtn.setText(string.Format("免费原地复活x{0}", VipDataCenter.vipInfo.freeReliveTimes)); else revialBtn.setText(String.Format(LanUtil.getValue("107270"), data.item_num));
			revialBtn.gameObject.SetActive(data.relive_n > 0);
			revialBtn.gameObject.SetActive (data.relive_n > 0);
			lblSpend.gameObject.SetActive (data.relive_n > 0 && !FuBenUtil.isBeiJiFuBen(0));
		}
	}
		
	/// <summary>
	/// When FuBenUtil.isKillPeople() is false and the type is SAFE or TopWarDead, or a killer is
	/// known, this uses the two-button layout with safeBtn at y -201 below revialBtn at y -137.
	/// Otherwise revialBtn returns to its single-button spot and safeBtn is hidden. Only the first
	/// branch resets leftTime2, and only the second moves lblCount.
	/// </summary>
	private void SetType()
	{
		if(!FuBenUtil.isKillPeople() && (revialType == SAFE || revialType == TopWarDead || killedData != null))
		{
			leftTime2 = time;
			safeBtn.transform.localPosition = new Vector3 (304, -201, 0);
			revialBtn.transform.localPosition = new Vector3 (304, -137, 0);
			lblSpend.transform.localPosition = new Vector3 (245, -150, 0);
			safeBtn.gameObject.SetActive (true);
		}
		else
		{
			revialBtn.transform.localPosition = new Vector3 (289, -164, 0);
			lblSpend.transform.localPosition = new Vector3 (315, -149, 0);
			lblCount.transform.localPosition = new Vector3 (440, -115, 0);
			safeBtn.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Text parts are chosen in order: str2 for AI scenes, str3 for BeiJi, str1 from the killer,
	/// ThingProxy.light or the default, then a Shushan str2 that overrides the AI one.
	/// ThingProxy.light is reset once used, so it affects a single death.
	/// </summary>
	public void showWindow(int time = 15, int type = POINT_TOOL)
	{
		show ();

		revialType = type;

		// MapConfig.currSceneId must be numeric; int.Parse throws FormatException otherwise.
		if(AIFuBenUtil.isAiFuBen (int.Parse (MapConfig.currSceneId)))
		{
			str2 = LanUtil.getValue("107273");
		}

		if(FuBenUtil.isBeiJiFuBen(0))
		{
			str3 = LanUtil.getValue("107274");
		}

		if (killedData != null) {
			str1 = string.Format(LanUtil.getValue("107271"), killedData.killer_name);
		} else if (ThingProxy.light) {
			str1 = LanUtil.getValue ("107275");
			ThingProxy.light = false;
		} else
			str1 = LanUtil.getValue("107447");


		if(FuBenUtil.isShushan())
		{
			str2 = LanUtil.getValue("107276");
		}

		if (AIFuBenUtil.isAiFuBen (int.Parse (MapConfig.currSceneId)))
			AppFacade.getInstance ().SendNotification ("sFubenReveiveInfo", 2);
		// Base scenes get hideAllMainPanel with 2 here and with 1 in destroy.
		if(MapUtil.isBaseScene(0)) AppFacade.getInstance().SendNotification("hideAllMainPanel", 2);
		setCountDown (time);
		
		AudioManager.play ("death_"+PlayerData.getInstance().data.career, false);
	}

	/// <summary>
	/// A null g comes from countDown and follows the same choice as revialBtn.
	/// </summary>
	private void onRevial(GameObject g)
	{
		if (g != null)
			switch (g.name)
			{
				case "revialBtn":
				{
					if(revialType == POINT) pointRevial(); else toolRevial();
					break;
				}
				// safeBtn always sends the point revive, whatever the window type.
				case "safeBtn":
				pointRevial();
				break;
			}
		else
		{
			if(revialType == POINT) pointRevial(); else toolRevial();
		}
	}

	private void pointRevial()
	{
		Hashtable data = new Hashtable();
		
		if(FuBenUtil.isXianzhong())
			data.Add("reliveType", 4);
		else if(FuBenUtil.isBeiJiFuBen(0))
			data.Add("reliveType", 2);
		else
			data.Add("reliveType", 1);
		
		data.Add("itemId", 0);
		PlayerConnect.sPlayerRevive(data);
	}

	/// <summary>
	/// Requests the item revive when the pack holds the item or a free revive remains; otherwise it
	/// buys, either directly or after the popup. freeReliveTimes is decremented on each request,
	/// and the checks use &gt; 0 or &lt;= 0, so a value below zero counts as none left.
	/// </summary>
	private void toolRevial()
	{
		if(PackListUtil.getInstance().getDragInfoVO((200000016).ToString()).counts == 0 && VipDataCenter.vipInfo.freeReliveTimes <= 0)
		{
			bool b = true;
			if (NoMoreTipsWindow.tipsDic2.TryGetValue ("bubenReveive", out b) && b) {
				buyAndUse ();
			} else {
				NoMoreTipsWindow.boxShow=true;
				// The popup cost is ten times item_num with a floor of one: item_num 3 gives 30,
				// while 0 or missing data gives 10.
				NoMoreTipsWindow.showPopup("bubenReveive", string.Format(LanUtil.getValue("107450"), Math.Max(1, data == null?1:data.item_num) * 10), buyAndUse, null, LanUtil.getValue("101300"), LanUtil.getValue("107427"));
			}
		}
		else
		{
			Hashtable data = new Hashtable();
			data.Add("reliveType", 2);
			data.Add("itemId", 200000016);
			PlayerConnect.sPlayerRevive(data);
			VipDataCenter.vipInfo.freeReliveTimes --;
		}
	}

	private void buyAndUse()
	{
		AppFacade.getInstance ().SendNotification ("sFubenBuyUse",2);
	}

	/// <summary>
	/// Unlike PlayerDeadWindow, this cancels no other invokes, so the showLabel and check schedules
	/// are unaffected.
	/// </summary>
	private void setCountDown(int sec)
	{
		time = sec;
		if(time > 0) setText(string.Format(str1 + ","+ str2 + str3, time));

		if(time > 0 && !this.IsInvoking("countDown"))
		{
			InvokeRepeating("countDown", 1, 1);
		}
	}

	/// <summary>
	/// At zero the ticker cancels only itself; the window stays open until check sees the player
	/// alive.
	/// </summary>
	private void countDown()
	{
		if(time > 0)
		{
			time --;
		}
		else
		{
			this.CancelInvoke("countDown");
			
			// AI scenes send sFubenExit instead of any revive request.
			if(AIFuBenUtil.isAiFuBen (int.Parse (MapConfig.currSceneId)))
			{
				AppFacade.getInstance ().SendNotification ("sFubenExit");
			}
			else if(revialType == TOOL)
				onRevial(null);
			else
				pointRevial ();
		}
		
		// leftTime2 is shown, then decremented. Starting from 3, the label reads 3, 2 and 1 on
		// successive ticks; on the fourth tick it formats 0, drops to -1 and is cleared at once,
		// so 0 never stays visible.
		if (lblCount != null && leftTime2 >= 0) {
			lblCount.text = string.Format (LanUtil.getValue ("107465"), leftTime2--);
			if (leftTime2 < 0)
				lblCount.text = "";
		}
		setText(string.Format(str1 + ","+ str2 + str3, time));
	}

	public void setText(string str)
	{
		if (desLabel != null)
			desLabel.text = str;
		else
			descString = str;
	}

	/// <summary>
	/// Clears the static killer and drop data so the next death starts without them, and removes
	/// the revival atlas resource.
	/// </summary>
	public override void destroy ()
	{	
		if(MapUtil.isBaseScene(0)) AppFacade.getInstance().SendNotification("hideAllMainPanel", 1);

		instance = null;
		killedData = null;
		dropData = null;
		base.destroy();
		LoadManager.getInstance ().removeResource (UrlManager.ModelPath("revival", "uiatlas"));
	}

	/// <summary>
	/// Opens SettingWindow on tab index 1 through the menuOpen notification.
	/// </summary>
	private void onOpen(GameObject g)
	{
		SettingWindow.tabIndex = 1;
		AppFacade.getInstance ().SendNotification ("menuOpen", new ModuleParam("SettingWindow", 0, 0, null));
	}

	/// <summary>
	/// The object is named like PlayerDeadWindow's; only the component type differs.
	/// </summary>
	public static PlayerDeadWindow3 getInstance()
	{
		if (instance == null)
		{
			GameObject instanceObj = new GameObject ();
			instance = instanceObj.AddComponent<PlayerDeadWindow3> ();
			instanceObj.name = "PlayerDeadWindow";
		}
		return instance;
	}
}
