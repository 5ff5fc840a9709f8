/*
 * Builds the player info window. OnStart loads the level table, creates the widgets in InitUI and
 * registers a PlayerInfoMediator, and then setPlayerData fills the labels and bars from the
 * PlayerData and RolePlayer singletons. setPlayerData is scheduled twice, 0.1 s after start and
 * 0.5 s after InitUI runs. It is public, like updatePlayerHp, updatePlayerMp, UpdateExp,
 * refreshInfoPanel and updateEquip, so parts of the window can be refreshed separately. Equipment
 * slots are handled by a child PlayerInfoPanel. destroy disposes that panel, releases the window's
 * atlas and unregisters the mediator.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoWindow : Window
{
	private PlayerInfoMediator mediator;

	private PlayerInfoPanel infoPanel;

	private ButtonList buttonList;
	
	private UILabel nameText;

	private ProgressBar hpBar;

	private ProgressBar energyBar;

	private ProgressBar expBar;

	private UILabel attackText;

	private UILabel defenceText;

	private UILabel criticalText;
	
	private UILabel hitText;
	
	private UILabel toughnessText;
	
	private UILabel dodgeText;
	
	private UILabel factionNameText;
	
	private UILabel factionPositionText;
	
	private UILabel lvlText;
	
	private UILabel luckyText;

	private UILabel slaughter;

	private UILabel profession;

	private VIPSprite vipSprite;

	private UILabel propertyText;

	private UISprite scroll;
	private UISprite rightBg;
	private UISprite board;
	private UISprite nameBg;
	private UISprite highlight;
	private UISprite cutoffRule;

	/// <summary>
	/// Level table from the "level" config, loaded in OnStart before InitUI. UpdateExp reads it by
	/// the level within the current rebirth.
	/// </summary>
	private Dictionary<string, object> config;
	
	protected override void OnStart()
	{
		isHaveModel = true;
		config = ConfigManager.getInstance().getMiniJson("level") as Dictionary<string, object>;
		InitUI();
		mediator = new PlayerInfoMediator(this);
		AppFacade.getInstance().RegisterMediator(mediator);

		// This call and the one at the end of InitUI both schedule setPlayerData, so the labels
		// are filled twice from current data.
		Invoke("setPlayerData",0.1f);
	}

	public override void destroy()
	{
		// The panel is disposed before the mediator is removed and the base class tears down the
		// window.
		infoPanel.dispose();
		vipSprite = null;
		rightBg = null;
		nameBg = null;
		board = null;
		// Releases the atlas loaded under the playerInfo model path, then asks the loader to free
		// assets that are no longer referenced.
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("playerInfo", "uiatlas"));
		LoadManager.UnloadUnusedAssets();
		AppFacade.getInstance().RemoveMediator(mediator.MediatorName);
		base.destroy();
	}
	
	
	void InitUI(){		
		setSize(974, 535);//设置窗口大小

		gameObject.name = "playerInfo";
		

		// Sprites go under imageContain, while labels and bars go under content. Depth orders
		// widgets within the window, and higher values draw on top.
		rightBg = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard2", 734, -335);
		rightBg.SetDimensions(462, 464);
		rightBg.depth = 0;
		rightBg.name = "RightBg";
		
		board = UICreate.createUISprite(imageContain.gameObject, "defaultBaseboard3", 743, -412);
		board.SetDimensions(422, 284);
		board.name = "Board";
		board.depth = 1;

		//标题背景
		nameBg = UICreate.createUISprite(board.gameObject,"titleBg2",0,286);
		nameBg.SetDimensions(188,33);
		nameBg.depth = 1;

		//属性
		propertyText =  UICreate.createLabel(this.content,LanUtil.getValue(110316),518,-162,100,30);
		propertyText.depth = 1;
		propertyText.spacingY = 14;
		propertyText.fontSize = 24;
		propertyText.effectStyle = UILabel.Effect.None;

		//line
		scroll = UICreate.createUISprite(imageContain.gameObject,"scroll",532,-414);
		scroll.SetDimensions(40,300);
		scroll.depth = 1;

		//高光
		highlight = UICreate.createUISprite(imageContain.gameObject,"highlight",586,-161.4f);
		highlight.depth = 2;
		highlight = UICreate.createUISprite(imageContain.gameObject,"highlight",586,-199.4f);
		highlight.depth = 2;
		highlight = UICreate.createUISprite(imageContain.gameObject,"highlight",586,-237.4f);
		highlight.depth = 2;

		//分割线
		cutoffRule = UICreate.createUISprite(imageContain.gameObject,"cutoffRule2",752,-367);
		cutoffRule.SetDimensions(380,4);
		cutoffRule.depth = 2;

		//名字
		nameText = UICreate.createLabel(content,"",736,-78,100,30);
		nameText.name = "nameText";
		nameText.pivot = UIWidget.Pivot.Center;
		nameText.depth = 3;
		nameText.effectStyle = UILabel.Effect.None;
		nameText.fontSize = 24;
		
		// Each bar is sized, positioned and styled, then hideLeftRight is called and a final size
		// of 358 by 27 is applied, so the first setSize value does not remain.
		hpBar = UICreate.createProgressBar(content);
		hpBar.name = "hpBar";
		hpBar.setSize(270, 30);
		hpBar.setLocation(577, (-90-26));
		hpBar.styleName = "ProgressBarHp";
		hpBar.hideLeftRight();
		hpBar.setSize(358, 27);

		energyBar = UICreate.createProgressBar(content);
		energyBar.name = "energyBar";
		energyBar.setSize(270, 30);
		energyBar.setLocation(577, -154);
		energyBar.styleName = "ProgressBarEnergy";
		energyBar.hideLeftRight();
		energyBar.setSize(358, 27);

		expBar = UICreate.createProgressBar(content);
		expBar.name = "ExpBar";
		expBar.setSize(270, 30);
		expBar.setLocation(577, -192);
		expBar.styleName = "ProgressBarExp";
		expBar.hideLeftRight();
		expBar.setSize(358, 27);


		// Stat labels use a left pivot, so text grows rightward from x 563 or about 757.
		// setPlayerData replaces the placeholder 0.
		attackText =  UICreate.createLabel(this.content,"0",563,-343,100, 30);
		attackText.name = "attackText";
		attackText.pivot = UIWidget.Pivot.Left;
		attackText.depth = 2;
		attackText.effectStyle = UILabel.Effect.None;


		defenceText =  UICreate.createLabel(this.content, "0", 757,-343,100, 30);
		defenceText.name = "defenceText";
		defenceText.pivot = UIWidget.Pivot.Left;
		defenceText.depth = 2;
		defenceText.effectStyle = UILabel.Effect.None;

		criticalText = UICreate.createLabel(this.content, "0", 563,-435,100, 30);
		criticalText.name = "criticalText";
		criticalText.pivot = UIWidget.Pivot.Left;
		criticalText.depth = 2;
		criticalText.effectStyle = UILabel.Effect.None;
		
		hitText = UICreate.createLabel(this.content, "0", 563,-388,100, 30);
		hitText.name = "hitText";
		hitText.pivot = UIWidget.Pivot.Left;
		hitText.depth = 2;
		hitText.effectStyle = UILabel.Effect.None;
		
		toughnessText = UICreate.createLabel(this.content, "0", 758,-434,100, 30);
		toughnessText.name = "toughnessText";
		toughnessText.pivot = UIWidget.Pivot.Left;
		toughnessText.depth = 2;
		toughnessText.effectStyle = UILabel.Effect.None;
		
		dodgeText = UICreate.createLabel(content, "0", 758,-389,100, 30);
		dodgeText.name = "avoidText";
		dodgeText.pivot = UIWidget.Pivot.Left;
		dodgeText.depth = 2;
		dodgeText.effectStyle = UILabel.Effect.None;
		
		
		factionNameText = UICreate.createLabel(this.content, LanUtil.getValue(110317), 563,-529+238, 100, 30);
		factionNameText.name = "factionNameText";
		factionNameText.pivot = UIWidget.Pivot.Left;
		factionNameText.depth = 2;
		factionNameText.effectStyle = UILabel.Effect.None;
		
		// Created hidden, but setPlayerData still writes the faction position into it.
		factionPositionText =  UICreate.createLabel(this.content, "0", 432,-327);
		factionPositionText.name = "factionPositionText";
		factionPositionText.pivot = UIWidget.Pivot.Left;
		factionPositionText.transform.localPosition = new Vector3(432f, -327f, 0f);
		factionPositionText.gameObject.SetActive(false);
		factionPositionText.depth = 1;
		factionPositionText.effectStyle = UILabel.Effect.None;
		
		// ButtonList and PlayerInfoPanel are created as bare GameObjects that copy the content
		// layer and are parented to content, so they render with the window.
		var ListObj = new GameObject();
		buttonList = ListObj.AddComponent<ButtonList>();
		ListObj.name = "ButtonList";
		ListObj.layer = content.layer;
		ListObj.transform.parent = this.content.transform;
		buttonList.setType(6,"playerInfo");


		var panel = new GameObject();
		infoPanel = panel.AddComponent<PlayerInfoPanel>();
		panel.name = "PlayerInfoPanel";
		panel.layer = content.layer;
		panel.transform.parent = this.content.transform;
		infoPanel.gameObject.transform.localPosition = new Vector3(76f, -116f, 0);
		infoPanel.imageType = 7;
		
		// The 99 is placeholder text. The position is then moved to 563, -245, overriding the
		// coordinates given at creation.
		lvlText =  UICreate.createLabel(this.content, string.Format(LanUtil.getValue(102800), 99), 491,-265, 100, 30);
		lvlText.name = "lvlText";
		lvlText.pivot = UIWidget.Pivot.Left;
		lvlText.transform.localPosition = new Vector3(563f, -245f, 0f);
		lvlText.depth = 2;
		lvlText.effectStyle = UILabel.Effect.None;
		
		luckyText =  UICreate.createLabel(this.content, "", 563, -479);
		luckyText.name = "luckyText";
		luckyText.pivot = UIWidget.Pivot.Left;
		luckyText.depth = 2;
		luckyText.effectStyle = UILabel.Effect.None;
		
		
		slaughter =  UICreate.createLabel(this.content, "", 757,-291);
		slaughter.name = "slaughter";
		slaughter.pivot = UIWidget.Pivot.Left;
		slaughter.depth = 2;
		slaughter.effectStyle = UILabel.Effect.None;

		profession = UICreate.createLabel(this.content,"",757,-255);
		profession.name = "profession";
		profession.pivot = UIWidget.Pivot.Left;
		profession.depth = 2;
		profession.effectStyle = UILabel.Effect.None;

		// The VIP sprite starts from the current vipType, and setPlayerData calls SetType again
		// with the latest value.
		vipSprite = UICreate.CreateVIPSprite(this.content,AssemblyCSharp.PlayerData.getInstance().data.vipType,554f,-75,32,32);
		vipSprite.name = "vipSprite";
		vipSprite.setDepth(3);
		// The sSlaughter notification goes out before the delayed refresh, which reads killValue
		// into the slaughter label.
		AppFacade.getInstance().SendNotification("sSlaughter");
		Invoke("setPlayerData",0.5f);
	}

	//更新属性面板
	public void setPlayerData()
	{
		// Every field is read again from the singletons on each call, so the method can be rerun
		// whenever player data changes.
		nameText.text = FontConfig.makeColorStr(RolePlayer.getInstance().data.nickname, "FFFFFF");
		attackText.text = string.Format(LanUtil.getValue(110318), PlayerData.getInstance().data.attack_lower, PlayerData.getInstance().data.attack_upper);
		defenceText.text = string.Format(LanUtil.getValue(110319), PlayerData.getInstance().data.defence_lower, PlayerData.getInstance().data.defence_upper);
		hitText.text = string.Format(LanUtil.getValue(110320), PlayerData.getInstance().data.hit);
		dodgeText.text = string.Format(LanUtil.getValue(110321), PlayerData.getInstance().data.dodge);
		criticalText.text = string.Format(LanUtil.getValue(110322), PlayerData.getInstance().data.crit);
		toughnessText.text = string.Format(LanUtil.getValue(110323), PlayerData.getInstance().data.toughness);
		// Levels of 1000 or more are shown as rebirth count and level, so 2030 is shown as 2 and
		// 30. Lower levels use a single-value format.
		if (PlayerData.getInstance().data.lvl >= 1000)
			lvlText.text = string.Format(LanUtil.getValue(110324) , PlayerData.getInstance().data.lvl / 1000 , PlayerData.getInstance().data.lvl % 1000);
		else
			lvlText.text = string.Format(LanUtil.getValue(110325), PlayerData.getInstance().data.lvl);

		luckyText.text = string.Format(LanUtil.getValue(110326), PlayerData.getInstance().data.lucky);
		slaughter.text = string.Format(LanUtil.getValue(110327), PlayerData.getInstance().data.killValue);
		// Career 1 and career 2 each map to their own string. Any other value, including 0, falls
		// to the third string.
		profession.text = string.Format(LanUtil.getValue(110328), (PlayerData.getInstance().data.career == 1 ? LanUtil.getValue(107026) :(PlayerData.getInstance().data.career == 2 ? LanUtil.getValue(107027) : LanUtil.getValue(107028))));
		updatePlayerHp();
		updatePlayerMp(PlayerData.getInstance().data.mp);
		UpdateExp();
		if (infoPanel != null)
		{
			infoPanel.changeForce();
		}

		vipSprite.SetType(PlayerData.getInstance().data.vipType,true);
		// Faction index 0 means no faction and shows the placeholder string in both faction
		// labels. The chosen name is then wrapped in the faction format.
		factionNameText.text = PlayerData.getInstance().data.factionVo.index == 0 ? LanUtil.getValue(102801) : PlayerData.getInstance().data.factionVo.name;
		factionNameText.text = string.Format(LanUtil.getValue(110329), factionNameText.text);
		factionPositionText.text = LanUtil.getValue("100451") + (PlayerData.getInstance().data.factionVo.index == 0 ? LanUtil.getValue(102801) : PlayerData.getInstance().data.factionVo.position.ToString());

	}
	
	/**HP更新**/
	public void updatePlayerHp()
	{
		// Returns early until InitUI has created the bar. The value is set before the max, and the
		// text shows hp/maxHp.
		if (null == hpBar) return;
		hpBar.setValue(PlayerData.getInstance().data.hp);
		hpBar.setMax(PlayerData.getInstance().data.maxHp);
		hpBar.setText(PlayerData.getInstance().data.hp + "/" + PlayerData.getInstance().data.maxHp);
	}
	
	/**Energy更新**/
	public void updatePlayerMp(int body)
	{
		// The current value comes from the argument, and only the maximum is read from PlayerData.
		if (null == energyBar) return;
		energyBar.setValue(body);
		energyBar.setMax(PlayerData.getInstance().data.maxMp);
		energyBar.setText(body + "/" + PlayerData.getInstance().data.maxMp);
	}

	public void UpdateExp()
	{
		if (null == expBar) return;
		expBar.setValue( PlayerData.getInstance().data.exp);
		// The table key is lvl % 1000 as a string, so lvl 2030 looks up "30". The first entry of
		// the row is parsed as a long and used as the exp maximum.
		List<object> levelConfig = (JsonUtil.getMiniObject(config, (PlayerData.getInstance().data.lvl%1000).ToString())) as List<object>;
		// If no row exists for that level, the max and text keep their previous values while the
		// bar value still updates.
		if (levelConfig != null)
		{
			long max = long.Parse(levelConfig[0].ToString());
			expBar.setMax(max);
			expBar.setText(PlayerData.getInstance().data.exp + "/" + max);
		}
	}
	/// <summary>
	/// Both pass-throughs rely on infoPanel, which InitUI creates.
	/// </summary>
	public void refreshInfoPanel(){
		infoPanel.refreshList();
	}

	public void updateEquip(int index){
		infoPanel.updateEquip(index);
	}

	
}
