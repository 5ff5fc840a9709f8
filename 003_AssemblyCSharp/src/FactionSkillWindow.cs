/*
 * Builds and runs the faction skill window, with a paged skill list on the left and a detail panel
 * for the selected skill on the right. initUI lays out the widgets, loads the skill config into
 * FactionUtil.skillConfig and fills the list with level-1 entries built from that config. 0.2
 * seconds later it sends the sFactionSkill notification. The mediator registered in OnStart passes
 * the replies to returnSkills and returnUpgradeSkills, which push levels into the matching list
 * cells, while returnClickSkill redraws the detail panel for a chosen skill. destroy undoes this
 * setup and drops the singleton, so getInstance will then create a fresh window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class FactionSkillWindow : Window {
	private static FactionSkillWindow instance;
	private UILabel descLabel;
	private UILabel copperDonateTips;
	private UILabel glodDonateTips;
	public DragList dragList;
	private UIAtlasSimpleBg skillImage;
	private UILabel skillNameText;
	private UILabel currentSkillLvText;
	private UILabel nextLvText;
	private UILabel needText;
	private UILabel donateText;
	private UILabel currentCopperText;
	private UILabel roleTipsText;
	private UISprite bg;
	/// <summary>
	/// Holds the last id/level pairs received by returnSkills, which returnInitItem reads to
	/// restore a cell. It stays null until the first reply arrives.
	/// </summary>
	private List<ProtoPairObj> AllListleftCountData;
	public int length;

	public FactionSkillWindow () {
	}
	
	protected override void OnStart () {
		setWidgetsAreStatic (false);

		// destroy removes this mediator by the name FactionSkillMediator, so the two calls have to
		// stay paired.
		AppFacade.getInstance ().RegisterMediator (new FactionSkillMediator (this));
		initUI ();
	}

	protected override void OnLaterStart(){
		base.OnLaterStart ();
		// This runs after base.OnLaterStart, so these offsets are the last ones applied to the two
		// containers.
		imageContain.gameObject.transform.localPosition=new Vector3(10,-10,0);
		content.gameObject.transform.localPosition=new Vector3(10,-60,0);
	}

	protected void initUI () {
		setSize (974,535);
		updateReaderQ(3400);
		gameObject.name = "FactionSkillWindow";
		setLocation (-w / 2, h / 2+46, -10);

		// The config is shared through FactionUtil, and setData reads it from there, so it must be
		// loaded before setData runs.
		FactionUtil.skillConfig=ConfigManager.getInstance().getMiniJson("factionSkill") as Dictionary<string,object>;

		bg=UICreate.createUISprite(imageContain.gameObject,"defaultBaseboard2");
		bg.transform.localPosition=new Vector3(320,-307,0.1f);
		bg.SetDimensions(562,452);
		bg.enabled=false;

		UISprite line1=UICreate.createUISprite(bg.gameObject,"ComboBox_defaultImage",-10,-241);
		line1.SetDimensions(587,26);
		line1.SetDimensions(588,25);

		UISprite skill_info_bg=UICreate.createUISprite(bg.gameObject,"defaultBaseboard2",463,-12);
		skill_info_bg.SetDimensions(340,477);

		UISprite skill_name_bg=UICreate.createUISprite(bg.gameObject,"titleBg2",508,166);
		skill_name_bg.SetDimensions(190,39);
		skill_name_bg.type=UIBasicSprite.Type.Sliced;

		UISprite skill_icon_bg=UICreate.createUISprite(skill_info_bg.gameObject,"single_grid",-99,182);
		skill_icon_bg.SetDimensions(80,80);

		int[] posList=new int[]{123,45,-60};
		for (int i=0; i<3; i++) {
			UISprite line=UICreate.createUISprite(skill_info_bg.gameObject,"cutoffRule2",0,posList[i]);
			line.SetDimensions(324,5);
			line.depth=1;
		}

		if(dragList==null){
			dragList = new DragList(content,new Vector4(243,-184,620,445), DragList.Horizontal,"dragList");
			// The cells are FactionSkillListItem, which is the type updateSingleItem looks for
			// when it matches ids.
			dragList.setCell<FactionSkillListItem>(150,300,2,2,90);
			dragList.setLocation(74, -73, 0);
			dragList.isHorizontalPage = false;
			dragList.setBarLocation(586,-246,-1);
			dragList.setBarVisible(false);
			dragList.depth=getParentDepth()+1;
		}

		skillImage=UICreate.createUIAtlasSimpleBg(content,"",337,0,70,70);
		skillImage.setLocation(683,-87,0);
		skillImage.setDepth(1);

		skillNameText=UICreate.createLabel(content,"",789,-91,100,30,20);
		skillNameText.name="skillNameText";
		skillNameText.color=new Color(1,1,1,255);
		skillNameText.transform.localScale=new Vector3(1,1,1);
		skillNameText.effectStyle=UILabel.Effect.None;
		skillNameText.fontSize=22;

		currentSkillLvText=UICreate.createLabel(content,"",643,-150,100,30,20);
		currentSkillLvText.name="currentSkillLvText";
		currentSkillLvText.lineWidth=160;
		currentSkillLvText.transform.localScale=new Vector3(1,1,1);
		currentSkillLvText.overflowMethod=UILabel.Overflow.ResizeHeight;
		currentSkillLvText.SetDimensions(300,60);
		currentSkillLvText.transform.localPosition=new Vector3(643,-193,0);
		currentSkillLvText.spacingY=5;
		currentSkillLvText.effectStyle=UILabel.Effect.None;
		currentSkillLvText.fontSize=22;

		nextLvText=UICreate.createLabel(content,"",643,-239,100,30,20);
		nextLvText.name="nextLvText";
		nextLvText.lineWidth=160;
		nextLvText.transform.localScale=new Vector3(1,1,1);
		nextLvText.overflowMethod=UILabel.Overflow.ResizeHeight;
		nextLvText.SetDimensions(300,100);
		nextLvText.transform.localPosition=new Vector3(643,-278,0);
		nextLvText.spacingY=5;
		nextLvText.effectStyle=UILabel.Effect.None;
		nextLvText.fontSize=22;

		needText=UICreate.createLabel(content,"",643,-354,100,30,20);
		needText.name="needText";
		needText.lineWidth=160;
		needText.transform.localScale=new Vector3(1,1,1);
		needText.overflowMethod=UILabel.Overflow.ResizeHeight;
		needText.SetDimensions(207,112);
		needText.transform.localPosition=new Vector3(643,-408,0);
		needText.spacingY=5;
		needText.effectStyle=UILabel.Effect.None;
		needText.fontSize=22;

		donateText=UICreate.createLabel(content,"",50,-435,100,30,20);
		donateText.name="donateText";
		donateText.lineWidth=200;

	    donateText.overflowMethod=UILabel.Overflow.ResizeHeight;
		donateText.transform.localScale=new Vector3(1,1,1);
		donateText.transform.localPosition=new Vector3(47,-503,0);
		donateText.spacingY=5;
		donateText.effectStyle=UILabel.Effect.None;
		donateText.fontSize=22;

		roleTipsText=UICreate.createHyLabel(content,LanUtil.getValue(100666),871,-480, onTipClick);
		roleTipsText.color=new Color(0,0,0,255);
		roleTipsText.effectStyle=UILabel.Effect.None;


		setData ();
	}

	private void onTipClick(GameObject go){
		IntroduceWindow.getInstance(FactionUtil.config["factionSkillTips"].ToString()).show();
	}

	public void setData () {
		List<object> datas = new List<object> ();
		List<object> ids=FactionUtil.skillConfig["ids"] as List<object>;
		if (ids != null) {
			for (int i=0; i<ids.Count; i++) {
				FactionSkillItemVO itemVO = new FactionSkillItemVO ();
				// Each id keys its own config entry, and inside that entry the level-1 data is
				// read under the key "1". The price list holds the money type first and the amount
				// second. Convert.ToInt16 throws on any value outside the short range.
				Dictionary<string,object> skillData=FactionUtil.skillConfig[(string)ids[i]] as Dictionary<string,object>;
				itemVO.id=(string)ids[i];
				itemVO.name=(string)skillData["name"];
				itemVO.lv=1;

				Dictionary<string,object> skillLvData=skillData[itemVO.lv.ToString()] as Dictionary<string,object>;
				List<object> price = skillLvData ["price"] as List<object>;
				itemVO.moneyType=Convert.ToInt16(price[0]);
				itemVO.price=Convert.ToInt16(price [1]);
				itemVO.donateCost=Convert.ToInt16(skillLvData["donateCost"]);
				itemVO.factionLv=Convert.ToInt16(skillLvData["factionLv"]);
				itemVO.desc=skillLvData["desc"].ToString();
				datas.Add (itemVO);
			}
		}
		// When ids is null the list is still filled, just with no entries, and the server request
		// is still scheduled.
		dragList.setListData (datas);
		// Invoke finds the method by its name string, so renaming reqData would silently stop the
		// request.
		Invoke ("reqData", 0.2f);
	}

	private void reqData(){
		AppFacade.getInstance().SendNotification("sFactionSkill");
	}

	public void returnClickSkill(FactionSkillItemVO vo){
		skillImage.Url = UrlManager.ModuleAtlasPath("faction","skill"+vo.id);
		skillNameText.text=vo.name+LanUtil.getValue(9);

		// vo.lv is the level to learn next and vo.lv-1 is the current one. Above twice
		// factionMaxLv the skill counts as maxed. For example, with factionMaxLv 5 and lv 11, the
		// panel shows current level 10, the max text and no requirements.
		if (vo.lv > Convert.ToInt32(FactionUtil.config ["factionMaxLv"]) * 2) {
			currentSkillLvText.text=string.Format(LanUtil.getValue(100668),vo.lv-1)+"\n";
			currentSkillLvText.text+="[ffffff]"+vo.currDesc.ToString()+"[-]";
			nextLvText.text="[ffffff]"+LanUtil.getValue(10)+"[-]";
			needText.text="";
		} else {
			currentSkillLvText.text=string.Format(LanUtil.getValue(100668),vo.lv-1)+"\n";
			// At current level 0 a fixed text takes the place of the current-level description.
			if(vo.lv-1==0){
				currentSkillLvText.text+=LanUtil.getValue(100669);
			}else{
				currentSkillLvText.text+=vo.currDesc.ToString();
			}
			nextLvText.text=string.Format(LanUtil.getValue(100670),vo.lv)+"\n[ffffff]"+vo.desc+"[-]";
			needText.text=LanUtil.getValue(100671)+"\n";
			// Each requirement line is red when unmet and white when met, in this order: faction
			// level, donation, then money.
			if(PlayerData.getInstance().data.factionVo.lvl<vo.factionLv){
				needText.text+="[ff0000]"+LanUtil.getValue(100672)+vo.factionLv+LanUtil.getValue(100660)+"[-]\n";
			}else{
				needText.text+="[ffffff]"+LanUtil.getValue(100672)+vo.factionLv+LanUtil.getValue(100660)+"[-]\n";
			}

			if(FactionUtil.currentDonate<vo.donateCost){
				needText.text+="[ff0000]"+LanUtil.getValue(100673)+vo.donateCost+"[-]\n";
			}else{
				needText.text+="[ffffff]"+LanUtil.getValue(100673)+vo.donateCost+"[-]\n";
			}

			// A negative money type shows no money line at all; any other value indexes
			// MONEY_TYPE_ARR.
			if(vo.moneyType>=0){
				if(!MoneyConfig.isEnoughMoney(vo.price,vo.moneyType)){
					needText.text+="[ff0000]"+MoneyConfig.MONEY_TYPE_ARR[vo.moneyType]+":"+vo.price+"[-]";
				}else{
					needText.text+=MoneyConfig.MONEY_TYPE_ARR[vo.moneyType]+":"+vo.price;
				}
			}
		}

	}

	public void returnSkills(Hashtable data){
		donateText.text=LanUtil.getValue(100667)+FactionUtil.currentDonate;
		// data["list"] must hold a List<ProtoPairObj>, because the cast throws on any other type.
		// A missing key yields null, which then fails at Count.
		List<ProtoPairObj> lefts=(List<ProtoPairObj>)data["list"];
		AllListleftCountData=lefts;
		length=lefts.Count;
		for(int i=0;i<length;i++){
			ProtoPairObj sItem = lefts[i];
			updateSingleItem(sItem.obj_id,sItem.obj_value);
		}
	}

	public void returnUpgradeSkills(Hashtable data){
		donateText.text=LanUtil.getValue(100667)+FactionUtil.currentDonate;
		// An upgrade reply carries a single id and level, and both flags are passed as true to the
		// matching cell.
		updateSingleItem((int)data["id"],(int)data["lv"],true,true);
	}

	/// <summary>
	/// Puts one cell back to the level last received by returnSkills, passing isSetData as false.
	/// Ids are compared as strings and only the first match is used. Nothing happens before the
	/// first reply.
	/// </summary>
	public void returnInitItem(string id)
	{
		if(AllListleftCountData!=null)
		{
			int length=AllListleftCountData.Count;
			for(int i=0;i<length;i++){
				ProtoPairObj sItem = AllListleftCountData[i]; 
				if(id==sItem.obj_id.ToString())
				{
					updateSingleItem(sItem.obj_id, sItem.obj_value,false);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Scans the list's cells in order for the first FactionSkillListItem with this id. Cells of
	/// other types are skipped, and an id with no matching cell is ignored.
	/// </summary>
	private void updateSingleItem(int id, int lv,bool isSetData=true,bool isUpgrageData=false) {
		List<ListCell> list = dragList.list.cellList;
		FactionSkillListItem item = null;
		for (int i=0,len=list.Count; i<len; i++) {
			item = list[i] as FactionSkillListItem;
			if (item != null && item.isThisId(id.ToString())) {
				item.updateData(lv,isSetData,isUpgrageData);
				break;
			}
		}
	}
	
	public void callShow () {
		gameObject.SetActive (true);
		show ();
	}
	
	/// <summary>
	/// Creates the window lazily on a new GameObject. The instance is cleared only in destroy.
	/// </summary>
	public static FactionSkillWindow getInstance () {
		if (instance == null) {
			GameObject go = new GameObject();
			instance=go.AddComponent<FactionSkillWindow>();
			go.name = "FactionSkillWindow";
			go.transform.localPosition = new Vector3 (0, 0, -5);
		}
		return instance;
	}

	/// <summary>
	/// After this the window cannot be reused; the next getInstance builds a new one.
	/// </summary>
	public override void destroy () {
		dragList.dispose ();
		dragList=null;

		skillImage.Clean ();
		skillImage=null;

		instance = null;
		AppFacade.getInstance ().RemoveMediator ("FactionSkillMediator");
		base.destroy ();
	}

	/// <summary>
	/// Only deactivates the object, so the mediator and the list stay alive, unlike in destroy.
	/// </summary>
	public void hide () {
		gameObject.SetActive (false);
	}
}
