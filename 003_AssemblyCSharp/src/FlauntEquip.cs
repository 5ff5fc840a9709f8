/*
 * Builds and fills an NGUI panel that shows one equipment item inside a FlauntWindow: a header
 * with name, career, level, part and ten enhancement stars, then a scrollable column of score,
 * base, special, wash and inlay attributes, then the sell price. Start creates the widgets through
 * initComponet. setDatas decodes a Proto10001 from the FlauntVO message into an EquipVO and lays
 * each section out downward, lowering containMAXHeight by each label's printed height. If setDatas
 * runs before the widgets exist, it keeps its arguments in thisvo and flawin, and initComponet
 * replays the call when it finishes. Content deeper than defaultHeight is clipped, made draggable,
 * and scrolled by the up and down buttons through OnBtnClick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

/// <summary>
/// 装备
/// </summary>
public class FlauntEquip : BasePanel {
	
	/// <summary>
	/// Set true only at the end of initComponet; setDatas checks it to decide between laying out
	/// now and deferring.
	/// </summary>
	public bool isCreate = false;
	/// <summary>
	/// True when setDatas ran before the widgets existed; initComponet then replays setDatas with
	/// the stored thisvo and flawin.
	/// </summary>
	private bool isWaiting = false;
	/// <summary>
	/// Running y cursor for the layout, growing more negative downward; its absolute value at the
	/// end of setDatas becomes the window and background height.
	/// </summary>
	public int containMAXHeight = 0;//容纳最大高度
	
	private UISprite bgSprite;
	private UISprite nameBg;
	private UILabel itemCareerLabel;
	private UILabel itemNameText;
	private UILabel itemPartText;
	private UILabel itemLvlText;
	private ToolImage itemImage;	
	private UIPanel uiPanel;
	private BoxCollider bc;
	private UIDraggablePanel dragPanel;
	private UILabel itemGradeText;
	private UILabel itemProText;
	private UILabel itemSuperProText;
	private UILabel itemWashLabel;
	private UILabel itemInlayLabel;
	private UILabel itemPriceText;
	private UISprite moneySprite;
	
	private UISprite separatorSprite1;
	private UISprite separatorSprite2;
	private UISprite separatorSprite3;
	private UISprite separatorSprite4;
	private UISprite separatorSprite5;
	private UISprite separatorSprite6;
	
	/// <summary>
	/// Depth of the fixed header (title, icon, labels, stars); the scrolling content starts this
	/// far down, e.g. the cursor goes from 0 to -168.
	/// </summary>
	private int startY = 168;
	/// <summary>
	/// Content deeper than this (absolute value) switches on clipping and the scroll buttons, and
	/// this becomes the visible depth.
	/// </summary>
	private int defaultHeight = 490;
	/// <summary>
	/// Full content depth, recorded only when clipping is set up; OnBtnClick scrolls by maxHeight
	/// minus defaultHeight.
	/// </summary>
	private int maxHeight = 0;
	
	private UISprite tempStarSprite;
	/// <summary>
	/// The ten star sprites in left-to-right order; setDatas renames them from the enhancement
	/// level.
	/// </summary>
	private List<UISprite> spriteList;
	
	private GameObject go;
	private double equipScore;
	private CustomInlayButton downBtn;
	private CustomInlayButton upBtn;
	
	/// <summary>
	/// spriteList must exist before initComponet, because its star loop adds to the list.
	/// </summary>
	void Start () {
		spriteList = new List<UISprite>();
		initComponet();
	}
	
	//初始化组件
	public void initComponet()
	{
		//创建头部底图
		nameBg = UICreate.createUISprite(this.gameObject,"titleBg2",175,-25,null,null,0);
		
		nameBg.SetDimensions(300,30);
		nameBg.name = "nameBg";
		nameBg.depth = 0;
		
		//创建底图
		bgSprite = UICreate.createUISprite(this.gameObject,"defaultBaseboard2",0,0,null,null,0);
		bgSprite.pivot = UIWidget.Pivot.TopLeft;
		bgSprite.transform.localPosition = new Vector3(15,-42);
		bgSprite.name = "bg";
		bgSprite.depth = 0;
		
		//img
		itemNameText = UICreate.createLabel(gameObject,"", 0, 0, 100, 30, 20);
		itemNameText.alignment = NGUIText.Alignment.Center;
		itemNameText.pivot = UIWidget.Pivot.Center;
		itemNameText.transform.localPosition = new Vector3(175,-25,0);
		itemNameText.name = "itemNameText";
		itemNameText.depth = 1;
		
		// The item icon lives on its own child object so ToolImage can size and place it
		// independently of the labels.
		go = UICreate.createGameObject(gameObject,0,0,0);
		itemImage = go.AddComponent<ToolImage>();
		go.name = "itemImage";
		itemImage.setSize(PackUtil.packImageWidth,PackUtil.packImageHeight);
		itemImage.setLocation(65,-90,0);
		itemImage.setPackImageDepth(2);
		itemImage.showItemCount = false;
		itemImage.enable = false;
		
		//职业
		itemCareerLabel = UICreate.createLabel(this.gameObject,LanUtil.getValue(110290), 0, 0, 100, 30, 20);
		itemCareerLabel.transform.localPosition = new Vector3(115, -70, 0);
		itemCareerLabel.name = "itemCareerLabel";
		itemCareerLabel.depth = 2;
		//等级
		itemLvlText = UICreate.createLabel(this.gameObject,"", 0, 0, 100, 30, 20);
		itemLvlText.transform.localPosition = new Vector3(115, -92, 0);
		itemLvlText.name = "itemLvlText";
		itemLvlText.depth = 2;
		
		itemPartText = UICreate.createLabel(this.gameObject,"", 0, 0, 100, 30, 20);
		itemPartText.transform.localPosition = new Vector3(115, -114, 0);
		itemPartText.name = "itemPartText";
		itemPartText.depth = 2;
		
		// Ten star slots 31 px apart from x=37, so slot 9 sits at 37+9*31=316; all start as
		// "star_0" until setDatas sets their sprites.
		for(int i=0; i<10; i++){
			tempStarSprite = UICreate.createUISprite(this.gameObject,"star_0",0,0,null,null,0);
			tempStarSprite.transform.localScale = Vector3.one;
			tempStarSprite.SetDimensions(30,30);
			tempStarSprite.name = "Star_"+i;
			tempStarSprite.transform.localPosition = new Vector3(37+(i)*31,-145, 0);
			spriteList.Add(tempStarSprite);
		}
		
		separatorSprite1 = UICreate.createUISprite(this.gameObject,"cutoffRule2",0, 0, null,null,0);//分割线
		separatorSprite1.transform.localPosition = new Vector3(175, -162, 0);
		separatorSprite1.SetDimensions(300, 3);
		separatorSprite1.name = "separatorSprite1";
		
		//得分
		GameObject tempGo = UICreate.createGameObject(this.gameObject,0,0,0);
		uiPanel = tempGo.AddComponent<UIPanel>();
		uiPanel.name = "UIPanel";
		uiPanel.depth = PopupUtil.getNewDepth();
		
		// Section labels use a TopLeft pivot, so the position setDatas gives is their top edge,
		// and start with height 0 under ShrinkContent; setDatas reads printedSize.y after filling
		// the text to know how far to move the cursor.
		itemGradeText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
		itemGradeText.pivot = UIWidget.Pivot.TopLeft;
		itemGradeText.overflowMethod = UILabel.Overflow.ShrinkContent;
		itemGradeText.SetDimensions(300, 0);
		itemGradeText.spacingY = 4;
		itemGradeText.name = "itemGradeText";
		
		separatorSprite2 = UICreate.createUISprite(uiPanel.gameObject,"cutoffRule2",0, 0, null,null,0);//分割线
		separatorSprite2.SetDimensions(300, 3);
		separatorSprite2.name = "separatorSprite2";
		
		//基本属性
		itemProText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
		itemProText.pivot = UIWidget.Pivot.TopLeft;
		itemProText.overflowMethod = UILabel.Overflow.ShrinkContent;
		itemProText.SetDimensions(300, 0);
		itemProText.spacingY = 4;
		itemProText.name = "itemProText";
		
		separatorSprite3 = UICreate.createUISprite(uiPanel.gameObject,"cutoffRule2",0, 0, null,null,0);//分割线
		separatorSprite3.SetDimensions(300, 3);
		separatorSprite3.name = "separatorSprite3";
		//特殊属性
		itemSuperProText = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
		itemSuperProText.pivot = UIWidget.Pivot.TopLeft;
		itemSuperProText.overflowMethod = UILabel.Overflow.ShrinkContent;
		itemSuperProText.SetDimensions(300, 0);
		itemSuperProText.spacingY = 4;
		itemSuperProText.name = "itemSuperProText";
		// Special, wash and inlay sections and their separators start hidden; setDatas shows only
		// those the item actually has.
		itemSuperProText.gameObject.SetActive(false);
		
		separatorSprite6 = UICreate.createUISprite(uiPanel.gameObject,"cutoffRule2",0, 0, null,null,0);//分割线
		separatorSprite6.SetDimensions(300, 3);
		separatorSprite6.name = "separatorSprite6";
		separatorSprite6.gameObject.SetActive(false);
		//洗练属性
		itemWashLabel = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
		itemWashLabel.pivot = UIWidget.Pivot.TopLeft;
		itemWashLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		itemWashLabel.SetDimensions(300, 0);
		itemWashLabel.spacingY = 4;
		itemWashLabel.name = "itemWashLabel";
		itemWashLabel.gameObject.SetActive(false);
		
		separatorSprite4 = UICreate.createUISprite(uiPanel.gameObject,"cutoffRule2",0, 0, null,null,0);//分割线
		separatorSprite4.SetDimensions(300, 3);
		separatorSprite4.name = "separatorSprite4";
		separatorSprite4.gameObject.SetActive(false);
		
		//镶嵌属性
		itemInlayLabel = UICreate.createLabel(uiPanel.gameObject, "", 0, 0, 100, 30, 20);
		itemInlayLabel.pivot = UIWidget.Pivot.TopLeft;
		itemInlayLabel.SetDimensions(300, 0);
		itemInlayLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		itemInlayLabel.spacingY = 4;
		itemInlayLabel.name = "itemInlayLabel";
		itemInlayLabel.gameObject.SetActive(false);
		
		separatorSprite5 = UICreate.createUISprite(uiPanel.gameObject,"cutoffRule2",0, 0, null,null,0);//分割线
		separatorSprite5.SetDimensions(300, 3);
		separatorSprite5.name = "separatorSprite5";
		separatorSprite5.gameObject.SetActive(false);
		
		// Both buttons are created hidden at the same spot; setDatas shows them only when content
		// is clipped and moves them to x 270 and 305 below the content.
		downBtn = UICreate.createCustomInlayButton (gameObject,"downBtn","down","down","",945, -90,OnBtnClick, "MyUISettings",true);
		downBtn.setDepth(2);
		downBtn.gameObject.SetActive(false);
		downBtn.setSize(30,20);
		upBtn = UICreate.createCustomInlayButton (gameObject,"upBtn","up","up","",945, -90,OnBtnClick, "MyUISettings",true);
		upBtn.setDepth(2);
		upBtn.gameObject.SetActive(false);
		upBtn.setSize(30,20);
		
		//制造售价
		itemPriceText = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
		itemPriceText.pivot = UIWidget.Pivot.TopLeft;
		itemPriceText.name = "itemPriceText";
		// The money icon stays hidden until setDatas finds a sell price.
		moneySprite = UICreate.createMoneyIcon(gameObject,1,0f, 0f,-0.01f,0);			
		moneySprite.gameObject.SetActive(false);
		
		// isCreate is set before the replay so the replayed setDatas passes its check instead of
		// deferring again.
		isCreate = true;
		if (isWaiting) {
			isWaiting = false;
			setDatas(thisvo,flawin); 
		}
	}
	
	/// <summary>
	/// Any clicked object not named downBtn scrolls the panel back to its starting position.
	/// </summary>
	private void OnBtnClick(GameObject go)
	{
		if(go.name == "downBtn")//下
		{
			// Scrolling down moves the clipped panel up by the overflow amount maxHeight -
			// defaultHeight; maxHeight is set in setDatas when the content overflows.
			SpringPanel.Begin(uiPanel.gameObject, new Vector3(0,maxHeight - defaultHeight,0), 15);
		}
		else//上
		{
			// The panel was created at the local origin, so springing to zero with strength 15
			// undoes any downward scroll.
			SpringPanel.Begin(uiPanel.gameObject, Vector3.zero, 15);	
		}
	}
	
	/// <summary>
	/// Hold setDatas' arguments only while a call is deferred; setDatas clears both once layout is
	/// done.
	/// </summary>
	FlauntWindow flawin;
	FlauntVO thisvo;
	/// <summary>
	/// Null data is ignored outright; nothing is stored or deferred.
	/// </summary>
	public void setDatas(FlauntVO data, FlauntWindow fw)
	{
		FlauntVO vo = data;
		
		if (vo == null) return;
		thisvo = vo;
		flawin = fw;
		
		if (!isCreate ) {
			isWaiting = true;
			return;
		}
				
		// Moves the cursor below the fixed header before the scrolling sections are placed.
		containMAXHeight -= startY;
		
		// The decoded message supplies bind state, refine level, gems and wash data that override
		// the values of the item looked up by id.
		Proto.Proto10001 proto = MsgUtil.unSerialize(vo.msg, typeof(Proto.Proto10001)) as Proto.Proto10001;
		
		ToolVO tempVO = new ToolVO();
		
		// The lookup result is treated as an EquipVO by every cast that follows.
		tempVO = MoreUtil.equip(proto.item_id.ToString());
		tempVO.bind = proto.bind_status;
		(tempVO as EquipVO).intensifyLevel = proto.refine_level;
		(tempVO as EquipVO).jewel_list = proto.jewel_lists;
		(tempVO as EquipVO).specialJewel = proto.special_jewel;
		
		// Wash and special data must be filled here before the superInfo and washInfo sections
		// below read them.
		SetEquipWashInfo(tempVO as EquipVO, proto);
		
		itemImage.Value = tempVO;
		
		itemCareerLabel.text = LanUtil.StringProfile(LanUtil.getValue(100585),ToolUtil.career[(tempVO as EquipVO).career]);
		itemPartText.text = LanUtil.StringProfile(LanUtil.getValue(100557),ToolUtil.partLabel[(tempVO as EquipVO).part]);
		itemNameText.text = ToolUtil.getEquipItemName(tempVO as EquipVO);
		itemLvlText.text = LanUtil.getValue("100546") + tempVO.use_lvl;
		
		itemGradeText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
		// Compares against the item the player wears in the same part; if the slot is empty,
		// oldEquip stays null and oldForce stays 0.
		int part = ToolUtil.getEquipsPart(tempVO.id);
		EquipVO oldEquip = null;
		double oldForce = 0;
		if (PlayerData.getInstance().data.equipList.TryGetValue(part, out oldEquip)) {
			oldForce = IntensifyUtil.GetForce(oldEquip);
		}
		equipScore = IntensifyUtil.GetForce(tempVO);
		
		// Scores are cut to int before subtracting, e.g. new 1200.7 against old 1000.2 shows "+200
		// ↑" in green, new 900 against 1000 shows "-100 ↓" in red, and equal scores show only the
		// number.
		if (oldEquip != null) {
			if (equipScore > oldForce) {
				itemGradeText.text += LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]    [00ff00]+", ((int)equipScore - (int)oldForce).ToString(), "     ↑[-]");
			} else if (equipScore < oldForce) {
				itemGradeText.text += LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]    [ff0000]-", ((int)oldForce - (int)equipScore).ToString(), "     ↓[-]");
			} else {
				itemGradeText.text += LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]");
			}
		} else {
			itemGradeText.text = LanUtil.StringProfile("[044d83]", LanUtil.getValue(105452), "[-][ff00ff]", ((int)equipScore).ToString(), "[-]");
		}
		
		// Weapons get an extra line with the luck value taken from the message.
		if (part == ToolUtil.PART_WEAPON) {
			//战力下面加个幸运的提示
			itemGradeText.text += "\n" + LanUtil.getValue(107034) + proto.luck_value;
		}
		
		
		// E.g. a 50 px score label moves the cursor from -168 to -221, where the separator goes.
		containMAXHeight -= (int)itemGradeText.printedSize.y + 3;
		separatorSprite2.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		
		containMAXHeight -= 5;
		// A title line, then one line for each stat that is above zero.
		itemProText.text = LanUtil.getValue(107029) + "\n";
		
		// Each stat shows min-max padded by get3LengthStrByStr, then the blue enhancement range
		// from equipDetail.
		if (tempVO.attack_min > 0) {
			itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("attack") + "：","00ff00") + get3LengthStrByStr(tempVO.attack_min + "-" + tempVO.attack_max) + equipDetail(tempVO,"attack") + "\n";
		}
		if (tempVO.defence_min > 0){
			itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName("defence") + "：","00ff00") + get3LengthStrByStr(tempVO.defence_min + "-" + tempVO.defence_max) + equipDetail(tempVO,"defence")  + "\n";
		};
		if ((tempVO as EquipVO).hp > 0) {
			itemProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName ("health") + "：","00ff00") + get3LengthStrByStr((tempVO as EquipVO).hp.ToString()) + equipDetail(tempVO,"health") + "\n";
		};
		
		itemProText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
		
		separatorSprite3.gameObject.SetActive(true);
		// Only the printed height minus 20 is taken off, so a 100 px label moves the cursor 80 px;
		// the text here ends with a newline after its last stat.
		containMAXHeight -= (int)itemProText.printedSize.y - 20;
		separatorSprite3.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		
		containMAXHeight -= 5;
		//特殊属性
		if ((tempVO as EquipVO).superInfo.Count > 0 && (tempVO as EquipVO).superInfo[0].currPro != 0) {
			itemSuperProText.gameObject.SetActive(true);
			itemSuperProText.text = LanUtil.getValue(107030) + "\n";
			separatorSprite6.gameObject.SetActive(true);
			for (int i = 0; i < (tempVO as EquipVO).superInfo.Count; i++) {
				EquipWashGroupVO info = (tempVO as EquipVO).superInfo[i];
				// Each line reads "name:current（min-max）", with min and max taken from config in
				// SetEquipWashInfo.
				itemSuperProText.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(info.attribute_type) + ":","00ff00") + info.currPro + "（" + info.minPro + "-" + info.maxPro + "）";
				if (i <(tempVO as EquipVO).superInfo.Count-1) itemSuperProText.text += "\n";
			}
			itemSuperProText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
			containMAXHeight -= (int)itemSuperProText.printedSize.y + 5;
			separatorSprite6.transform.localPosition = new Vector3(175, containMAXHeight, 0);
			containMAXHeight -= 5;
		}
		
		// Wash values are laid out two per row by list index: even indices are followed by padding
		// from getSpaceByStr, odd indices by a newline; entries with values of zero or less are
		// skipped, and the colour comes from QuasInt by the entry's colour index.
		if ((tempVO as EquipVO).isWashed()) {
			itemWashLabel.gameObject.SetActive(true);
			itemWashLabel.transform.localPosition = new Vector3(30, containMAXHeight, 0);
			itemWashLabel.text = LanUtil.getValue(107031) + "\n";
			for(int i = 0;i < (tempVO as EquipVO).washInfo.currWashInfo.Count; i++) {
				EquipWashGroupVO info = (tempVO as EquipVO).washInfo.currWashInfo[i];
				if (info.currPro <=0) continue;
				itemWashLabel.text += HtmlUtil.Color(IntensifyUtil.switchProStringToName(info.attribute_type) + ":" + info.currPro, ToolUtil.QuasInt[info.color]);
				if (i%2 != 0) itemWashLabel.text += "\n";
				else itemWashLabel.text += getSpaceByStr(info.currPro.ToString());
			} 
			// With an even count the last entry ends in a newline, so 17 px less is taken off;
			// with an odd count the full printed height is used.
			if ((tempVO as EquipVO).washInfo.currWashInfo.Count%2 ==0)
					containMAXHeight -= (int)itemWashLabel.printedSize.y - 17;
			else containMAXHeight -= (int)itemWashLabel.printedSize.y;
			
			separatorSprite4.gameObject.SetActive(true);
			separatorSprite4.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		}
		
		// Each gem is looked up by obj_id and shows its name followed by its attributes; every
		// proList entry is read as a [key, value] pair.
		if ((tempVO as EquipVO).jewel_list.Count > 0) {
			containMAXHeight -= 5;
			itemInlayLabel.gameObject.SetActive(true);
			itemInlayLabel.transform.localPosition = new Vector3(30, containMAXHeight, 0);
			itemInlayLabel.text = LanUtil.getValue(107032) + "\n";
			for(int i = 0; i < (tempVO as EquipVO).jewel_list.Count; i++) {
				ToolVO equip = MoreUtil.getVoById((tempVO as EquipVO).jewel_list[i].obj_id.ToString());
				itemInlayLabel.text += equip.name + "     " ;
				for(int j = 0;j < equip.proList.Count; j++) {
					List<object> pro = equip.proList[j] as List<object>;
					itemInlayLabel.text += IntensifyUtil.switchProStringToName(pro[0].ToString()) + "：" + pro[1];
				}
				if (i <(tempVO as EquipVO).jewel_list.Count-1) itemInlayLabel.text += "\n";
			}
			
			// The separator goes at the label's measured bottom, and the special gem block below
			// can move it further down.
			containMAXHeight -= (int)itemInlayLabel.printedSize.y;
			
			separatorSprite5.gameObject.SetActive(true);
			separatorSprite5.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		}
		
		// The special gem is appended to the inlay label, which is shown with its title first when
		// there are no regular gems. A fixed 24 is taken off for its single line instead of
		// measuring the label again.
		if ((tempVO as EquipVO).specialJewel.obj_id != 0) {
			if ((tempVO as EquipVO).jewel_list.Count == 0) {
				containMAXHeight -= 5;
				itemInlayLabel.gameObject.SetActive(true);
				itemInlayLabel.transform.localPosition = new Vector3(30, containMAXHeight, 0);
				itemInlayLabel.text = LanUtil.getValue(107032);
				containMAXHeight -= (int)itemInlayLabel.printedSize.y;
			}
			ToolVO equip = MoreUtil.getVoById((tempVO as EquipVO).specialJewel.obj_id.ToString());
			itemInlayLabel.text += "\n" + equip.name + "     " ;
			for(int j = 0;j < equip.proList.Count; j++) {
				List<object> pro = equip.proList[j] as List<object>;
				itemInlayLabel.text += IntensifyUtil.switchProStringToName(pro[0].ToString()) + "：" + pro[1];
			}			
			containMAXHeight -= 24;
			separatorSprite5.gameObject.SetActive(true);
			separatorSprite5.transform.localPosition = new Vector3(175, containMAXHeight, 0);
		}
		
		// E.g. a cursor of -600 has an absolute value of 600, which is over 490, so the content is
		// clipped and the scroll buttons appear.
		if (DataUtils.absInt(containMAXHeight) > defaultHeight)//检查是否超过默认高度
		{
			downBtn.gameObject.SetActive(true);
			upBtn.gameObject.SetActive(true);
			
			uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
			
			// The collider covers the whole content; for fw.w=350 and a depth of 600 its center is
			// (175,-384) and its size is (350,432), i.e. window width by depth minus startY.
			int posXs = fw.w/2;
			int posYs = -(DataUtils.absInt(containMAXHeight) + startY)/2;
			int widths = DataUtils.absInt(containMAXHeight) - startY;
			int heights = fw.w;	
			bc = uiPanel.gameObject.AddComponent<BoxCollider>();
			bc.center = new Vector3(posXs,posYs);
			bc.size = new Vector3(heights ,widths) ;
			
			//写裁切信息
			maxHeight = DataUtils.absInt(containMAXHeight);
			containMAXHeight = -defaultHeight;
			posXs = fw.w/2;
			posYs = -(DataUtils.absInt(containMAXHeight) + startY)/2;
			widths = DataUtils.absInt(containMAXHeight) - startY;
			heights = fw.w;	
			uiPanel.baseClipRegion = new Vector4(posXs,posYs,heights,widths);
			
			// Scale Vector3.up limits dragging to the vertical axis; UIDragPanelContents on the
			// same object lets the collider drive the drag.
			dragPanel = uiPanel.gameObject.AddComponent<UIDraggablePanel>();
			dragPanel.scale = Vector3.up;
			uiPanel.gameObject.AddComponent<UIDragPanelContents>();
		}
		
		// The price row sits 10 px below the content, or below the clip edge when the content is
		// clipped.
		containMAXHeight -= 10;
		itemPriceText.transform.localPosition = new Vector3(30, containMAXHeight, 0);
		
		//下和上按钮的位置
		downBtn.setLocation(270,containMAXHeight-10,-10);
		upBtn.setLocation(305,containMAXHeight-10,-10);
		
		// With a price, the icon sprite is chosen as "money_" plus the sell money type; otherwise
		// a different text is shown and the icon is hidden.
		if ((tempVO as EquipVO).sysPrice > 0) {
			itemPriceText.text = LanUtil.getValue(105501) + "    " + (tempVO as EquipVO).sysPrice;
			moneySprite.spriteName = "money_" + (tempVO as EquipVO).sellMoneyType;
			moneySprite.transform.localPosition = new Vector3(97,containMAXHeight-10,0);
			moneySprite.gameObject.SetActive(true);
		} else {
			itemPriceText.text = LanUtil.getValue(105502);
			moneySprite.gameObject.SetActive(false);
		}
		
		// 35 px more for the price row; the window receives the full depth, and the background,
		// which starts at (15,-42), gets width minus 30 and depth minus 50.
		containMAXHeight -= 10+25;
		flawin.setBGsize(DataUtils.absInt(containMAXHeight));
		bgSprite.SetDimensions(fw.width-30,DataUtils.absInt(containMAXHeight) - 50);
		
		// The deferred arguments are cleared once layout is done; the method keeps using its own
		// fw and tempVO.
		flawin = null;
		thisvo = null;
		// q = level/10 and p = level%10, so the first p stars use tier q+1 and the rest use tier
		// q; e.g. level 23 gives three stars at tier 3 and seven at tier 2.
		int starNum = (tempVO as EquipVO).intensifyLevel;
		//星型显示的处理
		for(int i=0;i<10;++i){
			
			int q = starNum / 10;
			int p = starNum % 10;
			if(i<p){
				spriteList[i].spriteName = LanUtil.StringProfile("petSoulStar",(q+1).ToString());
			}else{
				spriteList[i].spriteName = LanUtil.StringProfile("petSoulStar",q.ToString());
			}
		}
	}
	
	/// <summary>
	/// Finds the refine_result entry in config "1" whose equip_part matches the item's part, reads
	/// the [min,max] pair for the attribute pro at index intensifyLevel-1, and returns "+|min-max|"
	/// in blue; e.g. a level 3 pair of [40,55] gives "+15".
	/// </summary>
	private string equipDetail(ToolVO tempVO, string pro) {
		EquipVO itemData = tempVO as EquipVO;
		
		string scoreStr = "";
		if (IntensifyConfig.getConfig () != null) {
			// The property array has to be built before it is indexed by part-1 below, which means
			// parts are numbered from 1.
			IntensifyUtil.initIntensifyProArray ();
			Dictionary<string, object> dic = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"1") as Dictionary<string, object>;
			
			int l = (JsonUtil.getMiniObject (dic, "refine_result"	) as List<object>).Count;
			for (int i = 0; i < l; i++) {
				if (JsonUtil.getInt (dic, "refine_result." + i + ".equip_part") == itemData.part) {
					Dictionary<string, object> detailDic = JsonUtil.getMiniObject(dic,"refine_result."+i) as Dictionary<string, object>;
					List<string> proList2 = IntensifyUtil.intensifyProArray[itemData.part-1];
					for (int j =0; j< proList2.Count; j++) {					
						// At level 0 both values are 0, so nothing is appended.
						int miniPro = itemData.intensifyLevel != 0 ? JsonUtil.getInt (detailDic,proList2[j]+  "." + ( itemData.intensifyLevel - 1)   + ".0") :0;
						int maxPro = itemData.intensifyLevel != 0 ?JsonUtil.getInt (detailDic,proList2[j] + "." + ( itemData.intensifyLevel - 1) + ".1") :0;
						
						// Only the attribute passed in is used; the loop stops at its first match,
						// whether or not anything was appended.
						if (proList2[j] == pro) {
							if (Math.Abs(miniPro - maxPro) == 0) {
								break;
							}
							scoreStr +=  HtmlUtil.Color("+"+Math.Abs(miniPro - maxPro),"609bfd");
							break;
						}
					}
					
				}
			}
		}
		
		return scoreStr;
	}
	
	/** 将取出属性 属性值换成3位长度 */                                                 
	private string get3LengthStrByStr(string str)
	{
		if (str.Length == 1) {
			return str + "                   ";	
		}
		else if (str.Length == 2) {
			return str + "                 ";	
		}
		else if (str.Length == 3) {
			return str + "                ";	
		}
		else if (str.Length == 4) {
			return str + "              ";	
		}
		else if (str.Length == 5) {
			return str + "            ";	
		}
		else if (str.Length == 6) {
			return str + "          ";	
		}
		else if (str.Length == 7) {
			return str + "        ";
		}
		else if (str.Length == 8) {
			return str + "      ";
		}
		else if (str.Length == 9) {
			return str + "   ";
		}
		else if (str.Length == 10) {
			return str + "  ";
		}
		return str;
	}
	
	/** 将描述换成得体的空格 */
	private string getSpaceByStr(string str)
	{
		string sp ="          ";
		if (str.Length == 1) {
			sp = "             ";	
		}
		
		else if (str.Length == 2) {
			sp = "           ";		
        } 
		
		else if (str.Length == 3) {
			sp = "         ";	
		}
		
		else if (str.Length == 4) {
			sp = "       ";	
		}
		
		else if (str.Length == 5) {
			sp = "      ";	
		}
		
		return sp;
	}
	
	//设置洗练属性组信息
	private void SetEquipWashInfo(EquipVO equip,Proto.Proto10001 data)
	{
		equip.washInfo = new EquipWashInfo();
		equip.washInfo.processValue = data.base_polish.process_value;
		
		// Current and single wash entries copy the message's max_value but set no minPro here.
		for(int i = 0; i < data.base_polish.cur_polish_info.equip_polish_info.Count; i++)
		{
			EquipWashGroupVO tempVO = new EquipWashGroupVO();
			tempVO.attribute_type = data.base_polish.cur_polish_info.equip_polish_info[i].attr_type;
			tempVO.color = data.base_polish.cur_polish_info.equip_polish_info[i].color;
			tempVO.currPro = data.base_polish.cur_polish_info.equip_polish_info[i].cur_value;
			tempVO.index = data.base_polish.cur_polish_info.equip_polish_info[i].lock_index;
			tempVO.maxPro = data.base_polish.cur_polish_info.equip_polish_info[i].max_value;
			equip.washInfo.currWashInfo.Add(tempVO);
		}
		
		for(int i = 0; i < data.base_polish.single_polish_info.equip_polish_info.Count; i++)
		{
			EquipWashGroupVO tempVO = new EquipWashGroupVO();
			tempVO.attribute_type = data.base_polish.single_polish_info.equip_polish_info[i].attr_type;
			tempVO.color = data.base_polish.single_polish_info.equip_polish_info[i].color;
			tempVO.currPro = data.base_polish.single_polish_info.equip_polish_info[i].cur_value;
			tempVO.index = data.base_polish.single_polish_info.equip_polish_info[i].lock_index;
			tempVO.maxPro = data.base_polish.single_polish_info.equip_polish_info[i].max_value;
			equip.washInfo.singleWashInfo.Add(tempVO);
		}
		
		// One list per batch entry, keeping the order the message gives.
		for(int i = 0; i < data.base_polish.batch_polish_info.Count; i++)
		{
			List<EquipWashGroupVO> tempGroup = new List<EquipWashGroupVO>();
			for(int j = 0; j < data.base_polish.batch_polish_info[i].equip_polish_info.Count; j++)
			{
				EquipWashGroupVO tempVO = new EquipWashGroupVO();
				tempVO.attribute_type = data.base_polish.batch_polish_info[i].equip_polish_info[j].attr_type;
				tempVO.color = data.base_polish.batch_polish_info[i].equip_polish_info[j].color;
				tempVO.currPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].cur_value;
				tempVO.index = data.base_polish.batch_polish_info[i].equip_polish_info[j].lock_index;
				tempVO.maxPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].max_value;
				tempGroup.Add(tempVO);
			}
			equip.washInfo.batchWashInfo.Add(tempGroup);
		}
		
		
		equip.superInfo = new List<EquipWashGroupVO>();
		for(int i = 0; i < data.extras_attr.equip_polish_info.Count; i++)
		{
			EquipWashGroupVO tempVO = new EquipWashGroupVO();
			tempVO.attribute_type = data.extras_attr.equip_polish_info[i].attr_type;
			tempVO.color = data.extras_attr.equip_polish_info[i].color;
			tempVO.currPro = data.extras_attr.equip_polish_info[i].cur_value;
			tempVO.index = data.extras_attr.equip_polish_info[i].lock_index;
			// Special attributes take min and max from config key "13.ex_proper_data." plus the
			// attribute type; if that lookup returns null, both keep their defaults.
			List<object> tempArray = JsonUtil.getMiniObject(IntensifyConfig.getConfig(),"13.ex_proper_data." + tempVO.attribute_type) as List<object>;
			if(tempArray != null){
				tempVO.minPro = Convert.ToInt32(tempArray[0]);
				tempVO.maxPro = Convert.ToInt32(tempArray[1]);
			}
			equip.superInfo.Add(tempVO);
			
		}
		
	}
}
