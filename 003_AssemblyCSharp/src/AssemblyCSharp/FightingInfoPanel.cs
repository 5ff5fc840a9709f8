/*
 * Builds and drives a two-sided battle HUD: each side gets a head portrait, a name, a level, two
 * fill bars and a percent label, with a numeric countdown in the middle. Start creates the widget
 * tree under the main panel, and setData fills it from the shared FactionFightingUtil.fightingData
 * and starts the timer. updateData refreshes the bar fills and percentages from that same shared
 * data. The countdown runs through Unity's InvokeRepeating on countDown. setVisible stops the
 * timer, and dispose tears down what Start built.
 */
using System;
using AssemblyCSharp;

namespace AssemblyCSharp
{
public class FightingInfoPanel : UnityEngine.MonoBehaviour
{
	UnityEngine.GameObject content;
	private UIAtlasSimpleBg headImage;
	private UILabel nameLabel;
	private UILabel lvLabel;
	private UILabel lvLabel2;
	private UIAtlasUIFilledSprite hpBar;
	private UIAtlasUIFilledSprite mpBar;
	private UILabel persent1;
	private UILabel persent2;
	private UIAtlasSimpleBg headImage2;
	private UILabel nameLabel2;
	private UIAtlasUIFilledSprite hpBar2;
	private UIAtlasUIFilledSprite mpBar2;
	/// <summary>
	/// Reference taken from FactionFightingUtil.fightingData by setData and updateData;
	/// stopCountDown reads and advances its currState.
	/// </summary>
	FactionFightingVO data;// 数据对像
	UIAtlasSimpleBg bg;
	UIAtlasSimpleBg topBg;
	UIAtlasSimpleBg titleBg;
	NumberImage countdown;
	public int WIDTH = 960;
	UnityEngine.GameObject myContent;
	
	/// <summary>
	/// Recorded by setLocation; Start uses only fightingY for the initial vertical position and
	/// always places x at 0.
	/// </summary>
	public int fightingX = 0;
	public int fightingY = 0;
	/// <summary>
	/// Seconds left on the countdown; countDown decrements it once per second and setText displays
	/// it.
	/// </summary>
	private int time;
	/// <summary>
	/// Start applies this as the initial active state, so a setVisible call made before Start still
	/// takes effect.
	/// </summary>
	public bool _show = false;
	
	void Start()
	{
		UnityEngine.GameObject mainPanelGo = DataUtils.getMainPanelGo;
		content = new UnityEngine.GameObject();
		this.content.name = "FightingInfoPanel";
		this.content.layer = mainPanelGo.layer;
		this.content.transform.parent = mainPanelGo.transform;

		// Scales the panel so a layout 1136 units wide fits the screen width; for example, a
		// screen 1920 wide gives about 1.69.
		float winScale = GlobalVar.fullScreenWidth / 1136f;
         
        this.content.transform.localScale = new UnityEngine.Vector3(winScale, winScale, 1.0f);
		this.content.transform.localPosition = new UnityEngine.Vector3(0,fightingY,0);
		this.content.gameObject.SetActive(_show);
		
		
		myContent = UICreate.createGameObject(content,0,0,0);
		// Shifts the children left by half of the 960-wide layout, so the x values below are
		// measured from the layout's left edge.
		myContent.transform.localPosition = new UnityEngine.Vector3(-480,0,0);
		myContent.transform.localScale = new UnityEngine.Vector3(1,1,1);
		myContent.transform.localEulerAngles = new UnityEngine.Vector3(0,0,0);
		
		// Each widget is created only while its field is still null, so widgets that are already
		// assigned are not created again.
		if (bg == null) {
			bg = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("factionfighting","proBg","uiatlas"),397,-255,960,82);
			bg.setLocation(480,-38,0.2f);
			bg.setDepth(0);
			bg.type = UISprite.Type.Sliced;
			bg.SetDimensions(1109, 82);
		}
		if (titleBg == null) {
			titleBg = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("factionfighting","middle","uiatlas"),397,-255,1,1);
			titleBg.setLocation(480,-44,0.2f);
			titleBg.setDepth(0);
		}
		if (persent1 == null){
			persent1 = UICreate.createLabel(myContent,"label",0,0,100,30,20);
			persent1.depth = 5;
			persent1.name = "persent1";
			persent1.pivot = UIWidget.Pivot.Right;
			persent1.transform.localPosition = new UnityEngine.Vector3(185,-19,0);
			persent1.text = "100%";
			persent1.effectStyle = UILabel.Effect.None;
		}
		if (persent2 == null){
			persent2 = UICreate.createLabel(myContent,"label",0,0,100,30,20);
			persent2.depth = 5;
			persent2.name = "persent2";
			persent2.pivot = UIWidget.Pivot.Right;
			persent2.transform.localPosition = new UnityEngine.Vector3(825,-19,0);
			persent2.text = "100%";
			persent2.effectStyle = UILabel.Effect.None;
		}
		
		
		if (headImage == null) {
			headImage = UICreate.createUIAtlasSimpleBg(myContent,"",-33,-38,69,69);
			headImage.setLocation(-33,-38,0);
			headImage.name = "P1HeadImage";
			headImage.setDepth(1);
		}
		if (nameLabel==null){
			nameLabel = UICreate.createLabel(myContent,"label",0,0,100,30,20);
			nameLabel.depth = 1;
			nameLabel.name = "P1nameLabel";
			nameLabel.pivot = UIWidget.Pivot.Left;
			nameLabel.transform.localPosition = new UnityEngine.Vector3(29,-65,0);
			nameLabel.text = "";
			nameLabel.effectStyle = UILabel.Effect.None;
		}
		if (lvLabel==null){
			lvLabel = UICreate.createLabel(myContent,"label",0,0,100,30,20);
			lvLabel.depth = 1;
			lvLabel.name = "lvLabel1";
			lvLabel.pivot = UIWidget.Pivot.Left;
			lvLabel.transform.localPosition = new UnityEngine.Vector3(156,-65,0);
			lvLabel.text = "";
			lvLabel.effectStyle = UILabel.Effect.None;
		}
		if (hpBar == null) {
			hpBar = UICreate.createUIAtlasUIFilledSprite(myContent,UrlManager.ModuleAtlasPath("factionfighting","leftHp","uiatlas"),88,-251,316,17);
			hpBar.name = "P1hpBar";
			hpBar.setSize(275,9);
			hpBar.setLocation(151,-37,0);
			hpBar.setFillDirection(UISprite.FillDirection.Horizontal);
			hpBar.setDepth(1);
		}
		if (mpBar == null) {
			mpBar = UICreate.createUIAtlasUIFilledSprite(myContent,UrlManager.ModuleAtlasPath("factionfighting","leftBlood","uiatlas"),88,-251,316,17);
			mpBar.name = "P1mpBar";
			mpBar.setSize(320,17);
			mpBar.setLocation(175,-15,0);
			mpBar.setFillDirection(UISprite.FillDirection.Horizontal);
			mpBar.setDepth(1);
		}
		if (countdown == null) {
			countdown = UICreate.create<NumberImage>(myContent,471,-35,0);
			countdown.prefix = "c";
			countdown.setNum(0,"");
			countdown.numWidth = 40;
			countdown.gameObject.transform.localPosition = new UnityEngine.Vector3(460,-35);
		}
		if (headImage2 == null) {
			headImage2 = UICreate.createUIAtlasSimpleBg(myContent,"",992,-38,69,69);
			headImage2.setLocation(992,-38,0);
			headImage2.name = "P2HeadImage";
			headImage2.setDepth(1);
		}
		
		if (nameLabel2==null){
			nameLabel2 = UICreate.createLabel(myContent,"label",0,0,100,30,20);
			nameLabel2.depth = 1;
			nameLabel2.name = "P2nameLabel";
			nameLabel2.pivot = UIWidget.Pivot.Right;
			nameLabel2.transform.localPosition = new UnityEngine.Vector3(808,-65,0);
			nameLabel2.text = "";
			nameLabel2.effectStyle = UILabel.Effect.None;
		}
		if (lvLabel2==null){
			lvLabel2 = UICreate.createLabel(myContent,"label",0,0,100,30,20);
			lvLabel2.depth = 1;
			lvLabel2.name = "lvLabel2";
			lvLabel2.pivot = UIWidget.Pivot.Right;
			lvLabel2.transform.localPosition = new UnityEngine.Vector3(925,-65,0);
			lvLabel2.text = "";
			lvLabel2.effectStyle = UILabel.Effect.None;
		}
		if (hpBar2 == null) {
			hpBar2 = UICreate.createUIAtlasUIFilledSprite(myContent,UrlManager.ModuleAtlasPath("factionfighting","rightHp","uiatlas"),88,-251,316,17);
			hpBar2.name = "P2hpBar";
			hpBar2.setSize(275,9);
			hpBar2.setLocation(809,-37,0);
			// The right-side bars fill inverted so that they mirror the left-side ones.
			hpBar2.setInvertFill(true);
			hpBar2.setFillDirection(UISprite.FillDirection.Horizontal);
			hpBar2.setDepth(1);
		}
		if (mpBar2 == null) {
			mpBar2 = UICreate.createUIAtlasUIFilledSprite(myContent,UrlManager.ModuleAtlasPath("factionfighting","rightBlood","uiatlas"),88,-251,316,17);
			mpBar2.name = "P2mpBar";
			mpBar2.setSize(320,17);
			mpBar2.setLocation(786,-15,0);
			mpBar2.setInvertFill(true);
			mpBar2.setFillDirection(UISprite.FillDirection.Horizontal);
			mpBar2.setDepth(1);
		}
		
		
		if (topBg == null) {
			topBg = UICreate.createUIAtlasSimpleBg(myContent,UrlManager.ModuleAtlasPath("factionfighting","proBgTop","uiatlas"),397,-255,960,91);
			topBg.setLocation(480,-45,0);
			topBg.setDepth(2);
			topBg.type = UISprite.Type.Sliced;
			topBg.SetDimensions(1110, 91);
		}
		
		
		// setData may have run before Start, when it returned after the timer step because the
		// widgets did not exist yet; it is repeated here once they do.
		if (FactionFightingUtil.fightingData != null && FuBenUtil.isInArea) {
			setData();
		}
	}
	
	/// <summary>
	/// Sets the countdown to sec and shows it. The repeating invoke is started only if it is not
	/// already running, so repeated calls just reset time. A value of 0 or less is stored but is
	/// neither shown nor counted down.
	/// </summary>
	public void setCountDown(int sec) {
		time = sec;
		if(time > 0)
			setText(time);
		if (time > 0 && !IsInvoking("countDown")) {
			InvokeRepeating("countDown", 1, 1);
		}
	}
	
	/// <summary>
	/// Runs once a second. Starting from 3 it shows 2, 1 and 0; on the next tick, with time already
	/// at 0, it calls stopCountDown and then shows time again.
	/// </summary>
	private void countDown() {
		if (time > 0) {
			time --;
		} else {
			stopCountDown();
		}
		setText(time);
	}
	
	private void stopCountDown() {
		// CancelInvoke without a name stops every pending Invoke on this component, including
		// countDown.
		CancelInvoke();
		// State 2 moves to 3 only once, so the next expiry leaves the timer stopped; the restart
		// runs for data.totalTime.
		if (data.currState == 2) { // 时间到了，还没打完，重新计时
			data.currState++;
			setCountDown(data.totalTime);
		}
	}
	
	
	public void setText(int num) {
		if (countdown != null) countdown.setNum(num,"");
	}
	
	/// <summary>
	/// Starts or shows the timer, then copies the names, levels and career-based portraits into the
	/// widgets and resets all four bars to full. In arena or couple-PK mode, the timer starts only
	/// once the game has begun; before that, the current time value is shown without ticking.
	/// </summary>
	public void setData() {
		data = FactionFightingUtil.fightingData;
		if (data == null) return;
		if(FuBenUtil.isArea(0) || FuBenUtil.isCouplePK(0))
		{
			if(AreaUtil.isBeginGame)
			{
				setCountDown(data.leftTime);
			}
			else
			{
				setText(time);
			}
		} else {
			setCountDown(data.leftTime);
		}
		// Before Start has built the widgets, only the timer part is applied.
		if (nameLabel==null)return;
		nameLabel.text = data.aName;
		nameLabel2.text = data.bName;
		hpBar.setFillAmount(1);
		hpBar2.setFillAmount(1);
		mpBar.setFillAmount(1);
		mpBar2.setFillAmount(1);
		lvLabel.text = ChangeLevel(data.aLv);
		lvLabel2.text = ChangeLevel(data.bLv);
		headImage.Url = UrlManager.ModuleAtlasPath("factionfighting", "left_"+data.aCarrer, "uiatlas");
		headImage2.Url = UrlManager.ModuleAtlasPath("factionfighting", "right_"+data.bCarrer, "uiatlas");
	}
	
	/// <summary>
	/// Splits a packed level into lvl/1000 and lvl%1000. For example, 85 gives "LV:85", while 1050
	/// gives 1 and 50, formatted through localized text 110300.
	/// </summary>
	public string ChangeLevel(int lvl) {
		int bNum = lvl/1000;
		int sNum = lvl%1000;
		
		if (bNum == 0) {
			return string.Format("LV:{0}",sNum.ToString());
		} else {
			return string.Format(LanUtil.getValue(110300), bNum, sNum);
		}
	}
	
	/// <summary>
	/// Reads the shared data again and sets the fills. The mpBar pair shows current/max HP, with a
	/// max of zero or less treated as 1. The hpBar pair shows current/max MP. The percent labels
	/// are set only if all four bars exist.
	/// </summary>
	public void updateData() {
		data = FactionFightingUtil.fightingData;
		int a1 = (data.aMaxHp <= 0) ? 1 : data.aMaxHp;
		int b1 = (data.bMaxHp <= 0) ? 1 : data.bMaxHp;
		if (mpBar == null || mpBar2 == null) return;
		mpBar.setFillAmount((float)data.aHp/a1);
		mpBar2.setFillAmount((float)data.bHp/b1);
		
		if (hpBar == null || hpBar2 == null) return;
		hpBar.setFillAmount((float)data.aMp/data.aMaxMp);
		hpBar2.setFillAmount((float)data.bMp/data.bMaxMp);
		
		persent1.text = ShowPersent(data.aHp,data.aMaxHp);
		persent2.text = ShowPersent(data.bHp,data.bMaxHp);
	}
	/// <summary>
	/// Truncates hp/maxHp to a whole percent clamped to 1..100, so any non-zero hp shows at least
	/// 1%. For example, hp 3 of 1000 gives 0.3, which truncates to 0 and is shown as "1%"; hp 0
	/// shows "0%".
	/// </summary>
	public string ShowPersent(float hp, float maxHp) {
		int n = (int)((float)hp/(float)maxHp*100);
		n = n<1?1:n;
		n = n>100?100:n;
		
		return (hp==0?"0":n.ToString())+"%";
	}
	/**
	 * 设置控件位置
	 * x: x
	 * y: y
	 * z: z
	 */
	public void setLocation(int x,int y,int z = 0) {
		if (content != null)
			content.gameObject.transform.localPosition = new UnityEngine.Vector3(x,y ,z);
		// Stored even while content is null, so Start later places the panel at the saved y.
		fightingX = x;
		fightingY = y;
	}				
	
	/**
	 * 显示或隐藏
	 */
	public void setVisible(bool isVisible) {
		if (content != null) {
			content.gameObject.SetActive(isVisible);
		}
		_show = isVisible;
		// Showing or hiding always stops the countdown and displays 0. time itself is left
		// unchanged, so setCountDown is needed to resume.
		CancelInvoke("countDown");
		setText(0);
	}	

	/// <summary>
	/// Calls Clean on the backgrounds and bars; the head images are only dropped. Destroying
	/// content at the end removes the whole widget tree built under it, labels and countdown
	/// included, after the factionfighting atlas has been released through LoadManager.
	/// </summary>
	public void dispose(){
		if (headImage != null) {
			headImage = null;
		}
		
		if (headImage2 != null) {
			headImage2 = null;
		}
		if (bg != null) {
			bg.Clean();
			bg = null;
		}
		if (titleBg != null) {
			titleBg.Clean();
			titleBg = null;
		}
		if (hpBar != null) {
			hpBar.Clean();
			hpBar = null;
		}
		if (mpBar != null) {
			mpBar.Clean();
			mpBar = null;
		}
		
		if (hpBar2 != null) {
			hpBar2.Clean();
			hpBar2 = null;
		}
		if (mpBar2 != null) {
			mpBar2.Clean();
			mpBar2 = null;
		}
		if (topBg != null) {
			topBg.Clean();
			topBg = null;
		}
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("factionfighting", "uiatlas"));
		UnityEngine.Object.Destroy(content);
	}
}
}
