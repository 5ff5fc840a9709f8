/*
 * Drives the slide-in panel for raising one talisman, in either the advance (rank) mode or the
 * upgrade (quality) mode, chosen by isUpgrade. OnStart builds every widget once, and setData fills
 * them from that talisman's config branch. The branch gives current and next stat values, skill
 * text, the exp bar, ten stars and the material and gold cost, which UpdateMaterial works out. The
 * action button sends the matching notification. Before sending, it records the current star value
 * in TalismanData, so the next setData can see it changed and play a star effect that flies to the
 * talisman's list cell. ShowPanel slides the panel in and out with iTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using AssemblyCSharp;

//法宝升级进阶
public class TalismanPromotePanel : BasePanel
{
	private GameObject content;
	private UIPanel panel;
	private BoxCollider bc;
	private UIEventListener listener;

	private UIAtlasSimpleBg bg;
	private UISprite proTitleBg;
	private UILabel proTitleLabel;
	private UILabel currProLb;
	private List<UISprite> arrowList;
	private UILabel nextProLb;
	private UISprite skillTitleBg;
	private UILabel skillTitleLabel;
	private UILabel skillDes;
	private ProgressBar expBar;
	private List<UISprite> starList;
	private UILabel materialLabel;				//材料
	private MoneyLabel moneyLabel;				//铜钱
	private UILabel topLvlLabel;				//满级
	private Button handleBtn;					//按钮
	private CheckBox autoUseBox;				//自动购买
	private MoneyLabel goldLabel;				//元宝

	/// <summary>
	/// Must be assigned before the panel is hidden, because ShowPanel(false) reactivates it without
	/// a null check.
	/// </summary>
	public GameObject proObj;					//唯一;略缩图；唯一是上一节所选中的
	/// <summary>
	/// Read in OnStart to pick the layout, and in setData and sendHandleMsg to pick the config
	/// branch and notification, so set it before the panel starts.
	/// </summary>
	public bool isUpgrade = false;				//true进阶，false升级
	private TalismanVo data;
	private Dictionary<string,object> config;
	/// <summary>
	/// Recomputed from zero on every UpdateMaterial call: the gold price of missing material plus
	/// the gold needed to cover missing copper.
	/// </summary>
	private int costGold = 0;					//升（进阶）级需消耗的元宝
	/// <summary>
	/// Copied from rankLvl or qualityLvl in setData. LoadEffectComplete reads it later to place the
	/// star effect.
	/// </summary>
	private int level;
	private int expValue;
	/// <summary>
	/// Only one star effect exists at a time: loading a new one, DestroyStar and dispose each
	/// destroy the previous one first.
	/// </summary>
	private GameObject starEffect = null;
	private GameObject cellObj = null;			//略缩图

	protected override void OnStart()
	{
		base.OnStart();
		gameObject.name = "TalismanPromotePanel";
		
		content = UICreate.createGameObject(this.gameObject,0, 0, 0);
		content.name = "content";
		panel = content.AddComponent<UIPanel>();
		panel.depth = PopupUtil.getNewDepth();
		// The collider covers a wide screen-height area and stays disabled until ShowPanel(true).
		// While it is enabled, a click on the content hides the panel through HidePanel.
		bc = content.AddComponent<BoxCollider>();
		bc.center = new Vector3(-585,-260);
		bc.size = new Vector3(900,MainWinUtil.fullScreenHeight);
		bc.enabled = false;
		listener = content.AddComponent<UIEventListener>();
		listener.onClick = HidePanel;

		bg = UICreate.createUIAtlasSimpleBg(content, UrlManager.ModuleAtlasPath("talisman","promoteBg","uiatlas"), -2, -278, 278, 467, 0f);
		bg.depth = 0;

		proTitleBg = UICreate.createUISprite(content,"titleBg2", 0, 0, null, null, 0);
		proTitleBg.transform.localPosition = new Vector3(0, -70, 0);
		proTitleBg.SetDimensions(190,35);
		proTitleBg.depth = 1;
		proTitleBg.name = "proTitleBg";

		proTitleLabel = UICreate.createColorLabel(content, LanUtil.getValue("108402"), 0, 0, 100, 30, 20);
		proTitleLabel.pivot = UILabel.Pivot.Center;
		proTitleLabel.name = "proTitleLabel";
		proTitleLabel.fontSize = 22;
		proTitleLabel.effectStyle = UILabel.Effect.Outline;
		proTitleLabel.transform.localPosition = new Vector3(0, -70);
		proTitleLabel.depth = 2;

		currProLb = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		currProLb.name = "currProLb";
		currProLb.spacingY = 2;
		currProLb.pivot = UILabel.Pivot.TopLeft;
		currProLb.transform.localPosition = new Vector3(-130, -95);
		currProLb.depth = 1;

		arrowList = new List<UISprite>();
		// There are five arrow rows, one per stat line. setData indexes arrowList by stat
		// position, so a config with more than five stat keys will not fit.
		for(int i = 0; i < 5; i ++)
		{
			UISprite sp = UICreate.createUISprite(content,"up_arrow", 0, 0, null, null, 0);
			sp.transform.localPosition = new Vector3(35,-103 - i*22,0);
			sp.SetDimensions(20,22);
			sp.depth = 3;
			sp.name = "arrow_" +(i+1);
			arrowList.Add(sp);
		}

		nextProLb = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		nextProLb.name = "nextProLb";
		nextProLb.spacingY = 2;
		nextProLb.pivot = UILabel.Pivot.TopLeft;
		nextProLb.transform.localPosition = new Vector3(45, -95);
		nextProLb.depth = 1;

		skillTitleBg = UICreate.createUISprite(content,"titleBg2", 0, 0, null, null, 0);
		skillTitleBg.transform.localPosition = new Vector3(0, -185, 0);
		skillTitleBg.SetDimensions(190,35);
		skillTitleBg.depth = 1;
		skillTitleBg.name = "skillTitleBg";
		
		skillTitleLabel = UICreate.createColorLabel(content, LanUtil.getValue("108403"), 0, 0, 100, 30, 20);
		skillTitleLabel.pivot = UILabel.Pivot.Center;
		skillTitleLabel.name = "skillTitle";
		skillTitleLabel.fontSize = 22;
		skillTitleLabel.effectStyle = UILabel.Effect.Outline;
		skillTitleLabel.transform.localPosition = new Vector3(0, -185);
		skillTitleLabel.depth = 2;
		
		skillDes = UICreate.createLabel(content, "", 0, 0, 100, 30, 20);
		skillDes.pivot = UILabel.Pivot.TopLeft;
		skillDes.transform.localPosition = new Vector3(-115, -204);
		skillDes.name = "skillDes";
		skillDes.overflowMethod = UILabel.Overflow.ShrinkContent;
		skillDes.SetDimensions(235, 84);
		skillDes.depth = 1;

		expBar = UICreate.createProgressBar(content);
		expBar.name = "expBar";
		expBar.setSize(230,28);
		expBar.setLocation(-115, -300);
		expBar.styleName = "ProgressBarGreen";
		expBar.setDepth(2);

		starList = new List<UISprite>();
		// There are ten stars because setData and LoadEffectComplete both work on level % 10.
		for(int i = 0; i < 10; i ++)
		{
			UISprite sp = UICreate.createUISprite(content,"petSoulStar0", 0, 0, null, null, 0);
			sp.transform.localPosition = new Vector3(-123 + i*27,-330, 0);
			sp.SetDimensions(28,28);
			sp.depth = 3;
			sp.name = "star" + i;
			starList.Add(sp);
		}

		materialLabel = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
		materialLabel.name = "materialText";
		materialLabel.transform.localPosition = new Vector3(-110, -360, 0);

		moneyLabel = UICreate.createMoneyLabel(content, 0, -95, -385, -0.01f);
		moneyLabel.setDepth(1);

		handleBtn = UICreate.createButton(content, LanUtil.getValue("108406"), 0, -430,125, 60, 24);
		handleBtn.name = "handleBtn";
		handleBtn.setDepth(2);
		handleBtn.onClick = OnHandleClick;

		topLvlLabel = UICreate.createLabel(content, LanUtil.getValue("108415"), -60, -400, 100, 30, 20);
		topLvlLabel.name = "topLvlLabel";
		topLvlLabel.depth = 1;
		topLvlLabel.fontSize = 22;
		topLvlLabel.color = Color.red;
		topLvlLabel.gameObject.SetActive(false);

		autoUseBox = UICreate.createCheckBox(content, LanUtil.getValue("100575"),-100, -472);
		autoUseBox.name = "autoUseBox";
		autoUseBox.onStateChange = onBoxChange;

		goldLabel = UICreate.createMoneyLabel(content, 3, -65, -498, -0.01f);
		goldLabel.name = "goldLabel";
		goldLabel.gameObject.SetActive(false);
		goldLabel.setDepth(1);

		// Advance mode has no skill section, so its block is hidden and the stat rows, bar, stars
		// and cost labels move up and are spread further apart.
		if(isUpgrade)
		{
			//进阶界面调整
			skillTitleBg.gameObject.SetActive(false);
			skillTitleLabel.gameObject.SetActive(false);
			skillDes.gameObject.SetActive(false);
			currProLb.transform.localPosition = new Vector3(-130, -105);
			currProLb.spacingY = 5;
			nextProLb.transform.localPosition = new Vector3(45, -105);
			nextProLb.spacingY = 5;

			for(int i = 0; i < arrowList.Count; i ++)
			{
				arrowList[i].transform.localPosition = new Vector3(35,-112 - i*25,0);
			}
			
			expBar.setLocation(-115, -270);

			for(int i = 0; i < starList.Count; i ++)
			{
				starList[i].transform.localPosition = new Vector3(-123 + i*27,-325, 0);
			}

			materialLabel.transform.localPosition = new Vector3(-110, -350, 0);
			moneyLabel.transform.localPosition = new Vector3(-95, -380);
		}
		else
		{
			handleBtn.setText(LanUtil.getValue("108401"));
		}
	}


	/// <summary>
	/// Set when the confirm popup path is taken, so that sendHandleMsg marks the request as autoUse
	/// even though the checkbox is off.
	/// </summary>
	private bool isClickNoMore = false;				//是否点击了不再提示
	private void HidePanel(GameObject go)
	{
		this.ShowPanel(false);
	}

	private void onBoxChange(bool state)
	{
		// Saves the checkbox state under the same key that OnHandleClick looks up before it
		// decides to show the confirm popup.
		NoMoreTipsWindow.tipsDic2["talismanUpgrade"] = autoUseBox.Selected;
		goldLabel.gameObject.SetActive(autoUseBox.Selected);
	}

	private void OnHandleClick(GameObject go)
	{
		// Gold is only at stake when material or copper is short (costGold > 0) and auto-buy is
		// off. Otherwise the request goes out at once with isClickNoMore cleared.
		if(!autoUseBox.Selected && costGold > 0)
		{
			bool isTip = true;
			// A failed TryGetValue leaves isTip false, so the popup appears when the key was never
			// stored or was stored as false. Confirming the popup calls sendHandleMsg.
			if(!NoMoreTipsWindow.tipsDic2.TryGetValue("talismanUpgrade", out isTip) || !isTip){
				isClickNoMore = true;
				NoMoreTipsWindow.boxShow = false;
				NoMoreTipsWindow.showPopup("talismanUpgrade", string.Format(LanUtil.getValue("100521"), costGold, MoneyConfig.MONEY_TYPE_ARR[3]), sendHandleMsg, null, LanUtil.getValue("100522"),LanUtil.getValue(105494));
			}
		}else{
			isClickNoMore = false;
			sendHandleMsg();
		}
	}

	private void sendHandleMsg()
	{
		Hashtable data = new Hashtable ();
		data ["id"] = this.data.id;
		data ["autoUse"] = autoUseBox.Selected || isClickNoMore;
		if (isUpgrade)
		{
			// The star value is stored before the request goes out, so that when the panel is
			// refreshed with the server result, setData can compare it with the new rankStar.
			TalismanData.lastRankStar = this.data.rankStar;			//进阶用
			AppFacade.getInstance ().SendNotification ("sUpgradeTalisman", data);
		}
		else
		{
			TalismanData.lastQualityStar = this.data.qualityStar;	//升级用
			AppFacade.getInstance ().SendNotification ("sSoulTalisman", data);
		}
	}

	//传入此法宝数据
	public void setData(object obj ,DragList dragList = null)
	{
		// The argument must be a TalismanVo. Any other type leaves data null, and the next line's
		// member access fails.
		data = obj as TalismanVo;
		int maxLevelData = 0;
		if(isUpgrade)
		{
			config = JsonUtil.getMiniObject(TalismanData.getConfig(), data.id + ".rankInfo") as Dictionary<string, object>;

			level = data.rankLvl;
			expValue = data.rankValue;
			
			// Values of zero or less mean there is no pending request, because hiding the panel
			// resets them to -1. The effect plays only when the star value differs from the one
			// recorded before sending.
			if(TalismanData.lastRankStar > 0 && TalismanData.lastRankStar != data.rankStar)
			{
				// The load is asynchronous. LoadEffectComplete runs later and uses the level field
				// and cellObj as they stand then, which is why cellObj is searched for right after
				// this call.
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_starMove","effects/talismanEffect"),LoadEffectComplete, null, null, null, 2);

				if(dragList != null)
				{
					// Takes the first list cell whose talisman id matches. If none matches,
					// cellObj keeps its earlier value.
					for(int i = 0; i < dragList.getTileList.cellList.Count; i ++)
					{
						if((dragList.getTileList.cellList[i].data as TalismanVo).id == data.id)
						{
							cellObj = dragList.getTileList.cellList[i].gameObject;
							break;
						}
					}
				}
			}
		}
		else
		{
			config = JsonUtil.getMiniObject(TalismanData.getConfig(), data.id + ".qualityInfo") as Dictionary<string, object>;
			level = data.qualityLvl;
			expValue = data.qualityValue;

			if(TalismanData.lastQualityStar > 0 && TalismanData.lastQualityStar != data.qualityStar)
			{
				LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath("GUI_starMove","effects/talismanEffect"),LoadEffectComplete, null, null, null, 2);
				
				if(dragList != null)
				{
					for(int i = 0; i < dragList.getTileList.cellList.Count; i ++)
					{
						if((dragList.getTileList.cellList[i].data as TalismanVo).id == data.id)
						{
							cellObj = dragList.getTileList.cellList[i].gameObject;
							break;
						}
					}
				}
			}
		}

		// Both labels are built by appending a line per stat, so they are cleared first.
		currProLb.text = "";
		nextProLb.text = "";
		
		//进度
		Dictionary<string,object> proDic = JsonUtil.getMiniObject(config, "pro") as Dictionary<string,object>;
		// The highest level is the length of the first stat's value list minus one. For example, a
		// list of 11 values gives levels 0–10, so maxLevelData is 10.
		maxLevelData = (JsonUtil.getMiniObject(proDic,proDic.Keys.ToArray() [0]) as List<object>).Count - 1;
	

		//箭头
		for(int i = 0; i < arrowList.Count; i ++)
		{
			arrowList[i].gameObject.SetActive(false);
		}
		
		//属性增加
		for(int i = 0; i < proDic.Count; i ++)
		{
			// Reads the value at path "<statKey>.<level>". For example, at level 3 it reads
			// "atk.3" if the key is atk.
			int currPro = JsonUtil.getInt(proDic,proDic.Keys.ToArray()[i] + "." + level);			
			currProLb.text += LanUtil.StringProfile(new string[] { HtmlUtil.Color(IntensifyUtil.switchProStringToName(proDic.Keys.ToArray()[i].ToString()) + "：","00ff00"), "+", currPro.ToString() }) + "\n";

			// Next-level increases are shown only when activityState is 1 and the level is below
			// the maximum. Otherwise the arrows stay hidden and nextProLb stays empty.
			if(data.activityState == 1)			//未进阶升级
			{
				if(level < maxLevelData)
				{
					int nextPro = JsonUtil.getInt(proDic, proDic.Keys.ToArray()[i] + "." + (level + 1));
					
					//下一级
					arrowList[i].gameObject.SetActive(true);						
					// Shows the difference, not the next value. For example, 120 now and 150 next
					// displays "+30".
					nextProLb.text += HtmlUtil.Color(LanUtil.StringProfile(new string[] { "+", (nextPro - currPro).ToString() }) + "\n","00ff00");
				}
			}
		}
		
		
		if(!isUpgrade)
		{
			string reMark = JsonUtil.getString(TalismanData.SkillConfig(), data.skillId + ".reMark");
			//几秒内，对生灵造成150%法术攻击（非暴击），施放包含150伤害的“**术”
			//法宝技能显示
			int c = 0;
			int a = 0;
			
			// Below the maximum, the skill text shows data.skillLvl with a prefix label. At the
			// maximum, it reads the entry for skillLvl - 1 without the prefix.
			if(level < maxLevelData)
			{
				// Mathf.Abs makes negative config numbers display as positive before they are
				// placed, colour-tagged, into the remark format.
				c = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(),data.skillId+".detail."+data.skillLvl+".effect.0.percent"));
				a = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(),data.skillId+".detail."+data.skillLvl+".effect.0.value"));
				
				skillDes.text = LanUtil.getValue("108416") + string.Format(reMark,"[00FF00]" + c + "%[-]","[00FF00]" + a + "[-]");
			}
			else
			{
				c = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(),data.skillId+".detail."+(data.skillLvl-1)+".effect.0.percent"));
				a = Mathf.Abs(JsonUtil.getInt(TalismanData.SkillConfig(),data.skillId+".detail."+(data.skillLvl-1)+".effect.0.value"));
				
				skillDes.text = string.Format(reMark,"[00FF00]" + c + "%[-]","[00FF00]" + a + "[-]");
			}

		}


		// At the maximum level the bar is forced full. For example, a maxValue of 500 shows
		// 500/500 whatever rankValue or qualityValue holds.
		if(level >= maxLevelData)
		{
			expValue = JsonUtil.getInt(config,"maxValue");
		}

		//进度条
		expBar.setValue(expValue);
		expBar.setText(expValue + "/" + JsonUtil.getInt(config,"maxValue"));
		expBar.setMax(JsonUtil.getInt(config,"maxValue"));

		//灵气石
		int currStars = level%10;
		
		for(int i = 0; i < starList.Count; i ++)
		{
			if(level < maxLevelData)
			{
				if(i < currStars)
					starList[i].spriteName = "petSoulStar5";
				else
					starList[i].spriteName = "petSoulStar0";
			}
			else
			{
				starList[i].spriteName = "petSoulStar5";
			}
		}
		
		// Below the maximum, the button and cost widgets are shown. At the maximum, they are
		// replaced by the top-level label and the stat column shifts right, since no next column
		// appears.
		if(level < maxLevelData)
		{
			handleBtn.gameObject.SetActive(true);
			topLvlLabel.gameObject.SetActive(false);

			if(isUpgrade)
				currProLb.transform.localPosition = new Vector3(-130, -105);
			else
				currProLb.transform.localPosition = new Vector3(-130, -95);

			materialLabel.gameObject.SetActive(true);
			moneyLabel.gameObject.SetActive(true);
			autoUseBox.gameObject.SetActive(true);
			// Relies on config and level having just been set above.
			UpdateMaterial();
		}
		else
		{
			handleBtn.gameObject.SetActive(false);
			topLvlLabel.gameObject.SetActive(true);

			if(isUpgrade)
				currProLb.transform.localPosition = new Vector3(-60, -105);
			else
				currProLb.transform.localPosition = new Vector3(-60, -95);
		
			materialLabel.gameObject.SetActive(false);
			moneyLabel.gameObject.SetActive(false);
			autoUseBox.gameObject.SetActive(false);
			goldLabel.gameObject.SetActive(false);
		}
	}

	
	private void LoadEffectComplete(LoadParam param)
	{
		// Clears any effect still on screen so that two star effects never overlap.
		if (starEffect != null)
		{
			UnityEngine.Object.Destroy(starEffect.gameObject);
			starEffect = null;
		}

		// Marks the star that was just lit. For example, level 23 gives index 2, the third star.
		// Level 30 gives -1, which wraps to 9, the last star.
		int index = level%10 - 1;
		if(index < 0)
			index = 9;

		starEffect = GameObject.Instantiate(param.assetbundle.Load("GUI_starMove", typeof(GameObject))) as GameObject; 
		starEffect.transform.parent = content.transform;
		starEffect.transform.localScale = Vector3.one;
		
		starEffect.transform.localPosition = starList[index].transform.localPosition;

		EffectUitl.resetShader(starEffect.transform);

		// The bundle is released once the prefab has been instantiated, so every playback loads it
		// again.
		LoadManager.getInstance().removeResource(param.url);
		// With no list cell found, the effect stays on the star inside the panel and no destroy is
		// scheduled here.
		if(cellObj == null)return;

		// Reparenting to the cell makes the tween target (175, 0, 0) relative to that cell. The
		// effect is destroyed 0.2 s after the move should end.
		starEffect.transform.parent = cellObj.transform;

		iTween.MoveTo(starEffect.gameObject,iTween.Hash("position",new Vector3(175, 0,0), "time",MainWinUtil.flashShowTime, "islocal",true));

		Invoke("DestroyStar",MainWinUtil.flashShowTime + 0.2f);
	}

	private void DestroyStar()
	{
		// Cancels any other pending DestroyStar call, so an earlier schedule cannot later destroy
		// a newer effect.
		CancelInvoke("DestroyStar");

		if (starEffect != null)
		{
			UnityEngine.Object.Destroy(starEffect.gameObject);
			starEffect = null;
		}
	}
	
	//材料
	public void UpdateMaterial()
	{
		costGold = 0;
		//改物品综合还是绑定（法宝是设计成物品综合，写死了id）
		string materialNo = JsonUtil.getInt(config, "material." + level + ".0")+"";
		int materialCount = JsonUtil.getInt(config, "material." + level + ".1");
		
		if(!ToolUtil.isEnoughMaterial(materialNo,materialCount))
		{
			
			// The shortfall is priced in gold. For example, if 5 are needed, 2 are in the bag and
			// the gold price is 10, the shortfall adds 30.
			int lackCount = materialCount - PackListUtil.getInstance().getVoInBag(materialNo).counts;
			
			costGold += PackListUtil.getInstance().getVoInBag(materialNo).goldPrice * lackCount;
		}
		
		materialLabel.name = materialNo;
		materialLabel.text = LanUtil.getValue(100505) + ToolUtil.makeMaterialString(materialNo, materialCount, materialLabel, 2, true);
		
		
		
		//铜钱（通州在此就是铜钱）
		costGold += PackListUtil.GetLackCopperGold(JsonUtil.getInt(config, "copper." + level));
		moneyLabel.setText(MoneyConfig.makeMoneyString(JsonUtil.getInt(config, "copper." + level), 4, true));
		// goldLabel shows the combined total but is visible only while auto-buy is checked.
		goldLabel.setText(MoneyConfig.makeMoneyString(costGold,3,true));
	}

	public void ShowPanel(bool show)
	{
		if(show)
		{
			this.gameObject.SetActive(true);
			bc.enabled = true;
			// The panel slides to x = 830 over flashShowTime, and the collider is re-enabled so a
			// click on the panel can close it.
			iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(830, 0,-100), "time",MainWinUtil.flashShowTime, "islocal",true));
		}
		else
		{
			bc.enabled = false;
			proObj.gameObject.SetActive(true);
			// Setting the markers to -1 stops the next setData from playing a star effect for a
			// request made before the panel was hidden.
			TalismanData.lastRankStar = -1;
			TalismanData.lastQualityStar = -1;

			// iTween calls SwithOutEnd on this object when the slide-out to x = 1275 finishes.
			// That call deactivates the panel.
			iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(1275, 0,-100), "time",MainWinUtil.flashShowTime, "islocal",true, "oncomplete", "SwithOutEnd"));
		}
	}

	private void SwithOutEnd()
	{
		if(this.gameObject == null)return;

		iTween.Stop(gameObject);
		this.gameObject.SetActive(false);
		// The checkbox is cleared only after the slide-out, so every reopen starts with auto-buy
		// off.
		autoUseBox.Selected = false;
	}

	public override void dispose ()
	{
		// Besides the base clean-up, this destroys a star effect that may still be running and
		// cleans the atlas background.
		base.dispose ();

		if(starEffect != null)
		{
			UnityEngine.Object.Destroy(starEffect.gameObject);
			starEffect = null;
		}

		if(bg)
		{
			bg.Clean();
			bg = null;
		}
	}

}
